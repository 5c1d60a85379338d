-- The member centre: the system message, editing one's profile, password and picture, the level spending earns.

-- messages from the site to all members; the newest is shown
CREATE TABLE sysmessage (id INT AUTO_INCREMENT PRIMARY KEY, Content VARCHAR(1000) NOT NULL, addtime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);

DELIMITER $$

CREATE PROCEDURE Valvizo_Select_SysMessage()
BEGIN
  SELECT Content FROM sysmessage ORDER BY id DESC LIMIT 1;
END$$

-- pro and city are names (myModify/Citys.aspx lists names); an unknown name stores 0
CREATE PROCEDURE Valvizo_Update_MemberInfo(IN idx INT, IN nickname VARCHAR(50), IN sex SMALLINT, IN birthday VARCHAR(20),
  IN pro VARCHAR(20), IN city VARCHAR(20), IN intro VARCHAR(500))
BEGIN
  DECLARE p INT DEFAULT (SELECT IFNULL(MAX(v.pid), 0) FROM province v WHERE v.provincename = pro);
  UPDATE member m SET m.nickname = nickname, m.sex = sex, m.birthday = birthday, m.intro = intro, m.province = p,
    m.city = (SELECT IFNULL(MAX(c.id), 0) FROM city c WHERE c.pid = p AND c.cityname = city)
  WHERE m.idx = idx;
  SELECT ROW_COUNT();
END$$

-- 0 changed, 1 no such member, 2 the old password is wrong
CREATE PROCEDURE Valvizo_Update_MemberPWD(IN idx INT, IN oldpassword CHAR(32), IN newpassword CHAR(32), IN ip VARCHAR(50))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM member m WHERE m.idx = idx) THEN
    SELECT 1;
  ELSEIF NOT EXISTS (SELECT 1 FROM member m WHERE m.idx = idx AND m.password = oldpassword) THEN
    SELECT 2;
  ELSE
    UPDATE member m SET m.password = newpassword WHERE m.idx = idx;
    SELECT 0;
  END IF;
END$$

CREATE PROCEDURE Valvizo_Update_MemberPic(IN idx INT, IN userid VARCHAR(50), IN picurl VARCHAR(255))
BEGIN
  UPDATE member m SET m.picurl = picurl WHERE m.idx = idx AND m.userid = userid;
  SELECT ROW_COUNT();
END$$

-- a member's spending: the coins of the gifts the member sent (giftlog.coins)
CREATE PROCEDURE Valvizo_Select_LastConsumer(IN userid VARCHAR(50))
BEGIN
  SELECT IFNULL(SUM(g.coins), 0) FROM giftlog g JOIN member m ON m.idx = g.fromidx WHERE m.userid = userid;
END$$

-- The level spending earns. The code names levels 1-8 (live.aspx shows the VIP icon for them) and 80 agent, 90 VIP, 100 patrol
-- (Bar_TopMyCenter), which are given, not earned. It states no amounts: here level n takes n * 1000 coins spent in all.
-- A level-up sets the highest level the spending reaches; gives that level, or 0 when it is no higher than the member's
-- level (or that level is a given one).
CREATE PROCEDURE Valvizo_Update_UserLevelUp(IN userid VARCHAR(50))
BEGIN
  DECLARE cur INT DEFAULT (SELECT m.level FROM member m WHERE m.userid = userid);
  DECLARE earned INT DEFAULT LEAST(8, (SELECT IFNULL(SUM(g.coins), 0) FROM giftlog g JOIN member m ON m.idx = g.fromidx WHERE m.userid = userid) DIV 1000);
  IF cur IS NULL OR cur >= 80 OR earned <= cur THEN
    SELECT 0;
  ELSE
    UPDATE member m SET m.level = earned WHERE m.userid = userid;
    SELECT earned;
  END IF;
END$$

DELIMITER ;
