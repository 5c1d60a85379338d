using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using Xunit;

namespace Site.Tests
{
    /// <summary>
    /// Tests in the "site" collection never run in parallel with each other, so they can share one
    /// site and database.
    /// </summary>
    [Collection("site")]
    public class MemberTests
    {
        readonly SiteFixture site;
        public MemberTests(SiteFixture site) => this.site = site;

        const string Info = "/web_deploy/Ajax/Ajax_MemberInfo.aspx";

        /// <summary>
        /// Percent-encodes a query value so that UTF-8 text and characters such as the apostrophe
        /// arrive as %XX sequences.
        /// </summary>
        static string Q(string s) => Uri.EscapeDataString(s);

        [Fact]
        public void MyProfileAsData()
        {
            string introducer = SiteFixture.NewUserid("int");
            // The introducer is created first so that its idx can be expected in the commendidx
            // field.
            int introIdx = site.Browser().NewMember(introducer);
            string userid = SiteFixture.NewUserid("pro");
            var b = site.Browser();
            int idx = b.NewMember(userid);
            // ownbill is set directly so that the answer has a known ownerbill of 75.
            site.Sql($"UPDATE member SET introducer='{introducer}', ownbill=75 WHERE idx={idx}");
            Assert.Equal($"{{'idx':'{idx}','nickname':'测试昵称','picurl':'','isvip':'0','level':'0','sex':'1','introduce':'','cityname':'杭州','provincename':'浙江','ownerbill':'75','commendidx':'{introIdx}','birthday':'','score':'0'}}", b.Get(Info));
            // The answer must still show 75 after this change to 80.
            site.Sql($"UPDATE member SET ownbill=80 WHERE idx={idx}");
            Assert.Contains("'ownerbill':'75'", b.Get(Info));                 // kept for a minute
            // A browser that is not logged in still gets the same shape of answer, with idx 0 and
            // an empty nickname.
            Assert.StartsWith("{'idx':'0','nickname':''", site.Browser().Get(Info));
            var quoted = site.Browser();
            quoted.Register(SiteFixture.NewUserid("quo"), "secret1", "Bo's");
            Assert.Contains("'nickname':'Bo\\u0027s'", quoted.Get(Info));

            // Both rows go in with one statement. Only the one inserted last is expected on the
            // page.
            site.Sql("INSERT INTO sysmessage (Content) VALUES ('较早的消息'), ('今晚维护')");
            Assert.Equal("今晚维护", b.Get("/web_deploy/Ajax/GetSysMessage.aspx"));

            // A member's blog answers with a redirect to a subdomain built from the userid.
            Assert.Equal($"http://{userid}.blogsite.example/", b.GetResponse($"/web_deploy/Ajax/Ajax_UserBlog.aspx?useridx={idx}").Headers.Location.ToString());
            Assert.Equal("", b.Get("/web_deploy/Ajax/Ajax_UserBlog.aspx?useridx=1"));
        }

        [Fact]
        public void EditMyProfile()
        {
            var b = site.Browser();
            int idx = b.NewMember(SiteFixture.NewUserid("edi"));
            b.Get(Info);
            string shell = b.Get("/_________/Web/MyManage/modifyinfo.aspx");
            Assert.Contains($"<span class=\"nickname\">测试昵称</span><span class=\"useridx\">({idx})</span>", shell);
            Assert.Contains("action=\"/web_deploy/Ajax/myModify/Info.aspx\"", shell);
            Assert.StartsWith("['北京','天津',", b.Get("/web_deploy/Ajax/myModify/Citys.aspx"));
            Assert.Equal("['杭州','宁波','温州']", b.Get("/web_deploy/Ajax/myModify/Citys.aspx?pro=" + Q("浙江")));

            // The intro holds an apostrophe. The profile read afterwards shows it stored without
            // the quote.
            Assert.Equal("成功修改", b.Get($"/web_deploy/Ajax/myModify/Info.aspx?nickname={Q("新的昵称")}&sex=0&birthday=1991-03-04&pro={Q("广东")}&city={Q("深圳")}&intro={Q("我'很好")}"));
            Assert.Contains("'nickname':'新的昵称','picurl':'','isvip':'0','level':'0','sex':'0','introduce':'我很好','cityname':'深圳','provincename':'广东'", b.Get(Info));
            // Province and city are stored as numbers rather than names. 19 and 101 are what 广东
            // and 深圳 are saved as.
            Assert.Equal("1991-03-04\t19\t101", site.Sql($"SELECT birthday, province, city FROM member WHERE idx={idx}"));

            // A two-character nickname gets the length message, so the check refuses more than
            // empty or over-12 names.
            Assert.Equal("昵称不能为空，不能超过12个字符，请修改", b.Get($"/web_deploy/Ajax/myModify/Info.aspx?nickname=ab&sex=1&intro="));
            var guest = site.Browser();
            // Without a login, both the save and the page redirect to the site root.
            Assert.Equal("/", guest.GetResponse("/web_deploy/Ajax/myModify/Info.aspx?nickname=abc").Headers.Location.ToString());
            Assert.Equal("/", guest.GetResponse("/_________/Web/MyManage/modifyinfo.aspx").Headers.Location.ToString());
        }

        /// <summary>
        /// Sends raw text-protocol commands to the cache at Port + 2. The appended quit makes the
        /// server close the connection, and ReadToEnd waits for that close.
        /// </summary>
        static string Memcached(string command)
        {
            using var c = new TcpClient("127.0.0.1", SiteFixture.Port + 2);
            var s = c.GetStream();
            s.Write(Encoding.ASCII.GetBytes(command + "quit\r\n"));
            return new StreamReader(s).ReadToEnd();
        }

        [Fact]
        public void ChangeMyPassword()
        {
            string userid = SiteFixture.NewUserid("pwd");
            var b = site.Browser();
            b.NewMember(userid, "old111");
            Assert.Contains("name=\"oldPWD\"", b.Get("/_________/Web/MyManage/modifypwd.aspx"));
            Assert.Equal("旧密码错误", b.Get("/web_deploy/Ajax/myModify/PWD.aspx?oldPWD=wrong&newPWD=new222"));
            // The fields are flags 0, no expiry and one byte of data. The test plants this entry
            // so it can show the password change removes it.
            Memcached($"set dtLoginInfo_{userid} 0 0 1\r\nx\r\n");
            Assert.Equal("成功修改", b.Get("/web_deploy/Ajax/myModify/PWD.aspx?oldPWD=old111&newPWD=new222"));
            // END with no VALUE line means the key is gone.
            Assert.Equal("END\r\n", Memcached($"get dtLoginInfo_{userid}\r\n"));
            Assert.Contains("用户名或密码错误", site.Browser().Login(userid, "old111"));
            Assert.Contains("登录成功", site.Browser().Login(userid, "new222"));

            site.Sql($"DELETE FROM member WHERE userid='{userid}'");
            // The browser still holds its login after the row is deleted, and gets 用户不存在 instead
            // of a password check.
            Assert.Equal("用户不存在", b.Get("/web_deploy/Ajax/myModify/PWD.aspx?oldPWD=new222&newPWD=x"));
            Assert.Equal("/", site.Browser().GetResponse("/_________/Web/MyManage/modifypwd.aspx").Headers.Location.ToString());
        }

        /// <summary>
        /// The body is only the six bytes "GIF89a", posted in the Filedata field under the given
        /// file name. The call blocks on .Result.
        /// </summary>
        string Upload(Browser b, string url, string name)
        {
            var form = new MultipartFormDataContent { { new ByteArrayContent(Encoding.ASCII.GetBytes("GIF89a")), "Filedata", name } };
            return b.Http.PostAsync(url, form).Result.Content.ReadAsStringAsync().Result;
        }

        [Fact]
        public void MyHeadPicture()
        {
            string userid = SiteFixture.NewUserid("pic");
            var b = site.Browser();
            b.NewMember(userid);
            Assert.Contains("/Ajax/txt.aspx?configName=headpic", b.Get("/web_deploy/Zone/myModifyPic.aspx"));
            string path = Upload(b, "/Ajax/txt.aspx?configName=headpic", "me.gif");
            // The saved path is six digits, then two digits, then a ten-digit name, and keeps the
            // .gif extension.
            Assert.Matches(@"^\d{6}/\d\d/\d{10}\.gif$", path);
            string file = Path.Combine(SiteFixture.Root, "src", "headpic", path);
            // The finally block deletes the upload even when an assertion fails.
            try
            {
                Assert.Equal("GIF89a", File.ReadAllText(file));
                Assert.Contains("alert('修改成功！')", b.Get("/web_deploy/Zone/myModifyPic.aspx?fileurl=" + Q("headpic/" + path)));
                Assert.Contains($"'picurl':'headpic/{path}'", b.Get(Info));
                Assert.Equal("GIF89a", b.Get("/headpic/" + path));
            }
            finally { File.Delete(file); }
            Assert.Contains("alert('修改未成功，请稍后再试！')", b.Get("/web_deploy/Zone/myModifyPic.aspx?fileurl=-1"));
            // A post with no file answers "0".
            Assert.Equal("0", b.Post("/Ajax/txt.aspx?configName=headpic"));
            Assert.StartsWith("-1@", Upload(b, "/Ajax/txt.aspx?configName=headpic", "me.aspx"));   // pictures only

            string name = userid + ".gif";
            Upload(b, "/web_deploy/Ajax/myModify/PIC.aspx", name);
            // PIC.aspx saves into a headpic folder under its own directory, using the uploaded
            // name.
            file = Path.Combine(SiteFixture.Root, "src", "web_deploy", "Ajax", "myModify", "headpic", name);
            Assert.True(File.Exists(file));
            File.Delete(file);
            Upload(b, "/web_deploy/Ajax/myModify/PIC.aspx", userid + ".aspx");
            // An .aspx name sent through PIC.aspx leaves no file behind.
            Assert.False(File.Exists(Path.ChangeExtension(file, ".aspx")));
            Assert.Equal("/", site.Browser().GetResponse("/web_deploy/Zone/myModifyPic.aspx").Headers.Location.ToString());
        }

        [Fact]
        public void MyLevelComesFromMySpending()
        {
            var b = site.Browser();
            int idx = b.NewMember(SiteFixture.NewUserid("lvl"));
            Assert.Contains("value=\"升级\"", b.Get("/h5/pay/0req/myLevel.aspx"));
            // The member sent two rows, 1000 + 900 = 1900 coins. The 5000 the member received does
            // not count.
            site.Sql($"INSERT INTO giftlog (fromidx, toidx, gift_id, num, coins) VALUES ({idx}, 1, 6, 1, 1000), ({idx}, 1, 4, 9, 900), (1, {idx}, 6, 5, 5000)");
            Assert.Equal("1900", b.Get("/web_deploy/Ajax/Ajax_GetConsumer.aspx"));   // what the member sent, not what was received
            // The first call raises the member to level 1 and answers "1". Repeating it changes
            // nothing.
            Assert.Equal("1", b.Get("/web_deploy/Ajax/Ajax_DoLevelUp.aspx"));
            Assert.Equal("0", b.Get("/web_deploy/Ajax/Ajax_DoLevelUp.aspx"));          // 1900 coins earn level 1 only
            // This raises the total sent to 1900 + 30000 = 31900.
            site.Sql($"INSERT INTO giftlog (fromidx, toidx, gift_id, num, coins) VALUES ({idx}, 1, 6, 30, 30000)");
            Assert.Equal("8", b.Get("/web_deploy/Ajax/Ajax_DoLevelUp.aspx"));          // the highest level
            Assert.Contains("'level':'8'", b.Get(Info));

            // A level set directly is not lowered by DoLevelUp.
            site.Sql($"UPDATE member SET level=90 WHERE idx={idx}");
            Assert.Equal("0", b.Get("/web_deploy/Ajax/Ajax_DoLevelUp.aspx"));          // a given level stays
            Assert.Contains("icon_vip.gif", b.Get("/h5/pay/0req/myLevel.aspx"));

            var guest = site.Browser();
            // Each page has its own code for a guest: -3 here, -1 for GetConsumer.
            Assert.Equal("-3", guest.Get("/web_deploy/Ajax/Ajax_DoLevelUp.aspx"));
            Assert.Equal("-1", guest.Get("/web_deploy/Ajax/Ajax_GetConsumer.aspx"));
            Assert.Equal("/LoginPage.aspx?sourceUrl=myLevel.aspx", guest.GetResponse("/h5/pay/0req/myLevel.aspx").Headers.Location.ToString());
        }

        [Fact]
        public void TheBarsShowLivePopularityAndTheMember()
        {
            // The type-5 room with is_state 0 and popularity 1000 must not be counted.
            site.Sql("INSERT INTO room (memberidx, roomtype, is_state, popularity) VALUES (1, 3, 1, 120), (2, 3, 1, 30), (3, 5, 1, 7), (4, 5, 0, 1000)");
            // Expected totals come from the same SUM for each type from 0 to 6. IFNULL makes a
            // type with no live rooms show 0.
            var shown = Enumerable.Range(0, 7).Select(type =>
                $"<span class=\"pop{type}\">{site.Sql($"SELECT IFNULL(SUM(popularity), 0) FROM room WHERE is_state > 0 AND roomtype = {type}")}</span>").ToList();
            string page = site.Browser().Get("/House/Games/BasketBall.aspx");
            // 13 tries, 5 seconds apart, wait about 65 seconds, just over the cache's minute.
            for (int i = 0; i < 13 && !shown.All(page.Contains); i++)              // the header's statistics are cached for a minute
            {
                System.Threading.Thread.Sleep(5000);
                page = site.Browser().Get("/House/Games/BasketBall.aspx");
            }
            Assert.Contains("<div class=\"header\" data-tab=\"3\">", page);
            Assert.All(shown, s => Assert.Contains(s, page));

            page = site.Browser().Get("/web_deploy/PayAgent.aspx");
            // A guest's bar has empty nickname and idx spans and a login link.
            Assert.Contains("<span class=\"nickname\"></span><span class=\"useridx\"></span>", page);
            Assert.Contains("/h5/pay/0req/LoginPage.aspx\">登录</a>", page);

            var b = site.Browser();
            int idx = b.NewMember(SiteFixture.NewUserid("bar"));
            // level 100 shows icon_xunguan.gif, and ownbill 321 shows in the bill span.
            site.Sql($"UPDATE member SET ownbill=321, level=100 WHERE idx={idx}");
            page = b.Get("/web_deploy/PayAgent.aspx");
            Assert.Contains($"<img src=\"/images/icon_xunguan.gif\" alt=\"\" /> <span class=\"nickname\">测试昵称</span><span class=\"useridx\">({idx})</span>", page);
            Assert.Contains("<span class=\"bill\">321</span>", page);
            Assert.Contains("/web_deploy/Ajax/Logout.aspx\">退出</a>", page);
        }
    }
}
