-- Payments: the orders of every channel live in payorder (01_core.sql); here the payer's area and the procedures.
-- A recharge gives 800 coins a yuan; a VIP upgrade, or the SMS monthly VIP, gives VIP by the amount (the offers of Pay_Bill_Mobile01):
-- 30 a month, 50 half a year, 100 a year, 300 for life. Those offers give both: a recharge of 30, 50, 100 or 300 also that VIP,
-- a VIP upgrade of 50, 100 or 300 also 800 coins a yuan. A paid order gives them once.

-- the payer's area, QQ and phone, recorded by the pay pages
CREATE TABLE payarea (
  id INT AUTO_INCREMENT PRIMARY KEY,
  orderid VARCHAR(50) NOT NULL DEFAULT '',
  userid VARCHAR(50) NOT NULL DEFAULT '',
  pid INT NOT NULL DEFAULT 0,
  proname VARCHAR(20) NOT NULL DEFAULT '',
  kind INT NOT NULL DEFAULT 0,              -- 15 bank, 17 game card, 1 the IP of a VIP bank order
  qq VARCHAR(20) NOT NULL DEFAULT '',
  tell VARCHAR(20) NOT NULL DEFAULT '',
  ip VARCHAR(50) NOT NULL DEFAULT '',
  addtime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  KEY (userid)
);

DELIMITER $$

-- what an order of this amount gives: coins for a recharge, VIP months for a VIP order
CREATE FUNCTION pay_vipmonths(amount INT) RETURNS INT DETERMINISTIC
  RETURN CASE WHEN amount >= 300 THEN 1200 WHEN amount >= 100 THEN 12 WHEN amount >= 50 THEN 6 ELSE 1 END$$

-- what an order gives: 0 coins, 1 VIP, 2 both (an offer)
CREATE FUNCTION pay_gives(paycontent VARCHAR(20), sub INT, amount INT) RETURNS INT DETERMINISTIC
  RETURN IF(paycontent = '充值' AND amount IN (30, 50, 100, 300) OR paycontent = 'vip升级' AND amount IN (50, 100, 300), 2, paycontent = 'vip升级' OR sub = 1)$$

-- a new unpaid order; 0 when the member does not exist, or (sub = 1) while the mobile holds a monthly VIP
CREATE PROCEDURE Valvizo_Insert_PayOrder(IN userid VARCHAR(50), IN amount INT, IN paycontent VARCHAR(20), IN paytype VARCHAR(20),
  IN orderno VARCHAR(30), IN mobile VARCHAR(20), IN sub INT)
BEGIN
  DECLARE gives INT DEFAULT pay_gives(paycontent, sub, amount);
  IF NOT EXISTS (SELECT 1 FROM member m WHERE m.userid = userid)
     OR (sub = 1 AND EXISTS (SELECT 1 FROM payorder p WHERE p.mobile = mobile AND p.sub = 1 AND p.state < 2)) THEN
    SELECT 0;
  ELSE
    INSERT INTO payorder (userid, amount, coins, vipmonths, paytype, paycontent, mobile, sub)
    VALUES (userid, amount, IF(gives = 1, 0, amount * 800), IF(gives > 0, pay_vipmonths(amount), 0), paytype, paycontent, mobile, sub);
    UPDATE payorder p SET p.orderno = CONCAT(orderno, p.orderid) WHERE p.orderid = LAST_INSERT_ID() AND orderno <> '';
    SELECT LAST_INSERT_ID();
  END IF;
END$$

-- an order by id, by game card order number, or a mobile's latest monthly order
CREATE PROCEDURE Valvizo_Select_PayOrder(IN orderid INT, IN orderno VARCHAR(30), IN mobile VARCHAR(20))
BEGIN
  SELECT p.* FROM payorder p
  WHERE p.orderid = orderid OR (orderno <> '' AND p.orderno = orderno) OR (mobile <> '' AND p.mobile = mobile AND p.sub = 1)
  ORDER BY p.orderid DESC LIMIT 1;
END$$

-- settles an unpaid order: amount > 0 replaces its amount (and what it gives); state 1 pays it, giving the member
-- its coins and VIP, 2 fails it. Gives 1 when the order changed; a settled order is left as it is.
CREATE PROCEDURE Valvizo_Update_PayOrder(IN orderid INT, IN amount INT, IN state INT, IN retcode VARCHAR(50))
BEGIN
  DECLARE n INT DEFAULT 0;
  UPDATE payorder p SET p.coins = IF(pay_gives(p.paycontent, p.sub, amount) = 1, 0, amount * 800),
    p.vipmonths = IF(pay_gives(p.paycontent, p.sub, amount) > 0, pay_vipmonths(amount), 0), p.amount = amount
  WHERE p.orderid = orderid AND p.state = 0 AND amount > 0;
  UPDATE payorder p SET p.state = state, p.retcode = retcode, p.paytime = IF(state = 1, NOW(), NULL)
  WHERE p.orderid = orderid AND p.state = 0;
  SET n = ROW_COUNT();
  IF n > 0 AND state = 1 THEN
    UPDATE member m JOIN payorder p ON p.userid = m.userid AND p.orderid = orderid
    SET m.ownbill = m.ownbill + p.coins,
        m.vip = IF(p.vipmonths > 0, 1, m.vip),
        m.viptime = IF(p.vipmonths > 0, GREATEST(IFNULL(m.viptime, NOW()), NOW()) + INTERVAL p.vipmonths MONTH, m.viptime);
  END IF;
  SELECT n;
END$$

-- ends a mobile's monthly VIP subscription
CREATE PROCEDURE Valvizo_Update_PayOrder_Unsub(IN mobile VARCHAR(20))
BEGIN
  UPDATE payorder p SET p.sub = 2 WHERE p.mobile = mobile AND p.sub = 1;
  SELECT ROW_COUNT();
END$$

-- the payer's area for an order; the userid is the order's when not given
CREATE PROCEDURE Valvizo_Insert_UserArea(IN orderid VARCHAR(50), IN userid VARCHAR(50), IN pid INT, IN proname VARCHAR(20), IN kind INT,
  IN qq VARCHAR(20), IN tell VARCHAR(20), IN ip VARCHAR(50))
BEGIN
  INSERT INTO payarea (orderid, userid, pid, proname, kind, qq, tell, ip)
  VALUES (orderid, IF(userid <> '', userid, IFNULL((SELECT p.userid FROM payorder p WHERE p.orderid = orderid), '')), pid, proname, kind, qq, tell, ip);
END$$

-- the QQ and phone the member last gave
CREATE PROCEDURE Valvizo_Select_UserInfo_qqtel(IN userid VARCHAR(50))
BEGIN
  SELECT a.qq, a.tell FROM payarea a WHERE a.userid = userid AND (a.qq <> '' OR a.tell <> '') ORDER BY a.id DESC LIMIT 1;
END$$

DELIMITER ;
