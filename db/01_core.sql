-- The site's database on MariaDB: core tables shared by all parts of the site, and the account procedures.
-- Files in db/ load in name order into a new database.

CREATE TABLE member (
  idx INT AUTO_INCREMENT PRIMARY KEY,
  userid VARCHAR(50) NOT NULL UNIQUE,
  password CHAR(32) NOT NULL,
  nickname VARCHAR(50) NOT NULL DEFAULT '',
  sex SMALLINT NOT NULL DEFAULT 0,
  birthday VARCHAR(20) NOT NULL DEFAULT '',
  email VARCHAR(100) NOT NULL DEFAULT '',
  introducer VARCHAR(50) NOT NULL DEFAULT '',
  province INT NOT NULL DEFAULT 0,
  city INT NOT NULL DEFAULT 0,
  ip VARCHAR(50) NOT NULL DEFAULT '',
  regsource INT NOT NULL DEFAULT 10,
  regcookie VARCHAR(100) NOT NULL DEFAULT '',
  regtime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  picurl VARCHAR(255) NOT NULL DEFAULT '',
  intro VARCHAR(500) NOT NULL DEFAULT '',
  level INT NOT NULL DEFAULT 0,
  score INT NOT NULL DEFAULT 0,            -- points
  ownbill INT NOT NULL DEFAULT 0,          -- coins
  vip INT NOT NULL DEFAULT 0,
  viptime DATETIME NULL
) AUTO_INCREMENT = 10000;

-- guest idx: a new one for each visitor without a login
CREATE TABLE guest (idx INT AUTO_INCREMENT PRIMARY KEY, createtime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP) AUTO_INCREMENT = 100000000;

CREATE TABLE province (pid INT PRIMARY KEY, provincename VARCHAR(20) NOT NULL);
CREATE TABLE city (id INT PRIMARY KEY, pid INT NOT NULL, cityname VARCHAR(20) NOT NULL, KEY (pid));
-- IP ranges (as numbers) to province and city
CREATE TABLE iparea (startip BIGINT NOT NULL, endip BIGINT NOT NULL, pid INT NOT NULL, cid INT NOT NULL, KEY (startip));

-- live rooms (is_state > 0: live now; roomtype: the category 0-6); a room's idx is the one the room pages take
CREATE TABLE room (
  idx INT AUTO_INCREMENT PRIMARY KEY,
  memberidx INT NOT NULL,
  roomname VARCHAR(100) NOT NULL DEFAULT '',
  roomtype INT NOT NULL DEFAULT 1,
  chatServer VARCHAR(200) NOT NULL DEFAULT '127.0.0.1:5000',
  videoServer VARCHAR(200) NOT NULL DEFAULT '127.0.0.1:8080',
  pubchat INT NOT NULL DEFAULT 1,
  danmu INT NOT NULL DEFAULT 1,
  bgimage VARCHAR(255) NOT NULL DEFAULT '',
  is_state INT NOT NULL DEFAULT 0,
  vWidth INT NOT NULL DEFAULT 320,
  vHeight INT NOT NULL DEFAULT 240,
  vQuality INT NOT NULL DEFAULT 80,
  popularity INT NOT NULL DEFAULT 0,
  onlinenum INT NOT NULL DEFAULT 0,
  province INT NOT NULL DEFAULT 0,
  city INT NOT NULL DEFAULT 0,
  createtime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  KEY (memberidx)
) AUTO_INCREMENT = 1000;

-- gifts and who sent what to whom
CREATE TABLE gift (id INT PRIMARY KEY, name VARCHAR(50) NOT NULL, price INT NOT NULL, picurl VARCHAR(255) NOT NULL DEFAULT '');
CREATE TABLE giftlog (
  id INT AUTO_INCREMENT PRIMARY KEY,
  fromidx INT NOT NULL,
  toidx INT NOT NULL,
  roomidx INT NOT NULL DEFAULT 0,
  gift_id INT NOT NULL,
  num INT NOT NULL DEFAULT 1,
  coins INT NOT NULL DEFAULT 0,             -- price * num, at the time sent
  sendtime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  KEY (fromidx, sendtime), KEY (toidx, sendtime), KEY (gift_id, sendtime)
);

-- payment orders (all channels); a paid order gives its coins, or the VIP, once
CREATE TABLE payorder (
  orderid INT AUTO_INCREMENT PRIMARY KEY,
  userid VARCHAR(50) NOT NULL,
  amount INT NOT NULL,                      -- money
  coins INT NOT NULL DEFAULT 0,
  paytype VARCHAR(20) NOT NULL DEFAULT '',
  state INT NOT NULL DEFAULT 0,             -- 0 unpaid, 1 paid, 2 failed
  paycontent VARCHAR(20) NOT NULL DEFAULT '', -- 充值, vip升级, 短信充值
  vipmonths INT NOT NULL DEFAULT 0,         -- the VIP the order gives when paid
  orderno VARCHAR(30) NOT NULL DEFAULT '',  -- a game card order's number
  mobile VARCHAR(20) NOT NULL DEFAULT '',   -- SMS billing: the payer's mobile
  sub INT NOT NULL DEFAULT 0,               -- SMS monthly VIP: 1 subscribed, 2 ended
  retcode VARCHAR(50) NOT NULL DEFAULT '',  -- the gateway's code or bill number
  createtime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  paytime DATETIME NULL,
  KEY (userid)
) AUTO_INCREMENT = 100000;

-- the shows: each time a host goes live in a room; a recorded show has a live_url
CREATE TABLE live (
  liveid INT AUTO_INCREMENT PRIMARY KEY,
  roomidx INT NOT NULL,
  memberidx INT NOT NULL,
  liveTitle VARCHAR(100) NOT NULL DEFAULT '',
  type INT NOT NULL DEFAULT 1,              -- 1 public, 2 private, 3 fee
  starttime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  endtime DATETIME NULL,
  live_url VARCHAR(255) NOT NULL DEFAULT '',
  livePicurl VARCHAR(255) NOT NULL DEFAULT '',
  popularity INT NOT NULL DEFAULT 0,
  resumeCount INT NOT NULL DEFAULT 0,
  description VARCHAR(500) NOT NULL DEFAULT '', pwd VARCHAR(50) NOT NULL DEFAULT '', price INT NOT NULL DEFAULT 0,   -- the host's words, and a private show's password, a fee show's price
  KEY (roomidx), KEY (memberidx)
);

-- a member's favourite rooms, and the rooms the member has watched
CREATE TABLE room_favorite (memberidx INT NOT NULL, roomidx INT NOT NULL, addtime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, PRIMARY KEY (memberidx, roomidx));
CREATE TABLE room_track (memberidx INT NOT NULL, roomidx INT NOT NULL, tracktime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, PRIMARY KEY (memberidx, roomidx));

DELIMITER $$

CREATE PROCEDURE Valvizo_Member_Register(IN userid VARCHAR(50), IN password CHAR(32), IN nickname VARCHAR(50), IN sex SMALLINT,
  IN birthday VARCHAR(20), IN email VARCHAR(100), IN introducer VARCHAR(50), IN province INT, IN city INT, IN ip VARCHAR(50),
  IN regsource INT, IN cookie VARCHAR(100))
BEGIN
  IF EXISTS (SELECT 1 FROM member m WHERE m.userid = userid) OR userid = '' THEN
    SELECT 0 AS idx;
  ELSE
    INSERT INTO member (userid, password, nickname, sex, birthday, email, introducer, province, city, ip, regsource, regcookie)
    VALUES (userid, password, nickname, sex, birthday, email, introducer, province, city, ip, regsource, cookie);
    SELECT LAST_INSERT_ID() AS idx;
  END IF;
END$$

CREATE PROCEDURE Valvizo_Member_Login(IN userid VARCHAR(50), IN password CHAR(32))
BEGIN
  SELECT m.idx, m.userid, m.password FROM member m WHERE m.userid = userid AND m.password = password;
END$$

CREATE PROCEDURE Valvizo_Member_CheckUserid(IN userid VARCHAR(50))
BEGIN
  SELECT CASE WHEN EXISTS (SELECT 1 FROM member m WHERE m.userid = userid) THEN 0 ELSE 1 END;
END$$

CREATE PROCEDURE Valvizo_Select_PidCidByIP(IN ip BIGINT)
BEGIN
  SELECT pid, cid FROM iparea WHERE ip BETWEEN startip AND endip ORDER BY startip DESC LIMIT 1;
END$$

CREATE PROCEDURE Valvizo_Select_ProvinceList()
BEGIN
  SELECT pid, provincename FROM province ORDER BY pid;
END$$

CREATE PROCEDURE Valvizo_Select_CityList(IN pid INT)
BEGIN
  SELECT c.id, c.cityname FROM city c WHERE c.pid = pid ORDER BY c.id;
END$$

-- every city, with its province's name
CREATE PROCEDURE Valvizo_Select_AllCity()
BEGIN
  SELECT c.id, c.pid, c.cityname, p.provincename FROM city c JOIN province p ON p.pid = c.pid ORDER BY c.id;
END$$

-- the gifts: gift_id, gift_name, price, pic_url
CREATE PROCEDURE Valvizo_Select_Gift()
BEGIN
  SELECT id AS gift_id, name AS gift_name, price, picurl AS pic_url FROM gift ORDER BY id;
END$$

CREATE PROCEDURE Valvizo_Insert_Guest()
BEGIN
  INSERT INTO guest () VALUES ();
  SELECT LAST_INSERT_ID() AS idx;
END$$

-- live popularity per room category
CREATE PROCEDURE Valvizo_Select_LiveStat2()
BEGIN
  SELECT roomtype AS type, SUM(popularity) AS sumPopularity FROM room WHERE is_state > 0 GROUP BY roomtype;
END$$

-- live rooms and popularity: in all, then per room category
CREATE PROCEDURE Valvizo_Select_LiveStat()
BEGIN
  SELECT COUNT(*) AS liveCount, IFNULL(SUM(popularity), 0) AS sumPopularity FROM room WHERE is_state > 0;
  SELECT roomtype AS type, COUNT(*) AS liveCount, SUM(popularity) AS sumPopularity FROM room WHERE is_state > 0 GROUP BY roomtype;
END$$

CREATE PROCEDURE Valvizo_Select_MemberInfo(IN idx INT)
BEGIN
  SELECT m.*, m.vip AS isvip, m.intro AS introduce, IFNULL(c.cityname, '') AS cityname, IFNULL(p.provincename, '') AS provincename, IFNULL(r.idx, 0) AS commendidx
  FROM member m LEFT JOIN city c ON c.id = m.city LEFT JOIN province p ON p.pid = m.province LEFT JOIN member r ON r.userid = m.introducer WHERE m.idx = idx;
END$$

DELIMITER ;

INSERT INTO province VALUES (1,'北京'),(2,'天津'),(3,'河北'),(4,'山西'),(5,'内蒙古'),(6,'辽宁'),(7,'吉林'),(8,'黑龙江'),
 (9,'上海'),(10,'江苏'),(11,'浙江'),(12,'安徽'),(13,'福建'),(14,'江西'),(15,'山东'),(16,'河南'),(17,'湖北'),(18,'湖南'),
 (19,'广东'),(20,'广西'),(21,'海南'),(22,'重庆'),(23,'四川'),(24,'贵州'),(25,'云南'),(26,'西藏'),(27,'陕西'),(28,'甘肃'),
 (29,'青海'),(30,'宁夏'),(31,'新疆'),(32,'台湾'),(33,'香港'),(34,'澳门');
INSERT INTO city VALUES (1,1,'北京'),(2,2,'天津'),(3,3,'石家庄'),(20,9,'上海'),(30,10,'南京'),(31,10,'苏州'),
 (69,11,'杭州'),(70,11,'宁波'),(71,11,'温州'),(100,19,'广州'),(101,19,'深圳'),(110,23,'成都');
INSERT INTO gift (id, name, price, picurl) VALUES (1,'鲜花',1,'/images/gift/1.gif'),(2,'掌声',2,'/images/gift/2.gif'),(3,'香吻',5,'/images/gift/3.gif'),
 (4,'跑车',100,'/images/gift/4.gif'),(5,'游艇',500,'/images/gift/5.gif'),(6,'城堡',1000,'/images/gift/6.gif');
-- this machine's own addresses (127.x.x.x) stand for Hangzhou
INSERT INTO iparea VALUES (2130706432, 2147483647, 11, 69);
