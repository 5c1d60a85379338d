-- Live rooms: the home page, room pages, room lists and search, the host's room controls, recorded shows, fishing.
-- A room's idx is its host's member idx (the room pages read the host with MemberInfo(roomidx)).

CREATE TABLE bulletin (id INT AUTO_INCREMENT PRIMARY KEY, title VARCHAR(200) NOT NULL, url VARCHAR(255) NOT NULL DEFAULT '', addtime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);
-- the home page's top picture: the link and the picture
CREATE TABLE topphoto (id INT AUTO_INCREMENT PRIMARY KEY, img_info VARCHAR(255) NOT NULL, img_path VARCHAR(255) NOT NULL);
-- a host's notices shown in the room
CREATE TABLE room_advance (id INT AUTO_INCREMENT PRIMARY KEY, roomidx INT NOT NULL, content VARCHAR(500) NOT NULL, addtime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, KEY (roomidx));
-- comments on a recorded show
CREATE TABLE live_comment (id INT AUTO_INCREMENT PRIMARY KEY, liveid INT NOT NULL, memberidx INT NOT NULL, comcontext VARCHAR(500) NOT NULL, inserttime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, KEY (liveid));
-- the fishing game's coins
CREATE TABLE fishing (memberidx INT PRIMARY KEY, gamecoin INT NOT NULL DEFAULT 100);

-- each room with its latest show: the columns the room lists read
CREATE VIEW room_show AS
SELECT r.idx, r.idx AS roomidx, r.roomtype, r.roomname, r.is_state, r.onlinenum, r.popularity AS maxNum, m.nickname, m.userid,
  l.liveid, IFNULL(l.liveTitle, r.roomname) AS livetitle, IFNULL(l.livePicurl, '') AS livePicurl, l.starttime AS insertTime
FROM room r JOIN member m ON m.idx = r.memberidx
LEFT JOIN live l ON l.liveid = (SELECT MAX(x.liveid) FROM live x WHERE x.roomidx = r.idx);

DELIMITER $$

CREATE PROCEDURE Valvizo_Select_TopBulletin()
BEGIN
  SELECT id, title, url, addtime FROM bulletin ORDER BY addtime DESC, id DESC LIMIT 5;
END$$

CREATE PROCEDURE Valvizo_Select_TopPhotoUrl()
BEGIN
  SELECT img_info, img_path FROM topphoto ORDER BY id DESC LIMIT 1;
END$$

-- the latest events: shows begun (toIdx NULL) and gifts sent
CREATE PROCEDURE Valvizo_Select_LiveDynamic()
BEGIN
  SELECT * FROM (
    SELECT l.roomidx AS roomIdx, NULL AS toIdx, m.nickname AS nickName, NULL AS fromIdx, NULL AS fromName, NULL AS gift_name,
      NULL AS gif_num, NULL AS gift_picurl, l.starttime AS inserttime
    FROM live l JOIN member m ON m.idx = l.memberidx
    UNION ALL
    SELECT g.roomidx, g.toidx, t.nickname, g.fromidx, f.nickname, gf.name, g.num, gf.picurl, g.sendtime
    FROM giftlog g JOIN member t ON t.idx = g.toidx JOIN member f ON f.idx = g.fromidx JOIN gift gf ON gf.id = g.gift_id
  ) d ORDER BY inserttime DESC LIMIT 20;
END$$

CREATE PROCEDURE Valvizo_Select_RoomInfoByIdx(IN roomidx INT)
BEGIN
  SELECT r.* FROM room r WHERE r.idx = roomidx;
END$$

-- the member opened the room
CREATE PROCEDURE Valvizo_Insert_RoomTrack(IN memberidx INT, IN roomidx INT)
BEGIN
  INSERT INTO room_track (memberidx, roomidx) VALUES (memberidx, roomidx) ON DUPLICATE KEY UPDATE tracktime = NOW();
END$$

CREATE PROCEDURE Valvizo_Select_AdvanceByIdx(IN roomidx INT)
BEGIN
  SELECT a.id, a.content, a.addtime FROM room_advance a WHERE a.roomidx = roomidx ORDER BY a.addtime DESC LIMIT 5;
END$$

-- the room's recorded shows
CREATE PROCEDURE Valvizo_Select_RecordByIdx(IN roomidx INT)
BEGIN
  SELECT l.liveid, l.liveTitle, l.livePicurl, l.starttime, l.live_url FROM live l
  WHERE l.roomidx = roomidx AND l.live_url <> '' ORDER BY l.starttime DESC, l.liveid DESC LIMIT 10;
END$$

-- gifts received in the room this week, per gift
CREATE PROCEDURE Valvizo_Select_WeeklyRankByIdx(IN roomidx INT)
BEGIN
  SELECT g.gift_id, SUM(g.num) AS num FROM giftlog g
  WHERE g.roomidx = roomidx AND g.sendtime >= CURDATE() - INTERVAL WEEKDAY(CURDATE()) DAY
  GROUP BY g.gift_id ORDER BY num DESC;
END$$

-- this week, per gift, each receiver's place
CREATE PROCEDURE Valvizo_Select_GiftWeekRank()
BEGIN
  SELECT gift_id, toidx, RANK() OVER (PARTITION BY gift_id ORDER BY SUM(num) DESC) AS `rank` FROM giftlog
  WHERE sendtime >= CURDATE() - INTERVAL WEEKDAY(CURDATE()) DAY GROUP BY gift_id, toidx;
END$$

-- the receivers of the most gift coins since the given day (0 today, else this week)
CREATE PROCEDURE Valvizo_Select_GiftRank(IN week INT)
BEGIN
  SELECT g.toidx, m.nickname, m.picurl, SUM(g.coins) AS coins FROM giftlog g JOIN member m ON m.idx = g.toidx
  WHERE g.sendtime >= IF(week = 0, CURDATE(), CURDATE() - INTERVAL WEEKDAY(CURDATE()) DAY)
  GROUP BY g.toidx, m.nickname, m.picurl ORDER BY coins DESC LIMIT 10;
END$$

-- a room to go to: the room itself when live and show is 0, else another live room at random, else the room itself
CREATE PROCEDURE Valvizo_Select_LiveRandom(IN roomidx INT, IN `show` INT)
BEGIN
  SELECT IFNULL((SELECT r.idx FROM room r WHERE r.is_state > 0 AND (r.idx <> roomidx OR `show` = 0) ORDER BY r.idx = roomidx DESC, RAND() LIMIT 1), roomidx);
END$$

-- the rooms of a category (0: all) that have had a show, with their latest show
CREATE PROCEDURE Valvizo_Select_LiveList(IN type INT)
BEGIN
  SELECT * FROM room_show s WHERE s.liveid IS NOT NULL AND (type = 0 OR s.roomtype = type) ORDER BY s.is_state DESC, s.onlinenum DESC, s.idx;
END$$

CREATE PROCEDURE Valvizo_Select_Search(IN keyword VARCHAR(50))
BEGIN
  SELECT * FROM room_show s WHERE s.nickname LIKE CONCAT('%', keyword, '%') OR s.roomname LIKE CONCAT('%', keyword, '%')
    OR s.userid = keyword OR s.idx = keyword ORDER BY s.is_state DESC, s.onlinenum DESC, s.idx;
END$$

-- recorded shows of a category (0: all)
CREATE PROCEDURE Valvizo_Select_IndexRecord(IN type INT)
BEGIN
  SELECT r.idx AS room_idx, m.nickname, r.roomname, r.onlinenum, r.popularity AS maxNum, l.livePicurl AS pic_url, l.starttime AS insertTime
  FROM live l JOIN room r ON r.idx = l.roomidx JOIN member m ON m.idx = r.memberidx
  WHERE l.live_url <> '' AND (type = 0 OR r.roomtype = type) ORDER BY l.starttime DESC, l.liveid DESC LIMIT 20;
END$$

-- every room with its host and the host's area
CREATE PROCEDURE Valvizo_Select_RoomList()
BEGIN
  SELECT r.idx, m.nickname, m.picurl, m.sex, m.level, m.province AS provinceId, m.city AS cityID,
    IFNULL(p.provincename, '') AS myProvince, IFNULL(c.cityname, '') AS myCity, (SELECT MAX(l.starttime) FROM live l WHERE l.roomidx = r.idx) AS lastlivetime
  FROM room r JOIN member m ON m.idx = r.memberidx LEFT JOIN province p ON p.pid = m.province LEFT JOIN city c ON c.id = m.city
  ORDER BY r.is_state DESC, lastlivetime DESC, r.idx;
END$$

-- shows live now, the most popular first
CREATE PROCEDURE Valvizo_Select_CommendLive(IN topnum INT)
BEGIN
  SELECT s.idx, s.livetitle, s.livePicurl AS livepicurl, s.nickname, s.onlinenum, s.insertTime AS starttime, IF(s.is_state > 0, 1, 0) AS live_stat
  FROM room_show s ORDER BY s.is_state > 0 DESC, s.maxNum DESC, s.idx LIMIT topnum;
END$$

-- the host goes live: -1 when the member has no room
CREATE PROCEDURE Valvizo_Insert_Live(IN memberidx INT, IN liveTitle VARCHAR(100), IN liveInstruction VARCHAR(500), IN livetype INT,
  IN property INT, IN password VARCHAR(50), IN price INT)
BEGIN
  DECLARE rid INT;
  SELECT r.idx INTO rid FROM room r WHERE r.memberidx = memberidx LIMIT 1;
  IF rid IS NULL THEN
    SELECT -1 AS liveId, '127.0.0.1' AS videoServer;
  ELSE
    UPDATE live l SET l.endtime = NOW() WHERE l.roomidx = rid AND l.endtime IS NULL;
    INSERT INTO live (roomidx, memberidx, liveTitle, description, type, pwd, price) VALUES (rid, memberidx, liveTitle, liveInstruction, property, password, price);
    UPDATE room r SET r.is_state = 1, r.roomtype = livetype WHERE r.idx = rid;
    SELECT l.liveid AS liveId, SUBSTRING_INDEX(r.videoServer, ':', 1) AS videoServer, l.type AS property, l.pwd, l.price AS priceclient
    FROM live l JOIN room r ON r.idx = l.roomidx WHERE l.liveid = LAST_INSERT_ID();
  END IF;
END$$

CREATE PROCEDURE Valvizo_Update_Pubchat(IN roomidx INT, IN pubchat INT)
BEGIN
  UPDATE room r SET r.pubchat = pubchat WHERE r.idx = roomidx;
END$$

CREATE PROCEDURE Valvizo_Update_Danmu(IN roomidx INT, IN danmu INT)
BEGIN
  UPDATE room r SET r.danmu = danmu WHERE r.idx = roomidx;
END$$

-- a picture of the room's current show
CREATE PROCEDURE Valvizo_Update_LivePic(IN roomidx INT, IN fileurl VARCHAR(255))
BEGIN
  UPDATE live l SET l.livePicurl = fileurl WHERE l.liveid = (SELECT MAX(x.liveid) FROM live x WHERE x.roomidx = roomidx);
END$$

-- the video server's host of a show
CREATE PROCEDURE Valvizo_Select_VideoServerByLiveId(IN liveid VARCHAR(20))
BEGIN
  SELECT SUBSTRING_INDEX(r.videoServer, ':', 1) FROM live l JOIN room r ON r.idx = l.roomidx WHERE l.liveid = liveid;
END$$

CREATE PROCEDURE Valvizo_Update_LiveUrl(IN liveid VARCHAR(20), IN live_url VARCHAR(255))
BEGIN
  UPDATE live l SET l.live_url = live_url, l.endtime = IFNULL(l.endtime, NOW()) WHERE l.liveid = liveid;
END$$

CREATE PROCEDURE Valvizo_Select_OwnerInfoByLiveId(IN liveid VARCHAR(20))
BEGIN
  SELECT r.idx, m.userid, m.nickname, m.picurl, m.level FROM live l JOIN room r ON r.idx = l.roomidx JOIN member m ON m.idx = r.memberidx WHERE l.liveid = liveid;
END$$

CREATE PROCEDURE Valvizo_Select_RecordLiveUrl(IN liveid VARCHAR(20))
BEGIN
  SELECT l.live_url, l.liveTitle FROM live l WHERE l.liveid = liveid;
END$$

CREATE PROCEDURE Valvizo_Update_RoomType(IN idx INT, IN type INT)
BEGIN
  UPDATE room r SET r.roomtype = type WHERE r.idx = idx;
  SELECT ROW_COUNT();
END$$

-- a room's givers by coins: type 0 the top three of this week, else the top ten of all time
CREATE PROCEDURE Valvizo_Select_FansRank(IN roomidx INT, IN type INT)
BEGIN
  SELECT m.picurl, m.userid, m.nickname, SUM(g.coins) AS sumdounum FROM giftlog g JOIN member m ON m.idx = g.fromidx
  WHERE g.roomidx = roomidx AND (type <> 0 OR g.sendtime >= CURDATE() - INTERVAL WEEKDAY(CURDATE()) DAY)
  GROUP BY m.idx, m.picurl, m.userid, m.nickname ORDER BY sumdounum DESC LIMIT 10;
END$$

-- a show's comments, newest first, numbered from 0
CREATE PROCEDURE Valvizo_Select_CommentList(IN liveid VARCHAR(20))
BEGIN
  SELECT ROW_NUMBER() OVER (ORDER BY c.id DESC) - 1 AS rowNo, m.nickname, m.userid, c.comcontext, c.inserttime
  FROM live_comment c JOIN member m ON m.idx = c.memberidx WHERE c.liveid = liveid ORDER BY c.id DESC;
END$$

CREATE PROCEDURE Valvizo_Insert_Comment(IN liveid VARCHAR(20), IN comcontext VARCHAR(500), IN memberidx INT)
BEGIN
  INSERT INTO live_comment (liveid, memberidx, comcontext) SELECT l.liveid, memberidx, comcontext FROM live l WHERE l.liveid = liveid;
  SELECT ROW_COUNT();
END$$

-- the gifts sent during a show, numbered from 0
CREATE PROCEDURE Valvizo_Select_RecordVideoGift(IN liveid VARCHAR(20))
BEGIN
  SELECT ROW_NUMBER() OVER (ORDER BY g.id DESC) - 1 AS rowNo, m.nickname, m.userid, gf.name AS gift_name, gf.picurl AS pic_url, g.num AS gif_num
  FROM live l JOIN giftlog g ON g.roomidx = l.roomidx AND g.sendtime >= l.starttime AND g.sendtime <= IFNULL(l.endtime, NOW())
  JOIN member m ON m.idx = g.fromidx JOIN gift gf ON gf.id = g.gift_id WHERE l.liveid = liveid ORDER BY g.id DESC;
END$$

-- the member's fishing coins, 100 to begin with
CREATE PROCEDURE Valvizo_Select_FishingInit(IN idx INT)
BEGIN
  INSERT IGNORE INTO fishing (memberidx) SELECT m.idx FROM member m WHERE m.idx = idx;
  SELECT m.nickname, m.ownbill AS usercoin, f.gamecoin FROM member m JOIN fishing f ON f.memberidx = m.idx WHERE m.idx = idx;
END$$

DELIMITER ;
