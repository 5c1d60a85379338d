using System;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Site.Tests
{
    /// <summary>
    /// Tests of one xUnit collection share the one site and database, and xUnit runs them one after
    /// another.
    /// </summary>
    [Collection("site")]
    public class AccountTests
    {
        readonly SiteFixture site;
        public AccountTests(SiteFixture site) => this.site = site;

        [Fact]
        public void RegisterWithTheFormLogsTheMemberIn()
        {
            var b = site.Browser();
            Assert.Contains("name=\"Hid\" id=\"Hid\" type=\"hidden\" value=\"10\"", b.Get("/web_deploy/Register.aspx"));
            string userid = SiteFixture.NewUserid("reg");
            Assert.Contains("注册成功", b.Register(userid, "secret1"));
            Assert.Equal(userid, b.Identity()[0]);
            Assert.Contains("注册失败", b.Register(userid, "other"));      // the userid is taken
            // No captcha has been asked for in this browser yet, so Reg.aspx answers 验证码错误. A code
            // that was already used gets 验证码失效 instead.
            Assert.Contains("验证码错误", b.Post("/web_deploy/Reg.aspx", ("userid", "x" + userid), ("password", "p"), ("reg_name", "abcd"), ("reg_sex", "1"), ("reg_valid", "0000")));
            string answer = "", code = "";
            // Each try asks for a new code. Up to six are tried until the site answers 注册成功.
            for (int i = 0; i < 6 && !answer.Contains("注册成功"); i++)
                answer = b.Post("/web_deploy/Reg.aspx", ("userid", "y" + userid), ("password", "p"), ("reg_name", "abcd"), ("reg_sex", "1"), ("reg_valid", code = b.Captcha("ajax")));
            Assert.Contains("验证码失效", b.Post("/web_deploy/Reg.aspx", ("userid", "z" + userid), ("password", "p"), ("reg_name", "abcd"), ("reg_sex", "1"), ("reg_valid", code)));   // one code, one registration
        }

        [Fact]
        public void RegisterOverAjax()
        {
            var b = site.Browser();
            string userid = SiteFixture.NewUserid("ajx");
            Assert.Equal("true", b.Get("/WebRoot/Ajax/Register/CheckUserid.aspx?userid=" + userid));
            Assert.Contains("{proid:11,pro:'浙江',type:'1'}", b.Get("/WebRoot/Ajax/Register/ProCity.aspx"));
            Assert.Contains("{cityid:69,city:'杭州',type:'1'}", b.Get("/WebRoot/Ajax/Register/CitylistByPro.aspx?pro=11"));
            // The whole list for province 19 is compared, so any city added to it in the data
            // breaks this line.
            Assert.Equal("[{cityid:100,city:'广州'},{cityid:101,city:'深圳'}]", b.Get("/WebRoot/Ajax/Register/CitylistByPro.aspx?pro=19"));
            Func<Browser, string, string, string> submit = (br, id, vali) => br.Post("/WebRoot/Ajax/Register/Submit.aspx", ("userid", id), ("nickname", "小明"), ("introducer", ""), ("pro", "11"), ("city", "70"),
                    ("birthday", "1990-01-02"), ("password", "pass22"), ("email", "a@b.c"), ("sex", "0"), ("vali", vali), ("rs", "12"), ("scookie", "ck"));
            string answer = "", code = "";
            for (int i = 0; i < 6 && !answer.Contains("注册成功"); i++)
                answer = submit(b, userid, code = b.Captcha("ajax"));
            Assert.Equal("注册成功", answer);
            Assert.Equal("验证码错误", submit(b, "y" + userid, code));                 // one code, one registration
            Assert.Equal("验证码错误", submit(site.Browser(), "z" + userid, "abcd"));  // no captcha asked for
            Assert.Equal(userid, b.Identity()[0]);
            // The rs field is stored as regsource, and the posted province and city are kept as
            // sent.
            Assert.Equal("小明\t11\t70\t12", site.Sql($"SELECT nickname, province, city, regsource FROM member WHERE userid='{userid}'"));
            Assert.Equal("false", b.Get("/WebRoot/Ajax/Register/CheckUserid.aspx?userid=" + userid));
            Assert.Contains("登录成功", site.Browser().Login(userid, "pass22"));
        }

        [Fact]
        public void CaptchaChecks()
        {
            var b = site.Browser();
            string code = b.Captcha("pic");
            Assert.Equal("1", b.Post("/web_deploy/Validcode.aspx", ("validcode", code.ToLower())));
            Assert.Equal("0", b.Post("/web_deploy/Validcode.aspx", ("validcode", "zzzz")));
            Assert.Equal("-1", b.Post("/web_deploy/Validcode.aspx", ("validcode", " ")));
            Assert.Equal("1", b.Post("/ObnoTro_31-520-5/Tg/apply_Room/validcode.aspx", ("validcode", code)));
            Assert.Equal("0", site.Browser().Post("/ObnoTro_31-520-5/Tg/apply_Room/validcode.aspx", ("validcode", code)));
        }

        [Fact]
        public void LogInAndOut()
        {
            string userid = SiteFixture.NewUserid("log");
            site.Browser().NewMember(userid, "right1");
            var b = site.Browser();
            Assert.Contains("用户名或密码错误", b.Login(userid, "wrong"));
            Assert.Contains("登录成功", b.Login(userid, "right1"));
            Assert.Equal(userid, b.Identity()[0]);
            Assert.Equal(HttpStatusCode.Redirect, b.GetResponse("/h5/pay/0req/LoginPage.aspx").StatusCode);
            b.Get("/web_deploy/Ajax/Logout.aspx");
            string[] guest = b.Identity();
            Assert.StartsWith("游客", guest[0]);
            Assert.Equal(guest, b.Identity());                               // the same guest comes back
            Assert.Equal(HttpStatusCode.OK, b.GetResponse("/h5/pay/0req/LoginPage.aspx").StatusCode);

            Assert.Contains("登录成功", b.Login(userid, "right1"));
            // The url parameter is where this logout page redirects.
            var r = b.GetResponse("/web_inner/zt/NewYear2011/logout.aspx?url=/e/index.aspx");
            Assert.Equal("/e/index.aspx", r.Headers.Location.OriginalString);
            Assert.StartsWith("游客", b.Identity()[0]);
        }

        [Fact]
        public void AjaxLoginChecksTheCaptchaAndAllowsFiveTries()
        {
            string userid = SiteFixture.NewUserid("ajl");
            site.Browser().NewMember(userid, "right1");
            var b = site.Browser();
            // -3 comes before the password is checked, so the right password with a bad code still
            // fails.
            Assert.Equal("-3", b.Post("/web_deploy/Ajax/Ajax_Login.aspx", ("userId", userid), ("password", "right1"), ("validcode", "none")));
            Assert.Equal("0", b.Post("/web_deploy/Ajax/Ajax_Login.aspx", ("userId", userid), ("password", "bad"), ("validcode", b.Captcha("pic"))));
            Assert.Equal("1", b.Post("/web_deploy/Ajax/Ajax_Login.aspx", ("userId", userid), ("password", "right1"), ("validcode", b.Captcha("pic"))));
            Assert.Equal(userid, b.Identity()[0]);
            b.Post("/web_deploy/Ajax/Ajax_Login.aspx", ("userId", userid), ("password", "bad"), ("validcode", "x"));     // the fourth
            Assert.Equal("-3", b.Post("/web_deploy/Ajax/Ajax_Login.aspx", ("userId", userid), ("password", "bad"), ("validcode", "x")));   // the fifth
            // The tries at 212, 213 and 214 count toward the five, even the one that logged in.
            // After five, -1 refuses the right password and a good code.
            Assert.Equal("-1", b.Post("/web_deploy/Ajax/Ajax_Login.aspx", ("userId", userid), ("password", "right1"), ("validcode", b.Captcha("pic"))));
            Assert.Contains("登录次过多", site.Browser().Login(userid, "right1"));   // Login.aspx counts the same tries
        }

        [Fact]
        public void LoginTwoShowsTheMember()
        {
            string userid = SiteFixture.NewUserid("lg2");
            site.Browser().NewMember(userid, "right1");
            var b = site.Browser();
            string form = b.Get("/e/index.aspx?sourceUrl=/x");                     // the form as index.aspx renders it: user name, password, captcha
            // The form's action is relative to /e/.
            string action = "/e/" + Regex.Match(form, "action=\"([^\"]*)\"").Groups[1].Value;
            // Fields are taken by position: user name, password, captcha. The page must keep that
            // order.
            string[] names = Regex.Matches(form, "<input [^>]*name=\"([^\"]*)\"").Select(m => m.Groups[1].Value).ToArray();
            Assert.Contains("验证码错误", b.Post(action, (names[0], userid), (names[1], "right1"), (names[2], "any")));   // no captcha asked for
            Assert.Contains("用户名或密码错误", b.Post(action, (names[0], userid), (names[1], "wrong"), (names[2], b.Captcha("pic"))));
            string page = b.Post(action, (names[0], userid), (names[1], "right1"), (names[2], b.Captcha("pic")));
            Assert.Contains($">{userid}</span>", page);
            Assert.Equal(userid, b.Identity()[0]);
            // The WebForms hidden fields are posted back, HTML-decoded from their attributes, so
            // the Exit button's postback is taken.
            var state = Regex.Matches(page, "name=\"(__\\w+)\" id=\"__\\w+\" value=\"([^\"]*)\"").Select(m => (m.Groups[1].Value, WebUtility.HtmlDecode(m.Groups[2].Value)));
            string exit = b.Post(action, state.Append(("Exit", "退出")).ToArray());
            Assert.DoesNotContain("alert(", exit);                                   // logging out is no log-in
            Assert.StartsWith("游客", b.Identity()[0]);
        }

        /// <summary>
        /// Lowercase hex MD5 of "userid|idx|videoportal-login-2011". For userid u and idx 5 the
        /// hashed text is "u|5|videoportal-login-2011".
        /// </summary>
        static string Sign(string userid, int idx) =>
            Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes($"{userid}|{idx}|videoportal-login-2011"))).ToLower();

        [Fact]
        public void SignedLoginFromAnotherSite()
        {
            string userid = SiteFixture.NewUserid("lex");
            int idx = site.Browser().NewMember(userid);
            var forged = site.Browser();
            // The sign is made for idx + 1, so it fails to match: the page redirects and the
            // browser stays a guest.
            Assert.Equal(HttpStatusCode.Redirect, forged.GetResponse($"/web_deploy/Ajax/LoginEx.aspx?userid={userid}&useridx={idx}&sign={Sign(userid, idx + 1)}").StatusCode);
            Assert.StartsWith("游客", forged.Identity()[0]);
            var b = site.Browser();
            b.GetResponse($"/web_deploy/Ajax/LoginEx.aspx?userid={userid}&useridx={idx}&sign={Sign(userid, idx)}");
            // Identity gives the userid, the stored password and the idx.
            Assert.Equal(new[] { userid, site.Sql($"SELECT password FROM member WHERE idx={idx}"), idx.ToString() }, b.Identity());
        }

        [Fact]
        public void LoginResultGivesANewGuestEachVisitor()
        {
            string[] a = site.Browser().Identity(), c = site.Browser().Identity();
            Assert.NotEqual(a[2], c[2]);
            // Guest numbers start at 100000000.
            Assert.True(int.Parse(a[2]) >= 100000000);
        }
    }
}
