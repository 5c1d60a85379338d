-- Rankings, computed from the gift records (giftlog), and the statistics of src/Module/Mail.cs.
-- A ranking period (the pages' "week") is a third of a month: days 1-10, 11-20, 21 to the month's end,
-- as the pages fix it (Rank.aspx refreshes its "up" boards on days 1, 11 and 21; NewRank's Selecttop splits the month so).
-- "now" is the current period, "up" the one before it.

-- snapshots of the top receiver of each gift: name = "toidx,gift_id,toidx,gift_id,..."
CREATE TABLE top1byitem (id INT AUTO_INCREMENT PRIMARY KEY, name VARCHAR(1000) NOT NULL, inserttime DATETIME NOT NULL, KEY (inserttime));

INSERT IGNORE INTO gift (id, name, price, picurl) VALUES (8,'香唇',10,'/images/gift/8.gif'),(9,'奶牛',20,'/images/gift/9.gif'),
 (19,'蛋糕',50,'/images/gift/19.gif'),(21,'棒棒糖',2,'/images/gift/21.gif'),(35,'汽车',300,'/images/gift/35.gif'),
 (37,'娃娃',200,'/images/gift/37.gif'),(40,'岛屿',5000,'/images/gift/40.gif'),(42,'氢气球',10,'/images/gift/42.gif'),
 (46,'飞机',3000,'/images/gift/46.gif'),(102,'巧克力',5,'/images/gift/102.gif');

DELIMITER $$

-- the start of the ranking period that holds d
CREATE FUNCTION rank_period_start(d DATETIME) RETURNS DATETIME DETERMINISTIC
  RETURN DATE(d) - INTERVAL (DAY(d) - CASE WHEN DAY(d) <= 10 THEN 1 WHEN DAY(d) <= 20 THEN 11 ELSE 21 END) DAY$$

-- A board of period "up" or "now", its first top rows, numbered from 1 in id:
--  giftRank: receivers by the coins of the gifts they got (toidx, nickName, haibaourl, coins);
--  roomRank: rooms by the coins of the gifts sent in them (idx, roomName, livePicurl, coins);
--  consumeRank: senders by the coins they spent (fromIDX, nickName, pic, coins);
--  '': the top receiver of each gift of the list gift_id (all gifts when empty), in its order, at most n gifts
--      (gift_id, gift_name, toidx, nickName, picurl, sex, num = giftcount).
CREATE PROCEDURE Valvizo_Select_PeriodRank(IN period VARCHAR(10), IN board VARCHAR(20), IN top INT, IN gift_id VARCHAR(2000), IN n INT)
BEGIN
  DECLARE s DATETIME DEFAULT rank_period_start(NOW());
  DECLARE e DATETIME DEFAULT '9999-12-31';
  IF period = 'up' THEN
    SET e = s, s = rank_period_start(s - INTERVAL 1 DAY);
  END IF;
  IF board = 'giftRank' THEN
    SELECT ROW_NUMBER() OVER (ORDER BY t.coins DESC, t.toidx) AS id, t.toidx, m.nickname AS nickName,
      IF(m.picurl = '', '', CONCAT('http://', m.picurl)) AS haibaourl, t.coins
    FROM (SELECT g.toidx, SUM(g.coins) AS coins FROM giftlog g WHERE g.sendtime >= s AND g.sendtime < e GROUP BY g.toidx) t
    LEFT JOIN member m ON m.idx = t.toidx ORDER BY id LIMIT top;
  ELSEIF board = 'roomRank' THEN
    SELECT ROW_NUMBER() OVER (ORDER BY t.coins DESC, t.roomidx) AS id, t.roomidx AS idx, r.roomname AS roomName,
      (SELECT l.livePicurl FROM live l WHERE l.roomidx = t.roomidx ORDER BY l.starttime DESC LIMIT 1) AS livePicurl, t.coins
    FROM (SELECT g.roomidx, SUM(g.coins) AS coins FROM giftlog g WHERE g.sendtime >= s AND g.sendtime < e AND g.roomidx > 0 GROUP BY g.roomidx) t
    LEFT JOIN room r ON r.idx = t.roomidx ORDER BY id LIMIT top;
  ELSEIF board = 'consumeRank' THEN
    SELECT ROW_NUMBER() OVER (ORDER BY t.coins DESC, t.fromidx) AS id, t.fromidx AS fromIDX, m.nickname AS nickName, m.picurl AS pic, t.coins
    FROM (SELECT g.fromidx, SUM(g.coins) AS coins FROM giftlog g WHERE g.sendtime >= s AND g.sendtime < e GROUP BY g.fromidx) t
    LEFT JOIN member m ON m.idx = t.fromidx ORDER BY id LIMIT top;
  ELSE
    SELECT t.gift_id, gf.name AS gift_name, t.toidx, m.nickname AS nickName, m.picurl, m.sex, t.num, t.num AS giftcount
    FROM (SELECT g.gift_id, g.toidx, SUM(g.num) AS num, ROW_NUMBER() OVER (PARTITION BY g.gift_id ORDER BY SUM(g.num) DESC, g.toidx) AS pos
          FROM giftlog g WHERE g.sendtime >= s AND g.sendtime < e AND (gift_id = '' OR FIND_IN_SET(g.gift_id, gift_id))
          GROUP BY g.gift_id, g.toidx) t
    JOIN gift gf ON gf.id = t.gift_id LEFT JOIN member m ON m.idx = t.toidx
    WHERE t.pos = 1 ORDER BY FIND_IN_SET(t.gift_id, gift_id), t.gift_id LIMIT n;
  END IF;
END$$

-- the current top receiver of each listed gift
CREATE PROCEDURE Valvizo_select_GiftTop1InItemByGiftId2(IN gift_id VARCHAR(2000), IN topnum INT)
BEGIN
  CALL Valvizo_Select_PeriodRank('now', '', 0, gift_id, topnum);
END$$

CREATE PROCEDURE Valvizo_NewSelect_RoomRank()
BEGIN
  CALL Valvizo_Select_PeriodRank('now', 'roomRank', 10, '', 0);
END$$

CREATE PROCEDURE Valvizo_NewSelect_GiftRank()
BEGIN
  CALL Valvizo_Select_PeriodRank('now', 'giftRank', 10, '', 0);
END$$

CREATE PROCEDURE Valvizo_NewSelect_ConsumeRank()
BEGIN
  CALL Valvizo_Select_PeriodRank('now', 'consumeRank', 10, '', 0);
END$$

CREATE PROCEDURE Valvizo_insert_Top1ByTtem(IN name VARCHAR(1000), IN inerttime VARCHAR(100))
BEGIN
  INSERT INTO top1byitem (name, inserttime) VALUES (name, inerttime);
END$$

-- the latest snapshot between the two times
CREATE PROCEDURE Valvizo_select_Top1ByTtem(IN starttime VARCHAR(100), IN endttime VARCHAR(100))
BEGIN
  SELECT t.name, t.inserttime FROM top1byitem t WHERE t.inserttime BETWEEN starttime AND endttime ORDER BY t.inserttime DESC, t.id DESC LIMIT 1;
END$$

-- idx's run as the top receiver of the gift, in the periods up to the last ended one:
-- idxstate = how many periods in a row, giftCountStr = the gifts got in each of them, oldest first, each followed by a comma
CREATE PROCEDURE Valvizo_Select_MemberStateOfStar(IN idx INT, IN giftid INT)
BEGIN
  DECLARE e DATETIME;
  DECLARE s DATETIME DEFAULT rank_period_start(NOW());
  DECLARE star, cnt, run INT DEFAULT 0;
  DECLARE counts VARCHAR(2000) DEFAULT '';
  DECLARE CONTINUE HANDLER FOR NOT FOUND SET star = NULL;
  periods: LOOP
    SET e = s, s = rank_period_start(s - INTERVAL 1 DAY), star = NULL;
    SELECT g.toidx, SUM(g.num) INTO star, cnt FROM giftlog g WHERE g.gift_id = giftid AND g.sendtime >= s AND g.sendtime < e
      GROUP BY g.toidx ORDER BY SUM(g.num) DESC, g.toidx LIMIT 1;
    IF star IS NULL OR star <> idx THEN LEAVE periods; END IF;
    SET run = run + 1, counts = CONCAT(cnt, ',', counts);
  END LOOP;
  SELECT run AS idxstate, counts AS giftCountStr;
END$$

-- paid orders per day between the dates
CREATE PROCEDURE Valvizo_Select_PayStat(IN BDate VARCHAR(20), IN EDate VARCHAR(20))
BEGIN
  SELECT DATE(o.paytime) AS paydate, COUNT(*) AS ordercount, COUNT(DISTINCT o.userid) AS usercount, SUM(o.amount) AS amount, SUM(o.coins) AS coins
  FROM payorder o WHERE o.state = 1 AND o.paytime >= BDate AND o.paytime < DATE(EDate) + INTERVAL 1 DAY
  GROUP BY DATE(o.paytime) ORDER BY paydate;
END$$

-- members registered per day between the dates from the source RS
CREATE PROCEDURE Select_member_regsource(IN BDate VARCHAR(20), IN EDate VARCHAR(20), IN RS INT)
BEGIN
  SELECT DATE(m.regtime) AS regdate, COUNT(*) AS regcount
  FROM member m WHERE m.regsource = RS AND m.regtime >= BDate AND m.regtime < DATE(EDate) + INTERVAL 1 DAY
  GROUP BY DATE(m.regtime) ORDER BY regdate;
END$$

-- the shows per day of the month "yyyy-MM": how many, by how many hosts, how many minutes live
CREATE PROCEDURE Valvizo_Select_OnlineStat(IN Month VARCHAR(10))
BEGIN
  SELECT DATE(l.starttime) AS livedate, COUNT(*) AS livecount, COUNT(DISTINCT l.memberidx) AS hostcount,
    SUM(TIMESTAMPDIFF(MINUTE, l.starttime, IFNULL(l.endtime, NOW()))) AS liveminutes
  FROM live l WHERE DATE_FORMAT(l.starttime, '%Y-%m') = Month
  GROUP BY DATE(l.starttime) ORDER BY livedate;
END$$

-- the gifts sent between the dates, per gift
CREATE PROCEDURE Valvizo_Select_GiftStat(IN BDate VARCHAR(20), IN EDate VARCHAR(20))
BEGIN
  SELECT g.gift_id, gf.name AS gift_name, SUM(g.num) AS num, SUM(g.coins) AS coins,
    COUNT(DISTINCT g.fromidx) AS sendercount, COUNT(DISTINCT g.toidx) AS receivercount
  FROM giftlog g JOIN gift gf ON gf.id = g.gift_id
  WHERE g.sendtime >= BDate AND g.sendtime < DATE(EDate) + INTERVAL 1 DAY
  GROUP BY g.gift_id, gf.name ORDER BY coins DESC, g.gift_id;
END$$

DELIMITER ;
