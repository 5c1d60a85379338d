using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Site.Tests
{
    [Collection("site")]
    public class CampaignTests
    {
        readonly SiteFixture site;
        public CampaignTests(SiteFixture site) => this.site = site;

        /// <summary>Posts a WebForms page back as its form would: its hidden fields, then the given fields.</summary>
        static string PostBack(Browser b, string url, params (string, string)[] fields)
        {
            string page = b.Get(url);
            var hidden = Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\"")
                .Select(m => (m.Groups[1].Value, System.Net.WebUtility.HtmlDecode(m.Groups[2].Value)));
            return b.Post(url, hidden.Concat(fields).ToArray());
        }

        /// <summary>Sends gifts from a member in the past: (gift id, num, sendtime).</summary>
        void Sent(int from, int to, params (int gift, int num, string time)[] gifts) =>
            site.Sql("INSERT INTO giftlog (fromidx, toidx, gift_id, num, sendtime) VALUES " +
                string.Join(",", gifts.Select(g => $"({from},{to},{g.gift},{g.num},'{g.time}')")));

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
            Assert.Equal($"{idx}|{userid}|测试昵称|1|2|1", b.Get("/ObnoTro_31-520-5/zt/NewYear2011/userinfo.aspx"));
            Assert.Equal("4", b.Get("/web_deploy/GailuHandler.ashx?type=check"));

            string hit = b.Get($"{Egg}?hammer=1&uidx={idx}&userid={userid}");
            Assert.Matches(@"^(10000币|2000币)\|0\|2\|1$", hit);
            string prize = hit.Split('|')[0];
            Assert.Equal("0", b.Get($"{Egg}?hammer=1&uidx={idx}&userid={userid}"));      // no tier-1 hammer left
            Assert.Equal("0", b.Get($"{Egg}?hammer=4&uidx={idx}&userid={userid}"));
            Assert.Equal("0", b.Get($"{Egg}?hammer=1&uidx={idx}"));
            Assert.Equal($"1\t{prize}\t{prize.Replace("币", "")}", site.Sql($"SELECT cuizi, jiangpin, bi FROM ny2011_yizadan WHERE uidx={idx}"));
            Assert.Equal(prize.Replace("币", ""), site.Sql($"SELECT ownbill FROM member WHERE idx={idx}"));
            Assert.Equal($"恭喜‘测试昵称’参与“炮竹除旧岁 得奖百分百”活动获得{prize}！@http://www.liveshow.example/zt/newyear2011",
                site.Sql("SELECT content FROM broadcast ORDER BY id DESC LIMIT 1"));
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
            Assert.Equal("1", b.Post("/web_deploy/GailuHandler.ashx?type=add", ("score", "x")));
            Assert.Equal("75\n0", site.Sql($"SELECT score FROM ny2011_score WHERE uidx={idx} ORDER BY id"));
        }

        [Fact]
        public void AnEditedProbabilityRowChangesTheDraw()
        {
            var admin = site.Browser();
            string list = admin.Get("/admin_web_deploy/new_m/gailulist.aspx");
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
            Sent(idx, 1, (17, 888, "2011-02-10"), (17, 900, "2011-02-11"), (17, 1000, "2011-02-12"));
            for (int left = 2; left >= 0; left--)
                Assert.Equal($"20币|0|{left}|0", b.Get($"{Egg}?hammer=2&uidx={idx}&userid={userid}"));
            Assert.Equal("0", b.Get($"{Egg}?hammer=2&uidx={idx}&userid={userid}"));
        }
    }
}
