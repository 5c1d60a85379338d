using System;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Site.Tests
{
    /// <summary>The payments: each runs from its first page; only the test's own signed return or notice, as the gateway would send it, pays.</summary>
    [Collection("site")]
    public class PayTests
    {
        readonly SiteFixture site;
        public PayTests(SiteFixture site)
        {
            this.site = site;
            // Without this provider .NET knows only a few encodings, and gb2312 cannot be read.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);   // CardReq answers in gb2312
        }

        /// <summary>
        /// Lowercase hex MD5 of the UTF-8 bytes, the form the signatures built here take.
        /// </summary>
        static string Md5(string s) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(s))).ToLower();
        /// <summary>
        /// Returns the value of the first tag whose name comes before its value attribute. A failed
        /// match gives "". The name goes into the pattern unescaped, so it must hold no regex
        /// characters.
        /// </summary>
        static string Field(string html, string name) => Regex.Match(html, $"name=\"{name}\"[^>]*value=\"([^\"]*)\"").Groups[1].Value;
        string Coins(string userid) => site.Sql($"SELECT ownbill FROM member WHERE userid='{userid}'");
        /// <summary>The member's coins, VIP flag, and whether the VIP ends that many months from today.</summary>
        string CoinsAndVip(string userid, int months) => site.Sql($"SELECT ownbill, vip, DATE(viptime) = DATE(NOW() + INTERVAL {months} MONTH) FROM member WHERE userid='{userid}'");
        /// <summary>
        /// A fresh browser carries no member session, as a gateway's request would not.
        /// OriginalString keeps a relative Location as sent, and "" means no redirect.
        /// </summary>
        string Location(string url) => site.Browser().GetResponse(url).Headers.Location?.OriginalString ?? "";

        // ---- bank (the return to vipup.aspx) ----

        /// <summary>Pay02 then preorder: the order id and the preorder page's form.</summary>
        (int id, string form) BankOrder(Browser b, string userid, string pay02, int amount)
        {
            string p = b.Post(pay02, ("cardno", "00003"), ("u_id", userid), ("smon", amount.ToString()), ("surl", ""));
            // int.Parse throws when the page shows no orderid span.
            int id = int.Parse(Regex.Match(p, "class=\"orderid\">(\\d+)<").Groups[1].Value);
            // a is base64 text, so its '+', '/' and '=' must be escaped.
            return (id, b.Get($"/web/preorder.aspx?a={Uri.EscapeDataString(Field(p, "a"))}&qq=10001&tel=13900000000"));
        }

        /// <summary>
        /// Each part of the return defaults to what the preorder form holds, so a test changes only
        /// the part it is about.
        /// </summary>
        static string BankReturn(string form, string amount = null, string succ = "Y", string key = "YOUR_MERCHANT_KEY", string billno = null)
        {
            billno ??= Field(form, "Billno");
            amount ??= Field(form, "Amount");
            // Signed over billno, amount, date, succ, "T1", "RMB" and the key with no separators,
            // e.g. MD5(billno + "30.00" + date + "YT1RMBkey").
            string date = Field(form, "Date"), sig = Md5(billno + amount + date + succ + "T1" + "RMB" + key);
            // ipsbillno and currency_type must match the "T1" and "RMB" used in the signature.
            return $"/web_deploy/vipup.aspx?mercode=015603&billno={billno}&amount={amount}&date={date}&ipsbillno=T1&succ={succ}&retEncodeType=17&msg=&currency_type=RMB&attach={Field(form, "Attach")}&signature={sig}";
        }

        [Fact]
        public void BankRechargeIsPaidOnceBySignedReturn()
        {
            var b = site.Browser();
            string userid = SiteFixture.NewUserid("pb");
            b.NewMember(userid);
            Assert.Contains("action=\"/web_deploy/Pay01.aspx\"", b.Get("/anchorcenter/pay.aspx"));
            Assert.Contains("<option value=\"00003\">", b.Post("/web_deploy/Pay01.aspx", ("bankid", "2"), ("moneyNum", "30")));
            var (id, form) = BankOrder(b, userid, "/Pay02.aspx", 30);
            Assert.Equal("30.00", Field(form, "Amount"));
            // Boolsucc answers "2" while an order is unpaid and "1" once it is paid.
            Assert.Equal("2", b.Get($"/web_deploy/Ajax/Ajax_Boolsucc.aspx?b=1&a={id}"));

            Assert.Contains("PayFail.aspx?id=1", Location(BankReturn(form, key: "other")));
            Assert.Equal("0", Coins(userid));
            Assert.Equal("/SHOW_CS/web_deploy/PaySucc.aspx?id=" + id, Location(BankReturn(form)));
            // 30 yuan gives 24000 coins, 800 per yuan. The SMS and card tests use the same rate.
            Assert.Equal("24000", Coins(userid));
            Assert.Equal("1", b.Get($"/web_deploy/Ajax/Ajax_Boolsucc.aspx?b=1&a={id}"));
            Location(BankReturn(form));                                            // the same return again
            Assert.Equal("24000", Coins(userid));
            Assert.Contains("class=\"amount\">30<", b.Get("/SHOW_CS/web_deploy/PaySucc.aspx?id=" + id));
            // The qq and tel given on the preorder page are stored against the order.
            Assert.Equal("10001\t13900000000", site.Sql($"SELECT qq, tell FROM payarea WHERE orderid='{id}'"));
            Assert.Contains("value=\"10001\"", b.Post("/Pay02.aspx", ("cardno", "00003"), ("u_id", userid), ("smon", "30")));   // the QQ given last time
        }

        [Fact]
        public void BankReturnMustMatchTheOrder()
        {
            var b = site.Browser();
            string userid = SiteFixture.NewUserid("pa");
            b.NewMember(userid);
            b.Post("/web_deploy/Pay01.aspx", ("bankid", "1"), ("moneyNum", "30"));
            // With bank 1 and 30 chosen, an smon of 20 is refused before any order is made.
            Assert.Contains("金额有误", b.Post("/Pay02.aspx", ("cardno", "00004"), ("u_id", userid), ("smon", "20")));
            Assert.Equal("0", site.Sql($"SELECT COUNT(*) FROM payorder WHERE userid='{userid}'"));
            var (id, form) = BankOrder(b, userid, "/Pay02.aspx", 30);
            // These returns are correctly signed over the altered amount and billno, so only the
            // comparison with the order refuses them.
            Assert.Contains("PayFail.aspx?id=5", Location(BankReturn(form, amount: "50.00")));
            Assert.Contains("PayFail.aspx?id=5", Location(BankReturn(form, billno: "015603999999")));
            Assert.Contains("PayFail.aspx?id=2", Location(BankReturn(form, succ: "N")));
            Assert.Contains("PayFail.aspx?id=4", Location(BankReturn(form, succ: "F")));   // a declined result pays nothing
            // The a parameter is rebuilt by hand as cardno|orderid|amount, with the amount changed
            // to 1.
            string a = "/web/preorder.aspx?a=x" + Uri.EscapeDataString(Convert.ToBase64String(Encoding.ASCII.GetBytes($"00004|{id}|1")));
            Assert.Equal("30.00", Field(b.Get(a), "Amount"));                       // the order's amount, not the one edited in
            var other = site.Browser();
            other.NewMember(SiteFixture.NewUserid("pa"));
            Assert.Equal("", Field(other.Get(a), "Billno"));                         // nor another member's order
            // After all the refused returns, the member has no coins and the order is still in
            // state 0.
            Assert.Equal("0\t0", site.Sql($"SELECT m.ownbill, p.state FROM member m JOIN payorder p ON p.userid = m.userid WHERE p.orderid={id}"));
            Assert.Contains("非法操作", b.Get("/web_deploy/PayFail.aspx?id=5"));
        }

        [Fact]
        public void VipUpgradeByBankGivesVip()
        {
            var b = site.Browser();
            string userid = SiteFixture.NewUserid("pv");
            b.NewMember(userid);
            Assert.Contains("Pay_Redvip_Bank01.aspx", b.Get("/web/Pay/Pay_Redvip_Bank.aspx"));
            Assert.Contains("<option value=\"00018\">", b.Post("/web/Pay/Pay_Redvip_Bank01.aspx", ("bankid", "1"), ("moneyNum", "50")));
            Assert.Contains("金额有误", b.Post("/h5/pay/0req/Pay_Redvip_Bank02.aspx", ("cardno", "00018"), ("u_id", userid), ("smon", "20")));
            var (id, form) = BankOrder(b, userid, "/h5/pay/0req/Pay_Redvip_Bank02.aspx", 100);
            Assert.Equal("1", site.Sql($"SELECT COUNT(*) FROM payorder WHERE userid='{userid}'"));   // the refused amount made no order
            // The return is sent twice, but the member is paid only once.
            Location(BankReturn(form));
            Location(BankReturn(form));
            Assert.Equal("80000\t1\t1", CoinsAndVip(userid, 12));   // the offer: a year and its coins
        }

        // ---- mobile recharge card (the notice to Pay_Bill_Mobile_Back.aspx, the return to Pay_Bill_Mobile_Return.aspx) ----

        static string SzxNotice(string page, int id, string result = "1", int fen = 3000, string key = "YOUR_MD5_KEY")
        {
            // TransID is the merchant id followed by the order id padded to ten digits, e.g. 42 →
            // "0000000042". factMoney is in fen, so 3000 is 30 yuan.
            string[] v = { "YOUR_MERCHANT_ID", "YOUR_MERCHANT_ID" + id.ToString("d10"), result, "0000", fen.ToString(), id.ToString(), "20110101120000" };
            // Md5Sign covers the seven values joined in this order, then the key.
            return $"{page}?MerchantID={v[0]}&TransID={v[1]}&Result={v[2]}&resultDesc={v[3]}&factMoney={v[4]}&additionalInfo={v[5]}&SuccTime={v[6]}&Md5Sign={Md5(string.Concat(v) + key)}";
        }

        int SzxOrder(Browser b, string userid, int yuan)
        {
            Assert.Contains("Pay_Bill_Mobile01.aspx", b.Get("/web_deploy/Pay_Bill_Mobile.aspx"));
            // The pIdx field of the form is the order id.
            return int.Parse(Field(b.Post("/h5/pay/0req/Pay_Bill_Mobile01.aspx", ("u_id", userid), ("moneyNum", yuan.ToString())), "pIdx"));
        }

        const string Back = "/web/PayCenter/Pay_Bill_Mobile_Back.aspx";

        [Fact]
        public void MobileCardIsPaidOnceBySignedNotice()
        {
            var b = site.Browser();
            string userid = SiteFixture.NewUserid("pm");
            b.NewMember(userid);
            int id = SzxOrder(b, userid, 30);
            Assert.Contains("用户名不存在", b.Post("/h5/pay/0req/Pay_Bill_Mobile01.aspx", ("u_id", userid + "x"), ("moneyNum", "30")));
            Assert.Equal("2", b.Get($"/web_deploy/Ajax/Ajax_Boolsucc.aspx?b=2&a={id}"));
            // A bad signature answers ERROR and pays nothing.
            Assert.Equal("ERROR", b.Get(SzxNotice(Back, id, key: "other")));
            Assert.Equal("0", Coins(userid));
            // The second identical notice still answers OK but pays nothing more.
            Assert.Equal("OK", b.Get(SzxNotice(Back, id)));
            Assert.Equal("OK", b.Get(SzxNotice(Back, id)));
            Assert.Equal("24000\t1\t1", CoinsAndVip(userid, 1));   // the offer: coins and a month of VIP
            Assert.Equal("1", b.Get($"/web_deploy/Ajax/Ajax_Boolsucc.aspx?b=2&a={id}"));
            Assert.Contains("您已成功充值30元", b.Get(SzxNotice("/web_deploy/Pay_Bill_Mobile_Return.aspx", id)));
            // The return page checks the signature as well.
            Assert.Contains("支付失败", b.Get(SzxNotice("/web_deploy/Pay_Bill_Mobile_Return.aspx", id, key: "other")));
        }

        [Fact]
        public void MobileCardPaysWhatTheCardPaid()
        {
            var b = site.Browser();
            string userid = SiteFixture.NewUserid("pn");
            b.NewMember(userid);
            int failed = SzxOrder(b, userid, 30), other = SzxOrder(b, userid, 100);
            Assert.Equal("OK", b.Get(SzxNotice(Back, failed, result: "0")));          // a failed card pays nothing, and the order stays failed
            // A good notice after a failed one still answers OK.
            Assert.Equal("OK", b.Get(SzxNotice(Back, failed)));
            Assert.Equal("0", Coins(userid));
            Assert.Equal("OK", b.Get(SzxNotice(Back, other, fen: 5000)));             // a card of 50 on an order of 100
            Assert.Equal("40000", Coins(userid));
            // The order's amount is rewritten to what the card paid, 5000 fen → 50, and 50 × 800 =
            // 40000 coins.
            Assert.Equal("50", site.Sql($"SELECT amount FROM payorder WHERE orderid={other}"));
        }

        // ---- game card (Yeepay's notice to DK/CardNotify.aspx) ----

        static string CardNotice(string order, string amount, string status = "0", string key = "YOUR_MERCHANT_KEY")
        {
            // n and v are parallel. The HMAC covers only the values, joined in this order, so the
            // empty p9, pb and pc add nothing.
            string[] n = { "r0_Cmd", "r1_Code", "p1_MerId", "p2_Order", "p3_Amt", "p4_FrpId", "p5_CardNo", "p6_confirmAmount", "p7_realAmount", "p8_cardStatus", "p9_MP", "pb_BalanceAmt", "pc_BalanceAct" };
            // r1_Code is "1" only when the card status is "0". The amount fills p3, p6 and p7
            // alike.
            string[] v = { "ChargeCardDirect", status == "0" ? "1" : "2", "YOUR_MERCHANT_ID", order, amount, "QQCARD", "123", amount, amount, status, "", "", "" };
            string hmac = Convert.ToHexString(HMACMD5.HashData(Encoding.UTF8.GetBytes(key), Encoding.UTF8.GetBytes(string.Concat(v)))).ToLower();
            var q = new StringBuilder("/web_deploy/DK/CardNotify.aspx?");
            // Values are appended unescaped.
            for (int i = 0; i < n.Length; i++) q.Append(n[i]).Append('=').Append(v[i]).Append('&');
            return q.Append("hmac=").Append(hmac).ToString();
        }

        /// <summary>CardPay, CarPay2, then CardReq (which sends the card to the Yeepay stand-in); the order number.</summary>
        string CardOrder(Browser b, string userid, string amount)
        {
            Assert.Contains("CarPay2.aspx", b.Get("/web_deploy/DK/CardPay.aspx"));
            string p = b.Post("/web_deploy/DK/CarPay2.aspx", ("uid", userid), ("s_pc_id", "5"), ("s_amount", amount));
            var form = new System.Collections.Generic.List<(string, string)> { ("pa8_cardNo", "123"), ("pa9_cardPwd", "456"), ("qqnum", "10002"), ("tel", "13900000001") };
            // These hidden fields are copied from the CarPay2 page into the CardReq post, next to
            // the card number and password.
            foreach (string f in "p1_Idx p2_Order p3_Amt p4_verifyAmt p5_Pid p6_Pcat p7_Pdesc pa_MP pa7_cardAmt pd_FrpId pr_NeedResponse pz_userId pz1_userRegTime".Split(' '))
                form.Add((f, Field(p, f)));
            string order = Field(p, "p2_Order");
            Assert.Contains($"CardReturn.aspx?orderNum={order}", b.Post("/web_deploy/DK/CardReq.aspx", form.ToArray()));
            return order;
        }

        [Fact]
        public void GameCardIsPaidOnceBySignedNotice()
        {
            var b = site.Browser();
            string userid = SiteFixture.NewUserid("pc");
            b.NewMember(userid);
            string order = CardOrder(b, userid, "30");
            // CardReturn starts with 0| before payment, 1| once paid and 2| once failed.
            Assert.StartsWith("0|", b.Get("/web_deploy/DK/CardReturn.aspx?orderNum=" + order));
            Assert.StartsWith("交易签名无效", b.Get(CardNotice(order, "30", key: "other")));
            // The hmac sent as R%26D comes back HTML-encoded as R&amp;D.
            Assert.Contains("YeePay-HMAC:R&amp;D", b.Get(CardNotice(order, "30", key: "other").Replace("hmac=", "hmac=R%26D")));
            var other = site.Browser();
            other.NewMember(SiteFixture.NewUserid("pc"));
            // Another member posting this userid does not see the QQ given earlier.
            Assert.DoesNotContain("10002", other.Post("/web_deploy/DK/CarPay2.aspx", ("uid", userid), ("s_pc_id", "5"), ("s_amount", "30")));
            Assert.Equal("1", site.Sql($"SELECT COUNT(*) FROM payorder WHERE userid='{userid}'"));   // no order for another member
            Assert.Equal("0", Coins(userid));
            Assert.Equal("SUCCESS", b.Get(CardNotice(order, "30")));
            Assert.Equal("SUCCESS", b.Get(CardNotice(order, "30")));
            Assert.Equal("24000", Coins(userid));
            Assert.StartsWith("1|", b.Get("/web_deploy/DK/CardReturn.aspx?orderNum=" + order));
            Assert.Contains("class=\"amount\">30<", b.Get("/web_deploy/DK/succmoney.aspx?payid=" + order));
            Assert.Equal("10002\t17", site.Sql($"SELECT qq, kind FROM payarea WHERE userid='{userid}'"));
        }

        [Fact]
        public void GameCardThatFailsPaysNothing()
        {
            var b = site.Browser();
            string userid = SiteFixture.NewUserid("pf");
            b.NewMember(userid);
            string order = CardOrder(b, userid, "50");
            // Status "7" fails the order, yet the notice is still acknowledged with SUCCESS.
            Assert.Equal("SUCCESS", b.Get(CardNotice(order, "50", status: "7")));
            Assert.Equal("SUCCESS", b.Get(CardNotice(order, "50")));                 // a failed order stays failed
            Assert.Equal("0", Coins(userid));
            Assert.StartsWith("2|", b.Get("/web_deploy/DK/CardReturn.aspx?orderNum=" + order));
            Assert.Contains("卡面额与卡号卡密不一致", b.Get("/web_deploy/DK/fail.aspx?bid=" + order));
        }

        // ---- SMS billing (the notice to Mob/MobBack.aspx) ----

        static string MobNotice(string mobile, string orderid, string sub = "", string key = "YOUR_SIGN_KEY") =>
            $"/Mob/MobBack.aspx?mobile={mobile}&orderid={orderid}&IS_SUB={sub}&md5={Md5(mobile + orderid + key)}";

        /// <summary>MobPay, MobPay01, then PostInfo (which calls the SMS gateway stand-in); the order id, 0 when refused.</summary>
        int MobOrder(Browser b, string userid, string mobile, string money)
        {
            Assert.Contains("MobPay01.aspx", b.Get("/Mob/MobPay.aspx"));
            string p = b.Post("/Mob/MobPay01.aspx", ("u_id", userid), ("u_tell", mobile), ("nmoney", money));
            int id = int.Parse(Regex.Match(p, "class=\"orderid\">(\\d+)<").Groups[1].Value);
            // The PostInfo link is read from the page and made absolute under /Mob/. It is
            // followed only when an order was made.
            if (id != 0) Assert.Contains($"订单 {id}", b.Get(Regex.Match(p, "href=\"(PostInfo[^\"]*)\"").Groups[1].Value.Insert(0, "/Mob/")));
            return id;
        }

        [Fact]
        public void SmsPaymentIsPaidOnceBySignedNotice()
        {
            var b = site.Browser();
            // HHmmssff gives eight digits, e.g. "139" + "12304512", so each run uses a new mobile
            // number.
            string userid = SiteFixture.NewUserid("ps"), mobile = "139" + DateTime.Now.ToString("HHmmssff");
            b.NewMember(userid);
            // 5 is refused with 金额有误.
            Assert.Contains("金额有误", b.Post("/Mob/MobPay01.aspx", ("u_id", userid), ("u_tell", mobile), ("nmoney", "5")));
            int id = MobOrder(b, userid, mobile, "20");
            Assert.Equal("2", b.Get($"/web_deploy/Ajax/Ajax_Boolsucc.aspx?b=5&a={id}"));
            Assert.Equal("NO", b.Get(MobNotice(mobile, id.ToString(), key: "other")));
            Assert.Equal("OK", b.Get(MobNotice(mobile, id.ToString())));
            Assert.Equal("OK", b.Get(MobNotice(mobile, id.ToString())));
            // 20 yuan gives 16000 coins.
            Assert.Equal("16000", Coins(userid));
            Assert.Equal("1", b.Get($"/web_deploy/Ajax/Ajax_Boolsucc.aspx?b=5&a={id}"));
            Assert.Contains("class=\"amount\">20<", b.Get($"/Mob/succmoney.aspx?id={id}"));
        }

        [Fact]
        public void SmsMonthlyVipOncePerMobileUntilEnded()
        {
            var b = site.Browser();
            string userid = SiteFixture.NewUserid("pt"), mobile = "138" + DateTime.Now.ToString("HHmmssff");
            b.NewMember(userid);
            Assert.NotEqual(0, MobOrder(b, userid, mobile, "99"));
            // IS_SUB "1" with no orderid grants a month of VIP and no coins. Sending it twice
            // grants nothing more.
            Assert.Equal("OK", b.Get(MobNotice(mobile, "", "1")));
            Assert.Equal("OK", b.Get(MobNotice(mobile, "", "1")));
            Assert.Equal("0\t1\t1", CoinsAndVip(userid, 1));
            Assert.Equal(0, MobOrder(b, userid, mobile, "99"));                     // the mobile holds a monthly VIP
            Assert.Equal("OK", b.Get(MobNotice(mobile, "", "3")));                   // ended
            Assert.NotEqual(0, MobOrder(b, userid, mobile, "99"));
        }
    }
}
