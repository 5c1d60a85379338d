using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Site.Tests
{
    /// <summary>The rank pages, on gift records made once before any page is asked (the pages keep their boards for minutes).
    /// A period is days 1-10, 11-20 or 21 to the month's end; "up" is the one before the current ("now").</summary>
    [Collection("site")]
    public class RankTests
    {
        readonly SiteFixture site;
        // receivers A, B and C (a nickname with markup), senders S1 and S2, rooms R1 and R2
        static int A, B, C, S1, S2, R1, R2;
        static string S1Userid;
        static readonly object seedLock = new object();

        public RankTests(SiteFixture site)
        {
            this.site = site;
            lock (seedLock)
            {
                // A stays 0 until the seed runs. The lock and this check make the records go in
                // once, before any page has cached a board.
                if (A != 0) return;
                int Member(string prefix, out string userid) => site.Browser().NewMember(userid = SiteFixture.NewUserid(prefix));
                A = Member("rka", out _); B = Member("rkb", out _); S1 = Member("rks", out S1Userid); S2 = Member("rkt", out _);
                R1 = int.Parse(site.Sql($"INSERT INTO room (memberidx, roomname) VALUES ({A}, 'RoomOne'); SELECT LAST_INSERT_ID();"));
                R2 = int.Parse(site.Sql($"INSERT INTO room (memberidx, roomname) VALUES ({B}, 'RoomTwo'); SELECT LAST_INSERT_ID();"));
                // C is inserted directly so that its nickname keeps the markup the pages must
                // encode.
                C = int.Parse(site.Sql($"INSERT INTO member (userid, password, nickname) VALUES ('{SiteFixture.NewUserid("rkc")}', '', '丙<b>'); SELECT LAST_INSERT_ID();"));
                // @up and @up2 are the starts of the last two periods, found by stepping one day
                // back from each start. Rows at +1 or +2 hours fall inside those periods.
                site.Sql("SET @now = rank_period_start(NOW()); SET @up = rank_period_start(@now - INTERVAL 1 DAY); SET @up2 = rank_period_start(@up - INTERVAL 1 DAY);" +
                    "INSERT INTO giftlog (fromidx, toidx, roomidx, gift_id, num, coins, sendtime) VALUES " +
                    $"({S1},{A},{R1},35,650,195000,@up2 + INTERVAL 1 HOUR)," +   // A: the star of gift 35 two periods ago
                    $"({S1},{A},{R1},35,700,210000,@up + INTERVAL 1 HOUR)," +    // and in the last one: 2 trophies
                    $"({S1},{A},{R1},19,40000,0,@up2 + INTERVAL 1 HOUR),({S1},{A},{R1},19,40000,0,@up + INTERVAL 1 HOUR)," +   // and of gift 19
                    $"({S2},{B},{R2},37,3,600,@up + INTERVAL 2 HOUR)," +         // B: the star of gift 37 in the last one, below the trophy base
                    $"({S2},{B},{R2},35,900,270000,NOW()),({S2},{B},{R2},37,4,800,NOW()),({S2},{B},{R2},42,1000,10000,NOW())," +
                    $"({S1},{A},{R1},1,50,50,NOW()),({S1},{C},{R1},46,5,0,NOW())");
            }
        }

        // the text between the heading and the next one
        static string Part(string page, string title)
        {
            // Substring throws when the heading is missing. Searching from 4 skips the heading's
            // own "<h3>".
            string s = page.Substring(page.IndexOf("<h3>" + title));
            int end = s.IndexOf("<h3>", 4);
            return end < 0 ? s : s.Substring(0, end);
        }

        static void InOrder(string text, params int[] idx)
        {
            // An id must sit between "(" or "/" and ")" or '"', so 1 cannot match inside 12.
            var at = idx.Select(i => Regex.Match(text, $"[(/]{i}[)\"]")).ToArray();
            Assert.All(at, m => Assert.True(m.Success));
            // The ids are in order only when their match positions are already sorted.
            Assert.Equal(at.Select(m => m.Index).OrderBy(x => x), at.Select(m => m.Index));
        }

        [Fact]
        public void RankBackShowsStarsKingsAndBoards()
        {
            string page = site.Browser().Get("/web_deploy/Rank_back.aspx");
            // The week star shows 700 from the last period, not 650 from the one before.
            Assert.Contains($"汽车 <img src=\"http://static.example/images/male.png\" />测试昵称 ({A}) 数量：700", Part(page, "周星榜"));
            Assert.Contains($"({B}) 数量：3", Part(page, "周星榜"));
            Assert.Contains($"({B}) 数量：900", Part(page, "礼物之王"));
            Assert.Contains($"氢气球 <img src=\"http://static.example/images/male.png\" />测试昵称 ({B}) 数量：1000", Part(page, "礼物之王"));
            InOrder(Part(page, "房间榜"), R2, R1);
            InOrder(Part(page, "富豪榜"), S2, S1);
            InOrder(Part(page, "魅力榜"), B, A);
        }

        [Fact]
        public void May2011PagesSplitLastPeriodFromThisOne()
        {
            foreach (string url in new[] { "/branora/web_deploy/Rank.aspx", "/web_deploy/tg/Raking/rankpage.aspx" })
            {
                string page = site.Browser().Get(url);
                InOrder(Part(page, "上期魅力榜"), A, B);
                InOrder(Part(page, "上期推广榜"), R1, R2);
                InOrder(Part(page, "上期富豪榜"), S1, S2);
                InOrder(Part(page, "本期魅力榜"), B, A);
                InOrder(Part(page, "本期推广榜"), R2, R1);
                InOrder(Part(page, "本期富豪榜"), S2, S1);
                // Without Singleline, "." stops at a line break. The match ends at the first
                // </div>.
                string car = Regex.Match(page, "giftcar\">(.*?)</div>").Value, doll = Regex.Match(page, "giftwawa\">(.*?)</div>").Value;
                Assert.Contains($"/{A}\"", car);
                // A was the star of gift 35 in both earlier periods, which gives two trophies.
                Assert.Equal(2, Regex.Matches(car, "jiangbei.gif' alt=\"2连冠\"").Count);
                Assert.Contains($"/{B}\"", doll);
                Assert.DoesNotContain("jiangbei", doll);
                Assert.Equal(2, Regex.Matches(Regex.Match(page, "giftcake\">(.*?)</div>").Value, "jiangbei").Count);
                if (url.Contains("branora")) Assert.Contains("数量：700辆", car);
            }
        }

        [Fact]
        public void NewRankShowsEachGiftsLeaderWithTrophies()
        {
            string page = site.Browser().Get("/SHOW_CS/web_deploy/NewRank.aspx");
            Assert.Contains($"<strong>氢气球</strong></div><div class='sanguanwang1'><a href='live.aspx?roomid={B}'", page);
            Assert.Contains("数量：1000</div>", Part(page, "三冠王"));
            Assert.Contains($"title='{C}' target='_blank' >丙&lt;b&gt;</a>", Part(page, "三冠王"));
            var cells = Regex.Matches(Part(page, "礼物明星"), @"数量：(\d+)次 <br />ID：<a\s+href='live.aspx\?roomid=(\d+)'[^>]*>[^<]*</a> </div><div class='jiangbei'>(.*?)</div>")
                .Select(m => m.Groups[1].Value + " " + m.Groups[2].Value + " " + Regex.Matches(m.Groups[3].Value, "<img").Count).ToList();
            Assert.Contains($"900 {B} 0", cells);   // A, not B, was the last period's star of gift 35
            Assert.Contains($"4 {B} 1", cells);     // B keeps gift 37
            Assert.Contains($"50 {A} 0", cells);
            InOrder(Part(page, "房间人气榜"), R2, R1);
            InOrder(Part(page, "消费榜"), S2, S1);
            InOrder(Part(page, "礼物榜"), B, A);
        }

        [Fact]
        public void PeriodsStartOnDays1_11_21AndStreaksMustBeUnbroken()
        {
            // 10 May 23:59:59 starts on day 1, 11 May on day 11, and both 21 May and 31 May on day
            // 21.
            Assert.Equal("2026-05-01 00:00:00\t2026-05-11 00:00:00\t2026-05-21 00:00:00\t2026-05-21 00:00:00",
                site.Sql("SELECT rank_period_start('2026-05-10 23:59:59'), rank_period_start('2026-05-11'), rank_period_start('2026-05-21'), rank_period_start('2026-05-31 23:00')"));
            // gift 102: A's just before this period began, B's as it began; A was also the star three periods ago, not two
            site.Sql("SET @now = rank_period_start(NOW()); SET @up3 = rank_period_start(rank_period_start(rank_period_start(@now - INTERVAL 1 DAY) - INTERVAL 1 DAY) - INTERVAL 1 DAY);" +
                $"INSERT INTO giftlog (fromidx, toidx, gift_id, num, coins, sendtime) VALUES ({S1},{A},102,2,10,@now - INTERVAL 1 SECOND),({S1},{B},102,1,5,@now),({S1},{A},102,9,45,@up3)");
            Assert.Equal($"102\t巧克力\t{A}\t测试昵称\t\t1\t2\t2", site.Sql("CALL Valvizo_Select_PeriodRank('up', '', 0, '102', 1)"));
            Assert.StartsWith($"102\t巧克力\t{B}\t", site.Sql("CALL Valvizo_Select_GiftTop1InItemByGiftId2('102', 1)"));
            Assert.Equal("1\t2,", site.Sql($"CALL Valvizo_Select_MemberStateOfStar({A}, 102)"));
            Assert.Equal("0", site.Sql($"CALL Valvizo_Select_MemberStateOfStar({B}, 102)"));
        }

        [Fact]
        public void TopSnapshotsAreKeptAndTheLatestRead()
        {
            // Snapshots are kept for 2 and 5 March. A range ending on the 10th reads the later
            // one, and one ending on the 4th reads the earlier.
            site.Sql($"CALL Valvizo_insert_Top1ByTtem('{A},35,{B},37', '2010-03-02 10:00:00'); CALL Valvizo_insert_Top1ByTtem('{B},35,{B},37', '2010-03-05 10:00:00');");
            Assert.StartsWith($"{B},35,{B},37\t", site.Sql("CALL Valvizo_select_Top1ByTtem('2010-03-01', '2010-03-10 23:59:59')"));
            Assert.StartsWith($"{A},35,{B},37\t", site.Sql("CALL Valvizo_select_Top1ByTtem('2010-03-01', '2010-03-04 23:59:59')"));
        }

        [Fact]
        public void StatisticsOfMail()
        {
            // records of March 2010 only
            site.Sql($"UPDATE member SET regtime = '2010-03-03 10:00', regsource = 77 WHERE idx = {S1};" +
                "INSERT INTO payorder (userid, amount, coins, paytype, state, createtime, paytime) VALUES " +
                $"('{S1Userid}',10,1000,'card',1,'2010-03-03 09:00','2010-03-03 09:01'),('{S1Userid}',20,2000,'bank',1,'2010-03-03 23:00','2010-03-03 23:05'),('{S1Userid}',50,5000,'bank',0,'2010-03-03 11:00',NULL);" +
                $"INSERT INTO live (roomidx, memberidx, starttime, endtime) VALUES ({R1},{A},'2010-03-04 20:00','2010-03-04 21:30'),({R1},{A},'2010-03-04 22:00','2010-03-04 22:30'),({R2},{B},'2010-03-05 20:00','2010-03-05 20:10');" +
                $"INSERT INTO giftlog (fromidx, toidx, roomidx, gift_id, num, coins, sendtime) VALUES ({S1},{A},{R1},3,4,20,'2010-03-04 21:00'),({S2},{A},{R1},3,1,5,'2010-03-04 21:10'),({S1},{B},{R2},4,1,100,'2010-03-06 00:00')");
            // Only the paid orders count, 10 + 20 = 30 yuan and 1000 + 2000 = 3000 coins. The
            // unpaid order of 50 is left out.
            Assert.Equal("2010-03-03\t2\t1\t30\t3000", site.Sql("CALL Valvizo_Select_PayStat('2010-03-01', '2010-03-03')"));
            Assert.Equal("2010-03-03\t1", site.Sql("CALL Select_member_regsource('2010-03-01', '2010-03-31', 77)"));
            // 4 March has lives of 90 and 30 minutes, 120 in all. 5 March has one of 10.
            Assert.Equal("2010-03-04\t2\t1\t120\n2010-03-05\t1\t1\t10", site.Sql("CALL Valvizo_Select_OnlineStat('2010-03')"));
            // Gift 3 gives 4 + 1 = 5 items and 20 + 5 = 25 coins. The gift sent on 6 March is
            // outside the range.
            Assert.Equal("3\t香吻\t5\t25\t2\t1", site.Sql("CALL Valvizo_Select_GiftStat('2010-03-04', '2010-03-05')"));
        }
    }
}
