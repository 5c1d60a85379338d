-- Campaigns and promotions: the New Year 2011 firecracker game, the festival gift boards, the singing contest,
-- the landing pages, feedback, the activity centre and click counts.
-- Windows end before EDate: a date alone is its midnight.

INSERT IGNORE INTO gift (id, name, price, picurl) VALUES (17,'财神',10,'/images/gift/17.gif'),(106,'麦克风',1,'/images/gift/106.gif'),
 (214,'玫瑰',2,'/images/gift/214.gif'),(216,'钻戒',100,'/images/gift/216.gif'),
 (217,'元宵',1,'/images/gift/217.gif'),(308,'康乃馨',2,'/images/gift/308.gif'),(601,'kitty猫',5,'/images/gift/601.gif'),
 (602,'机器猫',5,'/images/gift/602.gif'),(605,'粽子',1,'/images/gift/605.gif');

-- New Year 2011: the prizes, the draw (per hammer tier 1-3, gailu in percent, ZhongjiangDengJi = the prize id),
-- each hit, and the scores of the game of GailuHandler
CREATE TABLE ny2011_jiangpin (id INT PRIMARY KEY, miaoshu VARCHAR(200) NOT NULL, bi INT NOT NULL DEFAULT 0);
CREATE TABLE ny2011_gailu (id INT AUTO_INCREMENT PRIMARY KEY, cuizi INT NOT NULL, gailu VARCHAR(20) NOT NULL, ZhongjiangDengJi INT NOT NULL);
CREATE TABLE ny2011_yizadan (id INT AUTO_INCREMENT PRIMARY KEY, uidx INT NOT NULL, userid VARCHAR(50) NOT NULL, bi INT NOT NULL,
  cuizi INT NOT NULL, jiangpin VARCHAR(200) NOT NULL, zatime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, KEY (uidx));
CREATE TABLE ny2011_score (id INT AUTO_INCREMENT PRIMARY KEY, uidx INT NOT NULL, score INT NOT NULL, addtime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);
INSERT INTO ny2011_jiangpin VALUES (1,'10000币',10000),(2,'2000币',2000),(3,'500币',500),(4,'100币',100),(5,'20币',20);
INSERT INTO ny2011_gailu (cuizi, gailu, ZhongjiangDengJi) VALUES (1,'30',1),(1,'70',2),(2,'40',2),(2,'60',3),(3,'20',3),(3,'30',4),(3,'50',5);

DELIMITER $$

-- a broadcast to the whole site: the newest system message (03_member.sql's sysmessage)
CREATE PROCEDURE Valvizo_Insert_SysMessage(IN msg VARCHAR(1000))
BEGIN
  INSERT INTO sysmessage (Content) VALUES (msg);
END$$

-- how many times the member sent the gift in a quantity from SendMinNum to SendMaxNum in the window
CREATE PROCEDURE Valvizo_ZT_NewYear2011_SelectUserGiftByFrom(IN UIdx INT, IN GiftId INT, IN SendMinNum INT, IN SendMaxNum INT, IN SDate VARCHAR(20), IN EDate VARCHAR(20))
BEGIN
  SELECT COUNT(*) FROM giftlog g WHERE g.fromidx = UIdx AND g.gift_id = GiftId AND g.num BETWEEN SendMinNum AND SendMaxNum
    AND g.sendtime >= SDate AND g.sendtime < EDate;
END$$

-- the member's paid money in the window
CREATE PROCEDURE Valvizo_ZT_NewYear2011_SelectUserPayByUserId(IN UserId VARCHAR(50), IN SDate VARCHAR(20), IN EDate VARCHAR(20))
BEGIN
  SELECT IFNULL(SUM(p.amount), 0) FROM payorder p WHERE p.userid = UserId AND p.state = 1 AND p.createtime >= SDate AND p.createtime < EDate;
END$$

-- the hammers the member has used, per tier: one row always
CREATE PROCEDURE Valvizo_ZT_NewYear2011_GetYiZaDanByUidx(IN uidx INT)
BEGIN
  SELECT SUM(y.cuizi = 1) AS cuizi1, SUM(y.cuizi = 2) AS cuizi2, SUM(y.cuizi = 3) AS cuizi3 FROM ny2011_yizadan y WHERE y.uidx = uidx;
END$$

-- a hit: its prize is recorded and its coins (bi) go to the member
CREATE PROCEDURE Valvizo_ZT_NewYear2011_AddYiZaDan(IN uidx INT, IN userid VARCHAR(50), IN bi INT, IN cuizi INT, IN jiangpin VARCHAR(200))
BEGIN
  INSERT INTO ny2011_yizadan (uidx, userid, bi, cuizi, jiangpin) VALUES (uidx, userid, bi, cuizi, jiangpin);
  UPDATE member m SET m.ownbill = m.ownbill + bi WHERE m.idx = uidx;
END$$

-- a VIP7 account's hit: recorded without coins
CREATE PROCEDURE Valvizo_ZT_NewYear2011_updateVIPAddLevel1(IN uidx INT, IN userId VARCHAR(50), IN cuizi INT, IN jiangpin VARCHAR(200))
BEGIN
  INSERT INTO ny2011_yizadan (uidx, userid, bi, cuizi, jiangpin) VALUES (uidx, userId, 0, cuizi, jiangpin);
END$$

CREATE PROCEDURE Valvizo_ZT_NewYear2011_SelectZhongJiangGaiLuByCuiZi(IN cuizi INT)
BEGIN
  SELECT g.id, g.cuizi, g.gailu, g.ZhongjiangDengJi FROM ny2011_gailu g WHERE g.cuizi = cuizi ORDER BY g.id;
END$$

CREATE PROCEDURE Valvizo_ZT_NewYear2011_SelectAllGaiLu()
BEGIN
  SELECT g.id, g.cuizi, g.gailu, g.ZhongjiangDengJi, j.miaoshu, j.bi FROM ny2011_gailu g LEFT JOIN ny2011_jiangpin j ON j.id = g.ZhongjiangDengJi ORDER BY g.cuizi, g.id;
END$$

CREATE PROCEDURE Valvizo_ZT_NewYear2011_SelectZhongJiangGaiLuByid(IN id INT)
BEGIN
  SELECT g.id, g.cuizi, g.gailu, g.ZhongjiangDengJi FROM ny2011_gailu g WHERE g.id = id;
END$$

CREATE PROCEDURE Valvizo_ZT_NewYear2011_UpdateZhongJiangGaiLuByid(IN id INT, IN cuizi INT, IN gailu VARCHAR(20), IN dengJi INT)
BEGIN
  UPDATE ny2011_gailu g SET g.cuizi = cuizi, g.gailu = gailu, g.ZhongjiangDengJi = dengJi WHERE g.id = id;
END$$

CREATE PROCEDURE Valvizo_ZT_NewYear2011_AddGaiLu(IN cuizi INT, IN gailu VARCHAR(20), IN ZhongjiangDengJi INT)
BEGIN
  INSERT INTO ny2011_gailu (cuizi, gailu, ZhongjiangDengJi) VALUES (cuizi, gailu, ZhongjiangDengJi);
END$$

CREATE PROCEDURE Valvizo_ZT_NewYear2011_SelectJiangPinByID(IN id INT)
BEGIN
  SELECT j.id, j.miaoshu, j.bi FROM ny2011_jiangpin j WHERE j.id = id;
END$$

CREATE PROCEDURE Valvizo_ZT_NewYear2011_SelectJiangPin()
BEGIN
  SELECT id, miaoshu, bi FROM ny2011_jiangpin ORDER BY id;
END$$

CREATE PROCEDURE Valvizo_ZT_NewYear2011_AddScore(IN uidx INT, IN score INT)
BEGIN
  INSERT INTO ny2011_score (uidx, score) VALUES (uidx, score);
END$$

DELIMITER ;

DELIMITER $$

-- a gift board: the senders (tofrom 0) or receivers (tofrom 1) of the gifts listed by id or name ('' = every gift),
-- sent in [sdate, edate), members of one registration source only unless platform is 0; most gifts first
CREATE PROCEDURE Valvizo_ZT_Select_GiftBoard(IN gifts VARCHAR(200), IN sdate VARCHAR(20), IN edate VARCHAR(20), IN topN INT, IN tofrom INT, IN platform INT)
BEGIN
  SELECT ROW_NUMBER() OVER (ORDER BY t.gif_num DESC, t.idx) AS rowNum, t.idx, m.nickname AS nickName, t.gif_num, t.coins
  FROM (SELECT IF(tofrom = 1, g.toidx, g.fromidx) AS idx, SUM(g.num) AS gif_num, SUM(g.coins) AS coins
        FROM giftlog g JOIN gift gf ON gf.id = g.gift_id
        WHERE (gifts = '' OR FIND_IN_SET(g.gift_id, gifts) OR FIND_IN_SET(gf.name, gifts)) AND g.sendtime >= sdate AND g.sendtime < edate
        GROUP BY 1) t
  JOIN member m ON m.idx = t.idx
  WHERE platform = 0 OR m.regsource = platform
  ORDER BY rowNum LIMIT topN;
END$$

-- one gift's board (Gift_Id 0: every gift); ToOrFrome 0 the senders, 1 the receivers
CREATE PROCEDURE Valvizo_ZT_GetBangByAll(IN SDate VARCHAR(20), IN EDate VARCHAR(20), IN Gift_Id INT, IN topN INT, IN ToOrFrome INT)
BEGIN
  CALL Valvizo_ZT_Select_GiftBoard(IF(Gift_Id = 0, '', Gift_Id), SDate, EDate, topN, ToOrFrome, 0);
END$$

-- Valentine's Day 2011 (write): the roses' receivers, then their senders
CREATE PROCEDURE Valvizo_ZT_writeValentinesDay2011_1()
BEGIN
  CALL Valvizo_ZT_Select_GiftBoard('214', '2011-02-10', '2011-02-15', 10, 1, 0);
END$$

CREATE PROCEDURE Valvizo_ZT_writeValentinesDay2011_2()
BEGIN
  CALL Valvizo_ZT_Select_GiftBoard('214', '2011-02-10', '2011-02-15', 10, 0, 0);
END$$

-- Valentine's Day 2011: the receivers of up to three gifts, each counted in its own window (gid 0: none); top 30
CREATE PROCEDURE Valvizo_ZT_ValentinesDay2011_GetGift(IN gid1 INT, IN SDate1 VARCHAR(20), IN EDate1 VARCHAR(20), IN gid2 INT, IN SDate2 VARCHAR(20),
  IN EDate2 VARCHAR(20), IN gid3 INT, IN SDate3 VARCHAR(20), IN EDate3 VARCHAR(20))
BEGIN
  SELECT ROW_NUMBER() OVER (ORDER BY t.gif_num DESC, t.idx) AS rowNum, t.idx, m.nickname AS nickName, t.gif_num
  FROM (SELECT g.toidx AS idx, SUM(g.num) AS gif_num FROM giftlog g
        WHERE (g.gift_id = gid1 AND g.sendtime >= SDate1 AND g.sendtime < EDate1) OR (g.gift_id = gid2 AND g.sendtime >= SDate2 AND g.sendtime < EDate2)
           OR (g.gift_id = gid3 AND g.sendtime >= SDate3 AND g.sendtime < EDate3)
        GROUP BY g.toidx) t
  JOIN member m ON m.idx = t.idx
  ORDER BY rowNum LIMIT 30;
END$$

-- how many of the gift the member sent in [sdate, edate)
CREATE PROCEDURE Valvizo_ZT_Select_UserGiftSum(IN gift_id INT, IN sdate VARCHAR(20), IN edate VARCHAR(20), IN useridx INT)
BEGIN
  SELECT IFNULL(SUM(g.num), 0) FROM giftlog g WHERE g.fromidx = useridx AND g.gift_id = gift_id AND g.sendtime >= sdate AND g.sendtime < edate;
END$$

-- the members' paid money in [sdate, edate), most first (topN 0: all): rowindex, idx, nickname, amount
CREATE PROCEDURE Valvizo_Tg_Select_PayRank(IN sdate VARCHAR(20), IN edate VARCHAR(20), IN topN INT)
BEGIN
  DECLARE n INT DEFAULT IF(topN > 0, topN, 1000000);
  SELECT ROW_NUMBER() OVER (ORDER BY t.amount DESC, m.idx) AS rowindex, m.idx, m.nickname, t.amount
  FROM (SELECT p.userid, SUM(p.amount) AS amount FROM payorder p WHERE p.state = 1 AND p.createtime >= sdate AND p.createtime < edate GROUP BY p.userid) t
  JOIN member m ON m.userid = t.userid
  ORDER BY rowindex LIMIT n;
END$$

DELIMITER ;

-- the singing contest: activities (Select1 = 1 while it takes applications) and applications
-- (state: the stage reached, 2 audition, 3 after it, 4 semi-final, 5 final; status: 0 new, 1 passed, 2 refused)
CREATE TABLE sing_activity (activity_id INT AUTO_INCREMENT PRIMARY KEY, name VARCHAR(256) NOT NULL, organizer VARCHAR(256) NOT NULL DEFAULT '',
  roomid VARCHAR(256) NOT NULL DEFAULT '', starttime DATETIME NOT NULL, stoptime DATETIME NOT NULL, Select1 INT NOT NULL DEFAULT 1, activity TEXT);
CREATE TABLE sing_apply (id INT AUTO_INCREMENT PRIMARY KEY, idx BIGINT NOT NULL, activity_id INT NOT NULL, realname VARCHAR(64) NOT NULL DEFAULT '',
  phone VARCHAR(32) NOT NULL DEFAULT '', address VARCHAR(128) NOT NULL DEFAULT '', qq VARCHAR(16) NOT NULL DEFAULT '', email VARCHAR(64) NOT NULL DEFAULT '',
  card VARCHAR(32) NOT NULL DEFAULT '', nettype VARCHAR(32) NOT NULL DEFAULT '', result VARCHAR(16) NOT NULL DEFAULT '', img_url VARCHAR(256) NOT NULL DEFAULT '',
  state INT NOT NULL DEFAULT 2, status INT NOT NULL DEFAULT 0, applytime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, UNIQUE KEY (activity_id, idx));
INSERT INTO sing_activity (activity_id, name, organizer, starttime, stoptime, Select1) VALUES (1, '2011好声音歌手大赛', '官方', '2011-04-05', '2011-06-05 23:59:59', 1);

DELIMITER $$

-- an application: 1 no such activity or it takes no more, 2 applied already, 4 done
CREATE PROCEDURE Valvizo_Tg_Insert_ActivityApply(IN idx BIGINT, IN realname VARCHAR(64), IN phone VARCHAR(32), IN address VARCHAR(128), IN qq VARCHAR(16),
  IN Email VARCHAR(64), IN activity_id INT, IN Card VARCHAR(32), IN nettype VARCHAR(32), IN result VARCHAR(16), IN img_Url VARCHAR(256))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM sing_activity a WHERE a.activity_id = activity_id AND a.Select1 = 1) THEN
    SELECT 1;
  ELSEIF EXISTS (SELECT 1 FROM sing_apply s WHERE s.activity_id = activity_id AND s.idx = idx) THEN
    SELECT 2;
  ELSE
    INSERT INTO sing_apply (idx, activity_id, realname, phone, address, qq, email, card, nettype, result, img_url)
    VALUES (idx, activity_id, realname, phone, address, qq, Email, Card, nettype, result, img_Url);
    SELECT 4;
  END IF;
END$$

CREATE PROCEDURE Valvizo_Tg_Insert_ActivityType(IN name VARCHAR(256), IN organizer VARCHAR(256), IN roomid VARCHAR(256), IN start VARCHAR(100),
  IN stop VARCHAR(100), IN Select1 INT, IN activity VARCHAR(4000))
BEGIN
  INSERT INTO sing_activity (name, organizer, roomid, starttime, stoptime, Select1, activity) VALUES (name, organizer, roomid, start, stop, Select1, activity);
END$$

-- the applications of a status (-1: all) made in [STime, ETime), of one member unless UserId is '', a page at a time (from 1)
CREATE PROCEDURE Valvizo_Tg_Select_singApply(IN Status INT, IN STime VARCHAR(20), IN ETime VARCHAR(20), IN UserId VARCHAR(20), IN PageIndex INT,
  IN PageSize INT, OUT OutCount INT)
BEGIN
  DECLARE skip INT DEFAULT (GREATEST(PageIndex, 1) - 1) * PageSize;
  SELECT COUNT(*) INTO OutCount FROM sing_apply s
   WHERE (Status = -1 OR s.status = Status) AND s.applytime >= STime AND s.applytime < ETime AND (UserId = '' OR s.idx = UserId);
  SELECT s.*, m.nickname AS nickName FROM sing_apply s JOIN member m ON m.idx = s.idx
   WHERE (Status = -1 OR s.status = Status) AND s.applytime >= STime AND s.applytime < ETime AND (UserId = '' OR s.idx = UserId)
   ORDER BY s.id DESC LIMIT skip, PageSize;
END$$

CREATE PROCEDURE Valvizo_Tg_Update_singApply(IN Id INT, IN RealName VARCHAR(64), IN QQ VARCHAR(16), IN Phone VARCHAR(32), IN Card VARCHAR(32))
BEGIN
  UPDATE sing_apply s SET s.realname = RealName, s.qq = QQ, s.phone = Phone, s.card = Card WHERE s.id = Id;
END$$

CREATE PROCEDURE Valvizo_Tg_Insert_singApplyStatus(IN Id INT, IN MemberIdx INT, IN Status TINYINT)
BEGIN
  UPDATE sing_apply s SET s.status = Status WHERE s.id = Id AND s.idx = MemberIdx;
END$$

-- the singers' board: the receivers of the gift in [timestart, timeoff)
CREATE PROCEDURE Valvizo_Tg_Select_singRanking(IN gift_id INT, IN timestart VARCHAR(50), IN timeoff VARCHAR(50))
BEGIN
  CALL Valvizo_ZT_Select_GiftBoard(gift_id, timestart, timeoff, 10, 1, 0);
END$$

-- the contestants who reached a stage and were not refused: "member" in the order they applied, otherwise most gifts first
-- (the gift, 0 for every gift, received in the activity's time)
CREATE PROCEDURE Valvizo_Tg_Select_singRanking2(IN gift_id INT, IN activity_id INT, IN activity_states INT, IN type VARCHAR(20))
BEGIN
  SELECT s.idx AS USER_ID, s.idx AS toIdx, m.nickname AS nickName,
    (SELECT IFNULL(SUM(g.num), 0) FROM giftlog g WHERE g.toidx = s.idx AND (gift_id = 0 OR g.gift_id = gift_id)
      AND g.sendtime >= a.starttime AND g.sendtime < a.stoptime) AS gif_num
  FROM sing_apply s JOIN sing_activity a ON a.activity_id = s.activity_id JOIN member m ON m.idx = s.idx
  WHERE s.activity_id = activity_id AND s.state >= activity_states AND s.status <> 2
  ORDER BY IF(type = 'member', 0, gif_num) DESC, s.id;
END$$

-- a member's applications (idx: the member idx) that reached the state
CREATE PROCEDURE Valvizo_Tg_Select_singResult(IN idx VARCHAR(256), IN state INT, IN activity_id INT)
BEGIN
  SELECT s.*, m.nickname AS nickName FROM sing_apply s JOIN member m ON m.idx = s.idx
  WHERE s.idx = idx AND s.state >= state AND s.activity_id = activity_id;
END$$

DELIMITER ;

-- the landing pages: the rooms picked for them (urlid: where a room's picture links, '' for the room itself when live),
-- and the rooms as those pages show them
CREATE TABLE zt_selected (roomidx INT PRIMARY KEY, orderno INT NOT NULL DEFAULT 0);
CREATE VIEW zt_room AS
SELECT r.idx, m.nickname AS nickName, r.is_state AS live_stat, r.onlinenum AS onlineNum, r.popularity,
  IFNULL((SELECT l.livePicurl FROM live l WHERE l.roomidx = r.idx ORDER BY l.liveid DESC LIMIT 1), '') AS livePicurl,
  IFNULL((SELECT l.liveTitle FROM live l WHERE l.roomidx = r.idx ORDER BY l.liveid DESC LIMIT 1), r.roomname) AS liveTitle,
  IFNULL((SELECT TIMESTAMPDIFF(MINUTE, l.starttime, NOW()) FROM live l WHERE l.roomidx = r.idx AND l.endtime IS NULL ORDER BY l.liveid DESC LIMIT 1), 0) AS liveMinutes,
  IF(r.is_state > 0, CAST(r.idx AS CHAR), '') AS urlid
FROM room r JOIN member m ON m.idx = r.memberidx;

DELIMITER $$

CREATE PROCEDURE Valvizo_ZT_Select_IdxSelectedTop()
BEGIN
  SELECT a.idx, a.nickName, a.live_stat, a.onlineNum, a.livePicurl, a.urlid FROM zt_selected s JOIN zt_room a ON a.idx = s.roomidx ORDER BY s.orderno, s.roomidx LIMIT 8;
END$$

-- TopN live rooms at random, of those not picked
CREATE PROCEDURE Valvizo_ZT_Select_IdxSelectedTopNum(IN TopN INT)
BEGIN
  SELECT a.idx, a.nickName, a.live_stat, a.onlineNum, a.livePicurl, a.urlid FROM zt_room a
  WHERE a.live_stat > 0 AND a.idx NOT IN (SELECT roomidx FROM zt_selected) ORDER BY RAND() LIMIT TopN;
END$$

-- the rooms a where-clause on "a" names (the callers build it)
CREATE PROCEDURE Valvizo_ZT_Select_IdxSelected(IN strid VARCHAR(2000))
BEGIN
  SET @zt_sql = CONCAT('SELECT a.idx, a.nickName, a.live_stat, a.onlineNum, a.livePicurl, a.urlid FROM zt_room a ', strid, ' ORDER BY a.idx');
  PREPARE s FROM @zt_sql;
  EXECUTE s;
  DEALLOCATE PREPARE s;
END$$

-- one of the TopN most popular live rooms, at random ('' when none is live)
CREATE PROCEDURE Valvizo_ZT_Select_OnLineIdxSuiJi(IN TopN INT)
BEGIN
  SELECT IFNULL((SELECT t.idx FROM (SELECT a.idx FROM zt_room a WHERE a.live_stat > 0 ORDER BY a.popularity DESC, a.idx LIMIT TopN) t ORDER BY RAND() LIMIT 1), '') AS idx;
END$$

-- the live rooms, most popular first: idx, nickName, livePicurl, liveTitle, liveMinutes, onlineNum, popularity
CREATE PROCEDURE Valvizo_Select_NavigationPic()
BEGIN
  SELECT a.idx, a.nickName, a.livePicurl, a.liveTitle, a.liveMinutes, a.onlineNum, a.popularity FROM zt_room a
  WHERE a.live_stat > 0 ORDER BY a.popularity DESC, a.idx LIMIT 20;
END$$

DELIMITER ;

-- feedback: its kinds and what members and guests (memberidx 0) wrote
CREATE TABLE advise_type (Sys_id INT PRIMARY KEY, Type_Name VARCHAR(50) NOT NULL);
CREATE TABLE advise (id INT AUTO_INCREMENT PRIMARY KEY, type INT NOT NULL, memberidx INT NOT NULL, nickname VARCHAR(50) NOT NULL, content TEXT NOT NULL,
  qq VARCHAR(20) NOT NULL DEFAULT '', tel VARCHAR(30) NOT NULL DEFAULT '', email VARCHAR(100) NOT NULL DEFAULT '', picurl VARCHAR(255) NOT NULL DEFAULT '',
  addtime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);
INSERT INTO advise_type VALUES (1,'功能建议'),(2,'问题反馈'),(3,'投诉'),(4,'其他');

-- the activity centre: the site's activities, ongoing until their end day
CREATE TABLE actioncenter (id INT AUTO_INCREMENT PRIMARY KEY, title VARCHAR(200) NOT NULL, url VARCHAR(255) NOT NULL DEFAULT '', pic VARCHAR(255) NOT NULL DEFAULT '',
  starttime DATETIME NOT NULL, endtime DATETIME NOT NULL);
INSERT INTO actioncenter (title, url, starttime, endtime) VALUES ('炮竹除旧岁 得奖百分百', '/web_inner/zt/NewYear2011/Default.aspx', '2011-01-29', '2011-02-21'),
 ('情人节2011', '/web/___/zt/ValentinesDay2011/me.aspx', '2011-02-10', '2011-02-15'), ('元宵节2011', '/web_20100321/zt/YuanXiao2011/Default.aspx', '2011-02-17', '2011-02-20'),
 ('三八妇女节', '/interactive/zt/womensday2011/default.aspx', '2011-03-05', '2011-03-09'), ('歌手大赛', '/e/DataSources.aspx', '2011-04-05', '2011-06-06');

-- clicks on the promotion pages: by kind, source and the other id
CREATE TABLE clickstat (type INT NOT NULL, proid INT NOT NULL, otherid INT NOT NULL, clicks INT NOT NULL DEFAULT 0, lasttime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  PRIMARY KEY (type, proid, otherid));

DELIMITER $$

CREATE PROCEDURE Valvizo_Select_AdviseType()
BEGIN
  SELECT Sys_id, Type_Name FROM advise_type ORDER BY Sys_id;
END$$

CREATE PROCEDURE Valvizo_Insert_AdviseContent(IN type INT, IN memberidx INT, IN nickname VARCHAR(50), IN content TEXT, IN qq VARCHAR(20), IN tel VARCHAR(30),
  IN email VARCHAR(100), IN picurl VARCHAR(255))
BEGIN
  INSERT INTO advise (type, memberidx, nickname, content, qq, tel, email, picurl) VALUES (type, memberidx, nickname, content, qq, tel, email, picurl);
END$$

-- a page (from 1, 10 a page) of the activities ongoing on the day (status 1) or ended before it (status 0), newest first;
-- then PageCount, RecordCount
CREATE PROCEDURE Valvizo_Select_ActionCenter(IN pageIndex INT, IN status INT, IN date VARCHAR(20))
BEGIN
  DECLARE skip INT DEFAULT (GREATEST(pageIndex, 1) - 1) * 10;
  SELECT a.* FROM actioncenter a WHERE IF(status = 1, a.endtime >= date, a.endtime < date) ORDER BY a.starttime DESC, a.id DESC LIMIT skip, 10;
  SELECT GREATEST(CEIL(COUNT(*) / 10), 1) AS PageCount, COUNT(*) AS RecordCount FROM actioncenter a WHERE IF(status = 1, a.endtime >= date, a.endtime < date);
END$$

CREATE PROCEDURE Valvizo_Update_ClickStat(IN type INT, IN ProID INT, IN OtherID INT)
BEGIN
  INSERT INTO clickstat (type, proid, otherid, clicks) VALUES (type, ProID, OtherID, 1) ON DUPLICATE KEY UPDATE clicks = clicks + 1, lasttime = NOW();
END$$

DELIMITER ;
