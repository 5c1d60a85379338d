-- The member centre: payments, gifts sent and received, room tax, live time, favourite rooms, viewing track,
-- recordings, room applications and the exchange of coins for gifts.

-- applications for a room of one's own
CREATE TABLE room_apply (
  id INT AUTO_INCREMENT PRIMARY KEY,
  memberidx INT NOT NULL,
  realname VARCHAR(50) NOT NULL,
  roomname VARCHAR(100) NOT NULL,
  phone VARCHAR(50) NOT NULL,
  qq BIGINT NOT NULL DEFAULT 0,
  nettype INT NOT NULL DEFAULT 0,
  state INT NOT NULL DEFAULT 0,             -- 0 waiting for review
  applytime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  KEY (memberidx)
);

-- what coins can be exchanged for, and the exchanges asked for (sent by post after review)
CREATE TABLE exchange_item (id INT PRIMARY KEY, name VARCHAR(50) NOT NULL, coins INT NOT NULL, picurl VARCHAR(255) NOT NULL DEFAULT '');
CREATE TABLE exchange_log (
  id INT AUTO_INCREMENT PRIMARY KEY,
  memberidx INT NOT NULL,
  itemids VARCHAR(200) NOT NULL,
  itemnames VARCHAR(500) NOT NULL,
  coins INT NOT NULL,
  realname VARCHAR(50) NOT NULL,
  address VARCHAR(200) NOT NULL,
  phone VARCHAR(50) NOT NULL,
  qq BIGINT NOT NULL DEFAULT 0,
  state INT NOT NULL DEFAULT 0,             -- 0 waiting for review
  applytime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  KEY (memberidx)
);

DELIMITER $$

-- where a period of the member centre starts: 'today', 'week' (from Monday), 'month', anything else: all time
CREATE FUNCTION Valvizo_PeriodStart(period VARCHAR(10)) RETURNS DATETIME NOT DETERMINISTIC
BEGIN
  RETURN CASE period WHEN 'today' THEN CURDATE()
    WHEN 'week' THEN CURDATE() - INTERVAL WEEKDAY(CURDATE()) DAY
    WHEN 'month' THEN CURDATE() - INTERVAL DAYOFMONTH(CURDATE()) - 1 DAY
    ELSE '1000-01-01' END;
END$$

-- the member's paid orders of a period, newest first
CREATE PROCEDURE Valvizo_Select_MyPay(IN userid VARCHAR(50), IN period VARCHAR(10))
BEGIN
  SELECT p.orderid, p.amount, p.coins, p.paytype, p.paytime FROM payorder p
  WHERE p.userid = userid AND p.state = 1 AND p.paytime >= Valvizo_PeriodStart(period) ORDER BY p.paytime DESC, p.orderid DESC;
END$$

-- gifts of a period, newest first, a page (pageindex from 0) at a time; recordcount: all the period's gifts.
-- kind 'send': the gifts the member sent (nickname: the receiver's); 'receive': the gifts the member received (nickname:
-- the sender's); 'tax': the gifts given in the member's own rooms, whatever the receiver: the room tax is the room
-- owner's share of these (5% of price * gif_num, worked out by the list page).
CREATE PROCEDURE Valvizo_Select_MyGiftLog(IN useridx INT, IN kind VARCHAR(10), IN period VARCHAR(10), IN pageindex INT, IN pagesize INT, OUT recordcount INT)
BEGIN
  DECLARE since DATETIME DEFAULT Valvizo_PeriodStart(period);
  DECLARE skip INT DEFAULT GREATEST(pageindex, 0) * pagesize;
  SELECT SQL_CALC_FOUND_ROWS g.num AS gif_num, gf.price, g.roomidx, g.toidx, g.fromidx, gf.name AS gift_name, gf.picurl AS pic_url,
    g.sendtime AS insert_time, IFNULL(IF(kind = 'send', t.nickname, f.nickname), '') AS nickname, IFNULL(r.roomname, '') AS roomname,
    IFNULL(t.nickname, '') AS tonickname, IFNULL(f.nickname, '') AS fromnickname
  FROM giftlog g JOIN gift gf ON gf.id = g.gift_id LEFT JOIN member f ON f.idx = g.fromidx
    LEFT JOIN member t ON t.idx = g.toidx LEFT JOIN room r ON r.idx = g.roomidx
  WHERE g.sendtime >= since AND CASE kind WHEN 'send' THEN g.fromidx = useridx WHEN 'receive' THEN g.toidx = useridx
    ELSE g.roomidx IN (SELECT o.idx FROM room o WHERE o.memberidx = useridx) END
  ORDER BY g.sendtime DESC, g.id DESC LIMIT skip, pagesize;
  SET recordcount = FOUND_ROWS();
END$$

-- the gifts the member received between two times, per gift: gift_num in all, total_pic the coins they cost
CREATE PROCEDURE Valvizo_Select_UserGiftInfo(IN useridx INT, IN fromtime DATETIME, IN totime DATETIME)
BEGIN
  SELECT gf.id AS gift_id, gf.name AS gift_name, gf.picurl AS pic_url, SUM(g.num) AS gift_num, SUM(g.coins) AS total_pic
  FROM giftlog g JOIN gift gf ON gf.id = g.gift_id
  WHERE g.toidx = useridx AND g.sendtime BETWEEN fromtime AND totime GROUP BY gf.id, gf.name, gf.picurl ORDER BY gf.id;
END$$

-- the member's minutes live per day, for the shows begun between two times (a show still live counts until now)
CREATE PROCEDURE Valvizo_Select_MyLivingOn(IN fromtime DATETIME, IN totime DATETIME, IN useridx INT)
BEGIN
  SELECT DATE(l.starttime) AS liveday, SUM(TIMESTAMPDIFF(MINUTE, l.starttime, IFNULL(l.endtime, NOW()))) AS LiveMinute
  FROM live l WHERE l.memberidx = useridx AND l.starttime BETWEEN fromtime AND totime GROUP BY DATE(l.starttime) ORDER BY liveday;
END$$

-- the member's shows begun between two times, one page (from 1) at a time; outcount: all of them
CREATE PROCEDURE Valvizo_Select_MyLivingOnDetail(IN fromtime DATETIME, IN totime DATETIME, IN useridx INT, IN page INT, IN pagesize INT, OUT outcount INT)
BEGIN
  DECLARE skip INT DEFAULT (GREATEST(page, 1) - 1) * pagesize;
  SELECT SQL_CALC_FOUND_ROWS l.liveid, l.roomidx, l.liveTitle, l.starttime, l.endtime, TIMESTAMPDIFF(MINUTE, l.starttime, IFNULL(l.endtime, NOW())) AS LiveMinute
  FROM live l WHERE l.memberidx = useridx AND l.starttime BETWEEN fromtime AND totime ORDER BY l.starttime, l.liveid LIMIT skip, pagesize;
  SET outcount = FOUND_ROWS();
END$$

-- the member's favourite rooms, newest first, a page (pageindex from 0) at a time; recordcount: all of them
CREATE PROCEDURE Valvizo_Select_RoomFavorite(IN useridx INT, IN pageindex INT, IN pagesize INT, OUT recordcount INT)
BEGIN
  DECLARE skip INT DEFAULT GREATEST(pageindex, 0) * pagesize;
  SELECT SQL_CALC_FOUND_ROWS r.idx AS roomidx, r.roomname, r.memberidx, IFNULL(m.nickname, '') AS nickname, r.is_state, r.onlinenum, f.addtime
  FROM room_favorite f JOIN room r ON r.idx = f.roomidx LEFT JOIN member m ON m.idx = r.memberidx
  WHERE f.memberidx = useridx ORDER BY f.addtime DESC, r.idx DESC LIMIT skip, pagesize;
  SET recordcount = FOUND_ROWS();
END$$

-- 1 when the room is added to the member's favourites, 0 when there is no such room or it is one already
CREATE PROCEDURE Valvizo_Insert_RoomFavorite(IN useridx INT, IN roomidx INT)
BEGIN
  INSERT IGNORE INTO room_favorite (memberidx, roomidx) SELECT useridx, r.idx FROM room r WHERE r.idx = roomidx;
  SELECT ROW_COUNT();
END$$

CREATE PROCEDURE Valvizo_Delete_RoomFavorite(IN useridx INT, IN roomidx INT)
BEGIN
  DELETE FROM room_favorite WHERE memberidx = useridx AND room_favorite.roomidx = roomidx;
  SELECT ROW_COUNT();
END$$

-- the rooms the member has watched, last watched first, with each room's host
CREATE PROCEDURE Valvizo_Select_RoomTrack(IN useridx INT)
BEGIN
  SELECT r.idx AS roomidx, r.roomname, r.memberidx, IFNULL(m.nickname, '') AS nickname, r.is_state, r.onlinenum, t.tracktime
  FROM room_track t JOIN room r ON r.idx = t.roomidx LEFT JOIN member m ON m.idx = r.memberidx
  WHERE t.memberidx = useridx ORDER BY t.tracktime DESC;
END$$

-- takes the rooms of a host (hostidx: the host's member idx) out of the member's track; gives the rows taken
CREATE PROCEDURE Valvizo_Delete_RoomTrack(IN useridx INT, IN hostidx INT)
BEGIN
  DELETE t FROM room_track t JOIN room r ON r.idx = t.roomidx WHERE t.memberidx = useridx AND r.memberidx = hostidx;
  SELECT ROW_COUNT();
END$$

-- the member's recordings (shows with a live_url) per property: 1 public, 2 private, 3 fee
CREATE PROCEDURE Valvizo_Select_RecordPropertyStat(IN useridx INT)
BEGIN
  SELECT l.type AS property, COUNT(*) AS propertyCount FROM live l WHERE l.memberidx = useridx AND l.live_url <> '' GROUP BY l.type;
END$$

CREATE PROCEDURE Valvizo_Select_RecordList(IN useridx INT, IN type INT)
BEGIN
  SELECT l.liveid, l.livePicurl, l.starttime AS insertTime, l.live_url, ELT(l.type, '公开', '私密', '收费') AS type_name,
    l.popularity, l.liveTitle, l.resumeCount
  FROM live l WHERE l.memberidx = useridx AND l.type = type AND l.live_url <> '' ORDER BY l.starttime DESC;
END$$

-- deletes the recording of one of the member's shows (the show itself stays, for the live time); gives the rows changed
CREATE PROCEDURE Valvizo_Delete_Record(IN useridx INT, IN liveid VARCHAR(20))
BEGIN
  UPDATE live l SET l.live_url = '' WHERE l.liveid = liveid AND l.memberidx = useridx AND l.live_url <> '';
  SELECT ROW_COUNT();
END$$

-- a member's application for a room: the new application's id, 0 when there is no such member
CREATE PROCEDURE Valvizo_Insert_RoomApply(IN useridx INT, IN realname VARCHAR(50), IN roomname VARCHAR(100), IN phone VARCHAR(50), IN qq BIGINT, IN nettype INT)
BEGIN
  IF EXISTS (SELECT 1 FROM member m WHERE m.idx = useridx) THEN
    INSERT INTO room_apply (memberidx, realname, roomname, phone, qq, nettype) VALUES (useridx, realname, roomname, phone, qq, nettype);
    SELECT LAST_INSERT_ID();
  ELSE
    SELECT 0;
  END IF;
END$$

CREATE PROCEDURE Valvizo_Select_ExchangeItems()
BEGIN
  SELECT id, name, coins, picurl FROM exchange_item ORDER BY coins, id;
END$$

-- the latest exchanges, of all members
CREATE PROCEDURE Valvizo_Select_ExchangeLog()
BEGIN
  SELECT e.id, e.memberidx, IFNULL(m.nickname, '') AS nickname, e.itemnames, e.coins, e.state, e.applytime
  FROM exchange_log e LEFT JOIN member m ON m.idx = e.memberidx ORDER BY e.id DESC LIMIT 20;
END$$

-- exchanges coins for the items chosen: takes the coins and records the exchange for review; gives its id, or 0 when
-- the member has fewer coins than the items cost
CREATE PROCEDURE Valvizo_Insert_Exchange(IN userid VARCHAR(50), IN useridx INT, IN address VARCHAR(200), IN realname VARCHAR(50),
  IN phone VARCHAR(50), IN itemids VARCHAR(200), IN itemnames VARCHAR(500), IN coins INT, IN qq BIGINT)
BEGIN
  UPDATE member m SET m.ownbill = m.ownbill - coins WHERE m.idx = useridx AND m.userid = userid AND m.ownbill >= coins;
  IF ROW_COUNT() = 0 THEN
    SELECT 0;
  ELSE
    INSERT INTO exchange_log (memberidx, itemids, itemnames, coins, realname, address, phone, qq)
    VALUES (useridx, itemids, itemnames, coins, realname, address, phone, qq);
    SELECT LAST_INSERT_ID();
  END IF;
END$$

DELIMITER ;

INSERT INTO exchange_item (id, name, coins, picurl) VALUES (1,'抱枕',500,'/images/exchange/1.jpg'),(2,'MP4',2000,'/images/exchange/2.jpg'),
 (3,'手机',10000,'/images/exchange/3.jpg');
