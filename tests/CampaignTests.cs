using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Site.Tests
{
    /// <summary>
    /// This collection shares the site and database with the other site tests and runs one test at
    /// a time.
    /// </summary>
    [Collection("site")]
    public class CampaignTests
    {
        readonly SiteFixture site;
        public CampaignTests(SiteFixture site) => this.site = site;

        /// <summary>Posts a WebForms page back as its form would: its hidden fields, then the given fields.</summary>
        static string PostBack(Browser b, string url, params (string, string)[] fields)
        {
            // Only hidden inputs written in the order type, name, id, value are matched. Others
            // are not posted back.
            string page = b.Get(url);
            var hidden = Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\"")
                .Select(m => (m.Groups[1].Value, System.Net.WebUtility.HtmlDecode(m.Groups[2].Value)));
            return b.Post(url, hidden.Concat(fields).ToArray());
        }

        /// <summary>Sends gifts from a member in the past: (gift id, num, sendtime).</summary>
        void Sent(int from, int to, params (int gift, int num, string time)[] gifts) =>
            site.Sql("INSERT INTO giftlog (fromidx, toidx, gift_id, num, sendtime) VALUES " +
                string.Join(",", gifts.Select(g => $"({from},{to},{g.gift},{g.num},'{g.time}')")));

        /// <summary>A member made straight in the database (no page makes one without a captcha): gives the idx.</summary>
        int Member(string nick, int regsource = 10) =>
            int.Parse(site.Sql($"INSERT INTO member (userid, password, nickname, regsource) VALUES ('{SiteFixture.NewUserid("m")}', '', '{nick}', {regsource}); SELECT LAST_INSERT_ID();"));

        /// <summary>
        /// Row(1, "板乙", 42, 5) gives "&lt;p&gt;1. 板乙 (42) 5&lt;/p&gt;".
        /// </summary>
        static string Row(int rank, string nick, int idx, int num) => $"<p>{rank}. {nick} ({idx}) {num}</p>";

        const string Egg = "/ObnoTro_31-520-5/zt/NewYear2011/egg_hit.aspx";

        [Fact]
        public void NewYearHammersComeFromGiftsInTheWindowAndAHitTakesOne()
        {
            var b = site.Browser();
            string userid = SiteFixture.NewUserid("ny");
            int idx = b.NewMember(userid);
            Assert.Equal($"{idx}|{userid}|测试昵称|0|0|0", b.Get("/ObnoTro_31-520-5/zt/NewYear2011/userinfo.aspx"));
            // tiers: 1314 and more, 888-1313, 99-887; 98, and sends outside 2011-01-29..2011-02-21, give nothing
            Sent(idx, 1, (17, 1314, "2011-01-29 00:00:00"), (17, 1313, "2011-02-01"), (17, 888, "2011-02-20 23:00:00"), (17, 99, "2011-02-05"),
                (17, 98, "2011-02-05"), (17, 5000, "2011-01-28 23:59:59"), (17, 5000, "2011-02-21 00:00:00"), (1, 5000, "2011-02-05"));
            // 1314 gives one tier-1 hammer, 1313 and 888 give two tier-2, and 99 gives one tier-3.
            // 98, the sends a second before and exactly at the window's ends, and gift 1 give
            // none.
            Assert.Equal($"{idx}|{userid}|测试昵称|1|2|1", b.Get("/ObnoTro_31-520-5/zt/NewYear2011/userinfo.aspx"));
            // 4 is the sum of the hammers: 1 + 2 + 1.
            Assert.Equal("4", b.Get("/web_deploy/GailuHandler.ashx?type=check"));

            var other = site.Browser();
            other.NewMember(SiteFixture.NewUserid("ny"));
            Assert.Equal("0", other.Get($"{Egg}?hammer=1&uidx={idx}&userid={userid}"));   // not with another member's hammers
            string hit = b.Get($"{Egg}?hammer=1&uidx={idx}&userid={userid}");
            // The draw is random, so either tier-1 prize passes. The last three fields are the
            // hammers left per tier.
            Assert.Matches(@"^(10000币|2000币)\|0\|2\|1$", hit);
            string prize = hit.Split('|')[0];
            Assert.Equal("0", b.Get($"{Egg}?hammer=1&uidx={idx}&userid={userid}"));      // no tier-1 hammer left
            Assert.Equal("0", b.Get($"{Egg}?hammer=4&uidx={idx}&userid={userid}"));
            Assert.Equal("0", b.Get($"{Egg}?hammer=1&uidx={idx}"));
            // The row keeps the tier, the prize text and its coins.
            Assert.Equal($"1\t{prize}\t{prize.Replace("币", "")}", site.Sql($"SELECT cuizi, jiangpin, bi FROM ny2011_yizadan WHERE uidx={idx}"));
            Assert.Equal(prize.Replace("币", ""), site.Sql($"SELECT ownbill FROM member WHERE idx={idx}"));
            Assert.Equal($"恭喜‘测试昵称’参与“炮竹除旧岁 得奖百分百”活动获得{prize}！@http://www.liveshow.example/zt/newyear2011",
                b.Get("/web_deploy/Ajax/GetSysMessage.aspx"));
            Assert.Equal("3", b.Get("/web_deploy/GailuHandler.ashx?type=check"));
            Assert.Equal("0", site.Browser().Get("/ObnoTro_31-520-5/zt/NewYear2011/userinfo.aspx"));
        }

        [Fact]
        public void NewYearPageAndScore()
        {
            var b = site.Browser();
            Assert.Contains("登录</a>后参加活动", b.Get("/web_inner/zt/NewYear2011/Default.aspx"));
            int idx = b.NewMember(SiteFixture.NewUserid("nys"));
            string page = b.Get("/web_inner/zt/NewYear2011/Default.aspx");
            Assert.Contains("<span id=\"Label1\">测试昵称</span>", page);
            Assert.DoesNotContain("后参加活动", page);
            Assert.Equal("1", b.Post("/web_deploy/GailuHandler.ashx?type=add", ("score", "75")));
            // A score that is no number is stored as 0 and still answered with 1.
            Assert.Equal("1", b.Post("/web_deploy/GailuHandler.ashx?type=add", ("score", "x")));
            Assert.Equal("75\n0", site.Sql($"SELECT score FROM ny2011_score WHERE uidx={idx} ORDER BY id"));
        }

        [Fact]
        public void AnEditedProbabilityRowChangesTheDraw()
        {
            var admin = site.Browser();
            string list = admin.Get("/admin_web_deploy/new_m/gailulist.aspx");
            // Row 3 starts as tier 2, weight 40, prize 2.
            Assert.Contains("updateGL.aspx?id=3&amp;chui=2&amp;gl=40&amp;jpid=2", list);
            string form = admin.Get("/admin_web_deploy/new_m/updateGL.aspx?id=3&chui=2&gl=40&jpid=2");
            Assert.Contains("<option selected=\"selected\" value=\"2\">二等锤</option>", form);
            Assert.Contains("<option selected=\"selected\" value=\"2\">2000币</option>", form);
            Assert.Contains("更新成功", PostBack(admin, "/admin_web_deploy/new_m/updateGL.aspx?id=3&chui=2&gl=40&jpid=2",
                ("DropDownList_cuizi", "2"), ("TextBox_gailu", "100"), ("DropDownList1", "5"), ("Button1", "保存")));
            Assert.Equal("2\t100\t5", site.Sql("SELECT cuizi, gailu, ZhongjiangDengJi FROM ny2011_gailu WHERE id=3"));
            Assert.Contains("添加成功", PostBack(admin, "/web/___/zt/NewYear2011/m/addGL.aspx",
                ("DropDownList_cuizi", "2"), ("TextBox_gailu", "5"), ("DropDownList1", "1"), ("Button1", "保存")));
            Assert.Contains("<td>2</td><td>5</td><td>10000币</td>", admin.Get("/admin_web_deploy/new_m/gailulist.aspx"));

            var b = site.Browser();
            string userid = SiteFixture.NewUserid("nyg");
            int idx = b.NewMember(userid);
            // 888, 900 and 1000 each give one tier-2 hammer, so three draws are possible and the
            // fourth gives 0.
            Sent(idx, 1, (17, 888, "2011-02-10"), (17, 900, "2011-02-11"), (17, 1000, "2011-02-12"));
            for (int left = 2; left >= 0; left--)
                Assert.Equal($"20币|0|{left}|0", b.Get($"{Egg}?hammer=2&uidx={idx}&userid={userid}"));
            Assert.Equal("0", b.Get($"{Egg}?hammer=2&uidx={idx}&userid={userid}"));
        }

        [Fact]
        public void FestivalBoardsCountTheirGiftsInTheirWindows()
        {
            // regsource sets the platform. 6 keeps 板乙 off the qq board and puts him on the 配配
            // board.
            int a = Member("板甲", 7), c = Member("板乙", 6), d = Member("板丙");
            // The 50 roses a second before 2011-02-10, gift 216 on 02-13, 605 on 06-11 and 5 on
            // 2011-04-01 fall outside their windows.
            Sent(a, c, (214, 5, "2011-02-11"), (214, 50, "2011-02-09 23:59:59"), (102, 3, "2011-02-13"), (216, 1, "2011-02-14 10:00"), (216, 9, "2011-02-13"),
                (308, 2, "2011-03-08 23:00"), (217, 1400, "2011-02-18"), (601, 2, "2011-06-01"), (605, 3, "2011-06-10 12:00"), (605, 30, "2011-06-11"));
            Sent(c, d, (1, 4, "2010-12-24 12:00:00"), (2, 6, "2010-12-30 23:00"), (1, 100, "2010-12-24 11:59:59"), (214, 2, "2011-02-14"));
            // This makes 18 rose receivers: 板乙 with 5, 板丙 with 2, and these 16 with 1 each. The
            // 16-30 column therefore holds rows 16-18. The <b> in the nickname checks that names
            // are HTML-encoded.
            site.Sql($"INSERT INTO member (userid, password, nickname) SELECT CONCAT('{SiteFixture.NewUserid("ro")}_', seq), '', '玫<b>友' FROM seq_1_to_16;" +
                $"INSERT INTO giftlog (fromidx, toidx, gift_id, num, sendtime) SELECT {a}, idx, 214, 1, '2011-02-12' FROM member WHERE nickname = '玫<b>友'");

            string me = site.Browser().Get("/web/___/zt/ValentinesDay2011/me.aspx");
            Assert.Contains($"{c}) 5</p>", me.Substring(0, me.IndexOf("玫瑰榜16-30")));
            Assert.Contains($"{c}) 9</p>", me.Substring(me.IndexOf("三礼榜")));             // 5 roses, 3 chocolates, 1 ring in their windows
            string right = me.Substring(me.IndexOf("玫瑰榜16-30"), me.IndexOf("玫瑰巧克力榜") - me.IndexOf("玫瑰榜16-30"));
            Assert.StartsWith("玫瑰榜16-30</h3><p>16 ", right);
            Assert.Equal(3, Regex.Matches(right, "<p>").Count);                                  // rows 16-18
            Assert.Contains(". 玫&lt;b&gt;友 (", right);
            Assert.Contains(Row(1, "板乙", c, 5), site.Browser().Get("/interactive/zt/writeValentinesDay2011/default.aspx"));
            string women = site.Browser().Get("/interactive/zt/womensday2011/default.aspx");
            Assert.Contains($"板乙 ({c}) 2</p>", women);
            Assert.Contains($"板甲 ({a}) 2</p>", women.Substring(women.IndexOf("送出康乃馨")));
            string xmas = site.Browser().Get("/c_/Christmas2010.aspx");
            // 4 + 6 = 10. The 100 sent a second before noon on 2010-12-24 falls outside the
            // window.
            Assert.Contains($"板丙 ({d}) 10</p>", xmas.Substring(0, xmas.IndexOf("礼物赠送排行（所有平台）")));
            string qqSend = xmas.Substring(xmas.IndexOf("礼物赠送排行（qq平台）"), xmas.IndexOf("礼物赠送排行（配配平台）") - xmas.IndexOf("礼物赠送排行（qq平台）"));
            Assert.DoesNotContain($"({c})", qqSend);                                          // 板乙 came from platform 6
            Assert.Contains($"板乙 ({c}) 10</p>", xmas.Substring(xmas.IndexOf("礼物赠送排行（配配平台）")));
            string yx = site.Browser().Get("/web_20100321/zt/YuanXiao2011/Default.aspx");
            // Gift 217 sent on 2011-02-18 shows only under that day's column.
            Assert.Contains($"板乙 ({c}) 1400</p>", yx.Substring(yx.IndexOf("2月18日"), yx.IndexOf("2月19日") - yx.IndexOf("2月18日")));
            Assert.Contains("已点亮 0 盏灯", yx);                                               // only lit on 2011-02-17..19
            Assert.Contains($"板甲 ({a}) 2</p>", site.Browser().Get("/spa/childer_n0601/index.aspx"));
            string duanwu = site.Browser().Get("/web_deploy/tg/sanbang/duanwu/index.aspx");
            // 3 at noon on 2011-06-10 counts and the 30 on 06-11 does not.
            Assert.Contains($"板甲 ({a}) 3</p>", duanwu);
            Assert.Contains($"板乙 ({c}) 3</p>", duanwu.Substring(duanwu.IndexOf("粽子收礼榜")));
            string red = site.Browser().Get("/web_deploy/zt/RedCarpet6/GetData.aspx?giftid=214&sdate=2011-02-10&edate=2011-03-01&topn=50&tofrom=1");
            Assert.Contains($"<a href='http://www.live.example/go{c}' title='{c}' target='_blank'>板乙</a></td><td>5</td>", red);
            Assert.Contains("target='_blank'>玫&lt;b&gt;友</a>", red);
            // A window with no gifts gives an empty answer, not an empty table.
            Assert.Equal("", site.Browser().Get("/web_deploy/zt/RedCarpet6/GetData.aspx?giftid=214&sdate=2001-02-10&edate=2001-03-01&topn=5&tofrom=1"));
        }

        [Fact]
        public void RedCarpet5Boards()
        {
            int a = Member("红甲"), c = Member("红乙");
            // 2 of gift 4 plus 1 of gift 5 make 3. The 9 on 2011-04-01 fall outside.
            Sent(a, c, (4, 2, "2011-03-25"), (5, 1, "2011-03-31 23:00"), (5, 9, "2011-04-01"));
            string page = site.Browser().Get("/zt/RedCarpet5/default.aspx");
            Assert.Contains($"红乙 ({c}) 3</p>", page);
            Assert.Contains($"红甲 ({a}) 3</p>", page.Substring(page.IndexOf("送礼榜")));
        }

        [Fact]
        public void PayRankingTipsAndTop15()
        {
            int[] m = { Member("付<b>一"), Member("付二"), Member("付三") };
            string[] uid = m.Select(i => site.Sql($"SELECT userid FROM member WHERE idx={i}")).ToArray();
            // Only state-1 orders in June count. That gives 90000 and 80000, and the third member,
            // who paid only in May, has none.
            site.Sql("INSERT INTO payorder (userid, amount, state, createtime) VALUES " +     // the board's June
                $"('{uid[0]}', 90000, 1, '2011-06-01'), ('{uid[1]}', 80000, 1, '2011-06-29 12:00'), ('{uid[1]}', 5000, 1, '2011-07-01 00:00'), ('{uid[1]}', 50000, 0, '2011-06-02'), " +
                $"('{uid[2]}', 70000, 1, '2011-05-15')");
            var b = site.Browser();
            Assert.Equal("您当前排名第一！继续保持哦", b.Get("/ObnoTro_31-520-5/Tg/pay20110524/Default.aspx?idx=" + m[0]));
            // 90000 - 80000 = 10000. The closing ” is part of the page's text.
            Assert.Equal("您距离上一位差10000，您还要继续努力哦。”", b.Get("/ObnoTro_31-520-5/Tg/pay20110524/Default.aspx?idx=" + m[1]));
            Assert.StartsWith("你还没有充值", b.Get("/ObnoTro_31-520-5/Tg/pay20110524/Default.aspx?idx=" + m[2]));
            // Without an idx the page redirects to index.aspx.
            Assert.EndsWith("/pay20110524/index.aspx", b.GetResponse("/ObnoTro_31-520-5/Tg/pay20110524/Default.aspx").Headers.Location.OriginalString);
            Assert.Contains("<li class=\"st\">付&lt;b&gt;一</li><li class=\"st\">付二</li>", b.Get("/ObnoTro_31-520-5/Tg/pay20110524/index.aspx?sourceUrl=/x"));
        }

        const string Sing = "/web_deploy/Ajax/singcompetition/";

        string Apply(Browser b, string idx, string activity = "1") => b.Post(Sing + "addsingapply.aspx", ("idx", idx), ("realname", "张三"), ("phone", "13800000000"),
            ("QQ", "12345"), ("nettype", "电信"), ("Card", "330100"), ("activity_id", activity), ("txt_pic_url", "/p.jpg"));

        [Fact]
        public void SingingContestApplicationIsStoredAndListed()
        {
            var guest = site.Browser();
            Assert.EndsWith("/singcompetition/Login.aspx", guest.GetResponse(Sing + "singapply.aspx").Headers.Location.OriginalString);
            Assert.StartsWith("<script language = 'javascript'>alert('请先登陆！');", guest.Get(Sing + "singApply.2.aspx"));

            var b = site.Browser();
            int idx = b.NewMember(SiteFixture.NewUserid("sing"));
            Assert.Contains($"<input type=\"hidden\" name=\"idx\" value=\"{idx}\" />", b.Get(Sing + "singapply.aspx"));
            Assert.Contains($"<input type=\"hidden\" name=\"idx\" value=\"{idx}\" />", b.Get(Sing + "singApply.2.aspx"));
            Assert.Equal("恭喜您，报名成功！", Apply(b, idx.ToString()));
            Assert.Equal("您已经参加过此活动", Apply(b, idx.ToString()));
            Assert.Equal("活动不存在或者本次活动已经停止报名", Apply(b, idx.ToString(), "999"));
            // A new application is stored with state 2.
            Assert.Equal("张三\t13800000000\t12345\t电信\t330100\t/p.jpg\t2", site.Sql($"SELECT realname, phone, qq, nettype, card, img_url, state FROM sing_apply WHERE idx={idx}"));
            int other = Member("对<b>手");
            Assert.DoesNotContain("成功", Apply(b, other.ToString()));                   // not for another member
            Assert.DoesNotContain("成功", Apply(site.Browser(), other.ToString()));
            site.Sql($"INSERT INTO sing_apply (idx, activity_id) VALUES ({other}, 1)");
            var third = site.Browser();
            int thirdIdx = third.NewMember(SiteFixture.NewUserid("sing"));
            Assert.Equal("恭喜您，报名成功！", Apply(third, thirdIdx.ToString()));      // an odd number of contestants
            string page = site.Browser().Get("/e/DataSources.aspx");
            // Contestants are shown two to a row: idx and other share one row, and thirdIdx sits
            // alone in the next.
            Assert.Contains($"title=\"{idx}\" target=\"_blank\">测试昵称</a></td><td><a href=\"http://ok.jalvabex.com.cn/{other}\"", page);
            Assert.Contains($"title=\"{other}\" target=\"_blank\">对&lt;b&gt;手</a></td></tr>", page);
            Assert.Contains($"title=\"{thirdIdx}\" target=\"_blank\">测试昵称</a>", page);
            Assert.EndsWith("/singcompetition/singapply.aspx", guest.GetResponse(Sing + "addsingapply.aspx").Headers.Location.OriginalString);
        }

        [Fact]
        public void ContestPopularityOfTheSixFinalists()
        {
            int[] six = { 9157896, 9158694, 9159063, 9157933, 9157956, 9159057 };
            site.Sql("INSERT INTO member (idx, userid, password, nickname) VALUES " + string.Join(",", six.Select(i => $"({i}, 'fin{i}', '', '歌手{i}')")) + ";" +
                "INSERT INTO sing_apply (idx, activity_id, state) VALUES " + string.Join(",", six.Select(i => $"({i}, 1, 4)")));
            int fan = Member("歌迷");
            Sent(fan, six[0], (106, 10, "2011-04-05"), (106, 100, "2011-06-06"), (1, 50, "2011-05-01"));
            Sent(fan, six[1], (106, 7, "2011-06-05 23:00"));
            Sent(fan, six[5], (106, 3, "2011-05-01"));
            // The counts follow the array's order, zeros included. 10 of gift 106 on 04-05 count,
            // while the 100 on 06-06 and gift 1 do not. 7 at 23:00 on 06-05 still count.
            Assert.Equal("10,7,0,0,0,3", site.Browser().Get(Sing + "Ajax_Popularity.aspx"));
            // The ranking leaves out finalists with none.
            Assert.Contains("<p>1. 歌手9157896 10</p><p>2. 歌手9158694 7</p><p>3. 歌手9159057 3</p>", site.Browser().Get("/e/DataSources.aspx"));
        }

        [Fact]
        public void LandingPagesShowThePickedRoomsToppedUpWithLiveOnes()
        {
            int[] host = Enumerable.Range(1, 8).Select(i => Member("主播" + i + "号长名字")).ToArray();
            // Room 9150001 is live and picked with -2. host[1]'s room, state 0, is picked with -1,
            // and the rest have state 1.
            site.Sql($"INSERT INTO room (idx, memberidx, is_state, popularity, onlinenum) VALUES (9150001, {host[0]}, 1, 900000, 5);" +
                $"INSERT INTO live (roomidx, memberidx, liveTitle, livePicurl, starttime) VALUES (9150001, {host[0]}, '唱歌', '/pic/1.jpg', NOW() - INTERVAL 90 MINUTE);" +
                "INSERT INTO room (memberidx, is_state) VALUES " + string.Join(",", host.Skip(1).Select((h, i) => $"({h}, {(i == 0 ? 0 : 1)})")) + ";" +
                $"INSERT INTO zt_selected SELECT idx, -2 FROM room WHERE idx = 9150001 UNION SELECT idx, -1 FROM room WHERE memberidx = {host[1]}");
            string picked = site.Sql($"SELECT idx FROM room WHERE memberidx = {host[1]}");

            string jal = site.Browser().Get("/web_deploy/zt/JalvabexTG/Default.aspx?from=qq");
            // Names are cut to six characters plus "...": 主播1号长名字 becomes 主播1号长名....
            Assert.Contains("<p><a href=\"/9150001?from=qq\"><img src=\"/pic/1.jpg\" alt=\"\" />主播1号长名...</a> 5 开播时间：", jal);
            Assert.Contains("<p><a href=\"/9150001?from=qq\"><img src=\"\" alt=\"\" />主播2号长名...</a> 0 ", jal);   // not live: the first room's link
            Assert.Equal(8, Regex.Matches(jal, "<p>").Count);
            Assert.Matches("id=\"hidOther\" type=\"hidden\" value=\"\\d+\"", jal);
            Assert.Contains("<p><a href=\"/9150001?\"><img src=\"/pic/1.jpg\" alt=\"\" />主播1号长名</a>", site.Browser().Get("/web_deploy/zt/adtg/jalvabex9158/Default.aspx"));
            string d2 = site.Browser().Get("/web_deploy/zt/adtg/jalvabex9158/Default2.aspx");
            Assert.Contains("<img src=\"images/1.jpg\" alt=\"\" />主播1号长名</a>", d2);
            Assert.Contains("<img src=\"images/8.jpg\"", d2);
            Assert.Equal(8, Regex.Matches(site.Browser().Get("/c_/adtg/9yin2/9yin.aspx"), "人</p>").Count);
            string nine = site.Browser().Get("/web/___/zt/9yin/Default.aspx");               // the rooms named by adtg/imgofno9's pictures
            Assert.Contains("<p><a href=\"/9150001\"><img src=\"/pic/1.jpg\" alt=\"\" />主播1号长名</a> 5 开播时间：", nine);
            Assert.Single(Regex.Matches(nine, "<p>"));
            Assert.Matches("id=\"hidOther\" type=\"hidden\" value=\"\\d+\"", nine);        // one of the 5 most popular live rooms
            string fun = site.Browser().Get("/web_deploy/zt/adtg/huanleba/Default.aspx");
            Assert.StartsWith("<p><a href=\"/9150001\"><img src=\"/pic/1.jpg\" alt=\"\" />主播1号长名字</a> 唱歌 已播1小时 人气900000</p>", fun.Substring(fun.IndexOf("<p>")));
            // The room picked with -1, which is not live, is left off this page.
            Assert.DoesNotContain($"/{picked}\"", fun);
            foreach (string t in new[] { "/web_deploy/zt/huanleba_t.aspx", "/web/___/zt/9yin/t.aspx", "/c_/adtg/9yin2/t.aspx" })
                Assert.Contains("<iframe src=\"/go?a=1&amp;b=&quot;\"", site.Browser().Get(t + "?url=%2Fgo%3Fa%3D1%26b%3D%22"));
        }

        [Fact]
        public void FeedbackChecksLengthAndCaptchaThenIsStored()
        {
            const string Page = "/web/___/zt/advise/Default.aspx";
            var guest = site.Browser();
            Assert.Contains("value=\"游客\" readonly=\"ReadOnly\" name=\"TextBox_nickName\"", guest.Get(Page));
            // 太短 has 2 characters and fails. 五个字整好 has exactly 5, passes the length check and
            // fails only on the captcha.
            Assert.Contains("内容要大于5个字哦", PostBack(guest, Page, ("DropDownList1", "1"), ("TextBox_Content", "太短"), ("Button1", "提交")));
            Assert.Contains("您的验证码好像写错了哦", PostBack(guest, Page, ("DropDownList1", "1"), ("TextBox_Content", "五个字整好"), ("TextBox_validateNum", "zzzz"), ("Button1", "提交")));

            var b = site.Browser();
            int idx = b.NewMember(SiteFixture.NewUserid("adv"));
            Assert.Contains($"value=\"{idx}\" readonly=\"ReadOnly\" name=\"TextBox_Idx\"", b.Get(Page));
            string answer = "";
            // Each try posts a new code, up to six, until 提交成功.
            for (int i = 0; i < 6 && !answer.Contains("提交成功"); i++)
                answer = PostBack(b, Page, ("DropDownList1", "2"), ("TextBox_Content", "房间视频卡顿了"), ("TextBox_QQ", "10001"), ("TextBox_Email", "a@b.c"),
                    ("TextBox_Tel", "138"), ("txt_pic_url", "/up/1.jpg"), ("TextBox_validateNum", b.Captcha("pic")), ("Button1", "提交"));
            Assert.Contains("提交成功! 非常感谢您!.", answer);
            Assert.Equal("2\t测试昵称\t房间视频卡顿了\t10001\t138\ta@b.c\t/up/1.jpg", site.Sql($"SELECT type, nickname, content, qq, tel, email, picurl FROM advise WHERE memberidx={idx}"));
        }

        [Fact]
        public void ActivityCentreListsEndedAndOngoingActivitiesAPageAtATime()
        {
            site.Sql("INSERT INTO actioncenter (title, starttime, endtime) SELECT CONCAT('旧活动', seq), '2010-01-01', '2010-01-02' FROM seq_1_to_10;" +
                "INSERT INTO actioncenter (title, starttime, endtime) VALUES ('进行中', NOW() - INTERVAL 1 DAY, NOW() + INTERVAL 1 DAY)");
            var b = site.Browser();
            string first = b.Get("/web/___/ActionCenter/ActionCenterList.aspx");
            Assert.Equal(10, Regex.Matches(first, "<p>").Count);
            Assert.Contains("<a href=\"ActionCenterList.aspx?pageindex=2\" title=\"转至第2页\" class=\"a1\">下一页</a>", first);
            Assert.DoesNotContain(">进行中</a>", first);
            string second = b.Get("/web/___/ActionCenter/ActionCenterList.aspx?pageindex=2");
            Assert.Contains(">旧活动1</a>", second);
            Assert.Contains("<a href=\"ActionCenterList.aspx?pageindex=1\" title=\"转至第1页\" class=\"a1\">上一页</a>", second);
            Assert.Contains("<span class=\"noPage\">下一页</span>", second);
            string ongoing = b.Get("/web/___/ActionCenter/ActionCenterList.aspx?type=start");
            Assert.Single(Regex.Matches(ongoing, "<p>"));
            Assert.Contains(">进行中</a>", ongoing);
            Assert.Contains(">进行中</a>", b.Get("/web/___/ActionCenter/ActionCenterList.aspx"));   // the kind chosen stays
        }

        [Fact]
        public void ClicksAreCounted()
        {
            var b = site.Browser();
            b.Get("/web/___/zt/Ajax/ClickStat.aspx?ty=3&so=77&po=5");
            b.Get("/web/___/zt/Ajax/ClickStat.aspx?ty=3&so=77&po=5");
            b.Get("/web/___/zt/Ajax/ClickStat.aspx?ty=3&so=x&po=5");
            // Two like clicks make one row with clicks 2. The one with so=x adds no type-3 row.
            Assert.Equal("3\t77\t5\t2", site.Sql("SELECT type, proid, otherid, clicks FROM clickstat WHERE type=3"));
        }
    }
}
