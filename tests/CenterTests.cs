using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Site.Tests
{
    /// <summary>The member centre: payments, gifts, room tax, live time, favourites, track, recordings, room application, exchange.</summary>
    [Collection("site")]
    public class CenterTests
    {
        readonly SiteFixture site;
        public CenterTests(SiteFixture site) => this.site = site;

        (Browser, int) Member(string prefix)
        {
            // Each member gets its own browser, so the sessions do not mix.
            var b = site.Browser();
            return (b, b.NewMember(SiteFixture.NewUserid(prefix)));
        }

        /// <summary>
        /// The name goes into the SQL literal as it is, so it must hold no single quote.
        /// LAST_INSERT_ID runs in the same call, so it returns this row's id.
        /// </summary>
        int Room(int host, string name) => int.Parse(site.Sql($"INSERT INTO room (memberidx, roomname) VALUES ({host}, '{name}'); SELECT LAST_INSERT_ID();"));

        /// <summary>
        /// Coins are the gift's price times num, e.g. gift 4 at 100 × 3 = 300. `when` is an SQL
        /// expression, not a value. An unknown gift id inserts no row.
        /// </summary>
        void Gift(int from, int to, int room, int gift, int num, string when = "NOW()") =>
            site.Sql($"INSERT INTO giftlog (fromidx, toidx, roomidx, gift_id, num, coins, sendtime) SELECT {from}, {to}, {room}, id, {num}, price * {num}, {when} FROM gift WHERE id = {gift}");

        /// <summary>
        /// Counts list entries by their 'giftname' key. The leading pageCount entry has none, so it
        /// is never counted.
        /// </summary>
        static int Rows(string list) => Regex.Matches(list, "'giftname'").Count;

        /// <summary>Posts a form of the page back, with its hidden and text fields, and the fields given.</summary>
        static string Postback(Browser b, string url, string page, params (string, string)[] fields)
        {
            // Takes every hidden and text input, such as the view state, and HTML-decodes its
            // value, since the page encodes it. A field in the given list replaces the page's
            // field of the same name rather than being sent twice.
            var form = Regex.Matches(page, "<input [^>]*type=\"(?:hidden|text)\"[^>]*>").Select(m => m.Value)
                .Select(i => (Regex.Match(i, "name=\"([^\"]*)\"").Groups[1].Value, WebUtility.HtmlDecode(Regex.Match(i, "value=\"([^\"]*)\"").Groups[1].Value)))
                .Where(f => !fields.Any(g => g.Item1 == f.Item1)).Concat(fields).ToArray();
            return b.Post(url, form);
        }

        [Fact]
        public void MyPayListsPaidOrders()
        {
            var (b, _) = Member("pay");
            string userid = b.Identity()[0];
            // Only state 1 with a paytime counts as paid. One paid order is from today and one
            // from 40 days ago, so the today table shows only the first, while the all table shows
            // both.
            site.Sql($"INSERT INTO payorder (userid, amount, coins, state, paytime) VALUES ('{userid}', 10, 1000, 1, NOW()), ('{userid}', 30, 3000, 1, NOW() - INTERVAL 40 DAY); " +
                     $"INSERT INTO payorder (userid, amount, coins) VALUES ('{userid}', 20, 2000)");
            string page = b.Get("/web_deploy/myPay.aspx");
            Assert.Matches("<table class=\"today\"><tr><td>\\d+</td><td>10元</td><td>1000</td>[^\n]*</table>", page);
            Assert.Matches("<table class=\"all\"><tr><td>\\d+</td><td>10元</td>.*<td>30元</td>.*</table>", page);
            Assert.DoesNotContain("20元", page);                                   // not paid
        }

        [Fact]
        public void AGiftSentShowsForTheSenderAndTheReceiver()
        {
            var (sender, from) = Member("snd");
            var (receiver, to) = Member("rcv");
            int room = Room(to, "礼物房");
            Gift(from, to, room, 4, 3);                                             // 跑车, 100 each
            Assert.Contains("<h2>测试昵称 送出的礼物</h2>", sender.Get("/web_deploy/mySend.aspx"));
            Assert.Matches($"^\\[{{'pageCount':'1'}},{{'roomidx':'{room}','fromidx':'{to}','giftname':'跑车',.*'num':'3','bill':'300','nickname':'测试昵称','roomname':'礼物房'}}\\]$",
                sender.Get("/MySend_List.aspx?classify=Today"));
            Assert.Matches($"'fromidx':'{from}',.*'bill':'135'", receiver.Get("/web/Ajax/myReceive/list.aspx?classify=Today"));   // 45% of 300
            // The receiver sent nothing, and an empty list is bare "[]", without the pageCount
            // entry.
            Assert.Equal("[]", receiver.Get("/MySend_List.aspx"));
            site.Sql($"UPDATE member SET nickname = 'Bo''s' WHERE idx IN ({from}, {to}); UPDATE room SET roomname = 'Bo''s' WHERE idx = {room}");
            Assert.Contains("'nickname':'Bo\\u0027s','roomname':'Bo\\u0027s'", sender.Get("/MySend_List.aspx?classify=Today"));
            Assert.Contains("'nickname':'Bo\\u0027s','roomname':'Bo\\u0027s'", receiver.Get("/web/Ajax/myReceive/list.aspx?classify=Today"));
        }

        [Fact]
        public void PeriodsAreTodayThisWeekFromMondayThisMonthAndAll()
        {
            var (sender, from) = Member("per");
            var (receiver, to) = Member("per");
            int[] daysAgo = { 0, 1, 8, 40 };
            foreach (int d in daysAgo) Gift(from, to, 0, 1, 1, $"NOW() - INTERVAL {d} DAY");
            DateTime now = DateTime.Now, today = DateTime.Today;
            // Week start is the last Monday: (DayOfWeek + 6) % 7 is the days since Monday, so
            // Sunday (0) goes back 6 and Monday (1) goes back 0. Month start is the 1st: on the
            // 15th, AddDays(1 - 15) goes back 14 days. MinValue lets every gift count for "all".
            var starts = new[] { ("Today", today), ("Week", today.AddDays(-(((int)today.DayOfWeek + 6) % 7))), ("Month", today.AddDays(1 - today.Day)), ("all", DateTime.MinValue) };
            foreach (var (period, start) in starts)
            {
                // A gift counts when its send time is on or after the period start. On a
                // Wednesday, the gifts from 0 and 1 days ago fall in Week, but the one from 8 days
                // ago does not, so Week expects 2.
                int expected = daysAgo.Count(d => now.AddDays(-d) >= start);
                Assert.Equal(expected, Rows(sender.Get("/MySend_List.aspx?classify=" + period)));
                Assert.Equal(expected, Rows(receiver.Get("/web/Ajax/myReceive/list.aspx?classify=" + period)));
            }
        }

        [Fact]
        public void MyReceiveTotalsTheGiftsOfTheDays()
        {
            var (b, to) = Member("tot");
            var (_, from) = Member("tot");
            Gift(from, to, 0, 1, 5);
            Gift(from, to, 0, 3, 2);                                                // 5 coins each
            Gift(from, to, 0, 3, 1, "NOW() - INTERVAL 3 DAY");
            string page = b.Get("/SHOW_CS/web_deploy/myReceive.aspx");
            string result = Postback(b, "/SHOW_CS/web_deploy/myReceive.aspx", page, ("Button_Search", "查询"));
            // 鲜花 is 5 × 1 = 5 coins and 香吻 is 2 × 5 = 10. The 香吻 from 3 days ago falls outside the
            // form's default dates, so the total is 7 gifts and 15 coins.
            Assert.Contains("<tr><td>鲜花</td><td>5</td><td>5</td></tr><tr><td>香吻</td><td>2</td><td>10</td></tr>", result);
            Assert.Contains("<tr class=\"total\"><td>合计</td><td>7</td><td>15</td></tr>", result);
        }

        [Fact]
        public void RoomTaxListsTheGiftsGivenInMyRooms()
        {
            var (owner, host) = Member("tax");
            var (_, guest) = Member("tax");
            int room = Room(host, "税房");
            // Tax is taken on every gift made in the owner's room, whoever receives it: 5% of 500
            // = 25.
            Gift(guest, guest, room, 5, 1);                                         // 游艇 500, to someone else in my room
            Gift(guest, host, Room(guest, "别的房"), 4, 1);                          // in another room
            Assert.Contains("的房间税</h2>", owner.Get("/h5/pay/0req/myRoomTax.aspx"));
            string list = owner.Get("/web_deploy/Ajax/myRoomTax_list.aspx?classify=Month");
            Assert.Matches($"^\\[{{'pageCount':'1'}},{{'toidx':'{guest}','fromidx':'{guest}','giftname':'游艇',.*'bill':'25',", list);   // 5%
            Assert.Equal(1, Rows(list));
            site.Sql($"UPDATE member SET nickname = 'Bo''s' WHERE idx = {guest}");
            Assert.Contains("'tonickname':'Bo\\u0027s','fromnickname':'Bo\\u0027s'", owner.Get("/web_deploy/Ajax/myRoomTax_list.aspx?classify=Month"));
        }

        [Fact]
        public void MyLivingOnTotalsTheMinutesLive()
        {
            var (b, idx) = Member("liv");
            int room = Room(idx, "直播间");
            // The first show lasts 90 minutes. The second has no end time and counts up to now, 35
            // minutes, so the total is 125 minutes, or 2 hours 5 minutes. The third lies outside
            // the range.
            site.Sql($"INSERT INTO live (roomidx, memberidx, liveTitle, starttime, endtime) VALUES ({room}, {idx}, '第一场', NOW() - INTERVAL 100 MINUTE, NOW() - INTERVAL 10 MINUTE), " +
                     $"({room}, {idx}, '第二场', NOW() - INTERVAL 35 MINUTE, NULL), ({room}, {idx}, '去年', NOW() - INTERVAL 400 DAY, NOW() - INTERVAL 399 DAY)");
            string days = $"?stime={DateTime.Today.AddDays(-1):yyyy-MM-dd}&etime={DateTime.Today:yyyy-MM-dd}";   // the shows may start yesterday
            Assert.Contains("<span id=\"Label_Msg\">合计:2小时5分钟</span>", b.Get("/h5/pay/0req/myLivingOn.aspx" + days));
            string detail = b.Get("/News/NewsCenter/webPage_conn/myLivingOnDetail.aspx" + days);
            Assert.Matches("<td>第一场</td>.*<td>90分钟</td>.*<td>第二场</td>.*<td>35分钟</td>", detail);
            Assert.DoesNotContain("去年", detail);
            Assert.Contains("无详细记录", b.Get("/News/NewsCenter/webPage_conn/myLivingOnDetail.aspx?stime=2000-01-01&etime=2000-01-31"));
        }

        [Fact]
        public void TheLiveDetailPagesTwentyAtATime()
        {
            var (b, idx) = Member("pag");
            // show01 starts 21 seconds ago and show21 1 second ago, so show21 is both the newest
            // and the last inserted; the second page must hold it alone.
            string rows = string.Join(",", Enumerable.Range(1, 21).Select(i => $"(0, {idx}, 'show{i:00}', NOW() - INTERVAL {22 - i} SECOND)"));
            site.Sql($"INSERT INTO live (roomidx, memberidx, liveTitle, starttime) VALUES {rows}");
            string url = "/News/NewsCenter/webPage_conn/myLivingOnDetail.aspx";
            string first = b.Get(url);
            Assert.Equal(20, Regex.Matches(first, "<td>show\\d\\d</td>").Count);
            Assert.Contains("<span>1</span> <a href=\"javascript:__doPostBack('AspNetPager1','2')\">2</a> </span>", first);
            // The pager works by postback: __EVENTTARGET names the pager and __EVENTARGUMENT the
            // page number, while the view state comes from the first page.
            string second = Postback(b, url, first, ("__EVENTTARGET", "AspNetPager1"), ("__EVENTARGUMENT", "2"));
            Assert.Equal(new[] { "show21" }, Regex.Matches(second, "<td>(show\\d\\d)</td>").Select(m => m.Groups[1].Value));
            Assert.Contains("<span>2</span>", second);
        }

        [Fact]
        public void AFavouriteRoomShowsUntilRemoved()
        {
            var (b, idx) = Member("fav");
            int room = Room(idx, "收藏房");
            Assert.Equal("收藏成功", b.Get($"/web_deploy/Ajax/Ajax_AddFavorite.aspx?roomid={room}"));
            Assert.Equal("没有被收藏", b.Get($"/web_deploy/Ajax/Ajax_AddFavorite.aspx?roomid={room}"));     // already
            Assert.Equal("没有被收藏", b.Get("/web_deploy/Ajax/Ajax_AddFavorite.aspx?roomid=1"));             // no such room
            Assert.Contains($"<td>{room}</td><td>收藏房</td>", b.Get("/h5/pay/0req/myFavorite.aspx"));
            Assert.Contains("copyright", b.Get("/SHOW_CS/web_deploy/Favorite.aspx"));
            Assert.Equal("删除成功！", b.Get($"/web_deploy/tg/group/myFavorite_Ajax.aspx?idxfav={room}"));
            // The room was already removed, so a second delete reports failure.
            Assert.Equal("删除失败！", b.Get($"/web_deploy/tg/group/myFavorite_Ajax.aspx?idxfav={room}"));
            Assert.DoesNotContain("收藏房", b.Get("/h5/pay/0req/myFavorite.aspx"));
        }

        [Fact]
        public void TrackListsTheRoomsWatched()
        {
            var (b, idx) = Member("trk");
            var (_, host) = Member("trk");
            int room = Room(host, "看过的房");
            site.Sql($"INSERT INTO room_track (memberidx, roomidx) VALUES ({idx}, {room}); UPDATE room SET is_state = 1, popularity = 7 WHERE idx = {room}");
            string page = b.Get("/anchorcenter/track.aspx");
            Assert.Contains($"<td>{room}</td><td>看过的房</td><td>测试昵称({host})</td>", page);
            // is_state 1 marks the room as live; popularity 7 must show as a non-zero count.
            Assert.Matches("直播 [1-9]\\d* 人气 [1-9]", page);
            // Track entries are removed by the host's member idx, not by the room id.
            Assert.Equal("成功删除！", b.Get($"/Ajax/Track/DelTrack.aspx?memberidx={host}"));
            Assert.Equal("没有成功删除！", b.Get($"/Ajax/Track/DelTrack.aspx?memberidx={host}"));
            Assert.DoesNotContain("看过的房", b.Get("/anchorcenter/track.aspx"));
        }

        [Fact]
        public void MyRecordingsCountListAndDelete()
        {
            var (b, idx) = Member("rec");
            var (other, _) = Member("rec");
            // Type 1 counts as public and type 3 as fee. The type 2 row has no URL and must not be
            // counted as private.
            site.Sql($"INSERT INTO live (roomidx, memberidx, liveTitle, type, live_url) VALUES (0, {idx}, '公开录像', 1, 'a.flv'), (0, {idx}, '收费录像', 3, 'b.flv'), " +
                     $"(0, {idx}, '收费录像2', 3, 'c.flv'), (0, {idx}, '没录', 2, '')");
            string page = b.Get("/_________/Web/MyManage/myRecord.aspx");
            Assert.Contains("<span class=\"public\">1</span>", page);
            Assert.Contains("<span class=\"private\">0</span>", page);
            Assert.Contains("<span class=\"fee\">2</span>", page);
            string fee = b.Get("/app/Ajax/myRecord_list.aspx?classify=Fee");
            Assert.Matches("^\\[\\{'pic':'','time':'[^']+','liveurl':'(b|c).flv','liveid':'\\d+','type':'收费'", fee);
            site.Sql($"UPDATE live SET liveTitle = 'Bo''s' WHERE memberidx = {idx} AND type = 1");
            Assert.Contains("'title':'Bo\\u0027s'", b.Get("/app/Ajax/myRecord_list.aspx"));
            // Only the public recording is in the unfiltered list: once it is deleted, the list is
            // "[]".
            string liveid = Regex.Match(b.Get("/app/Ajax/myRecord_list.aspx"), "'liveid':'(\\d+)'").Groups[1].Value;
            Assert.Equal("没有成功删除！", other.Get("/app/Ajax/myRecord_DelRecord.aspx?liveid=" + liveid));   // not the other member's
            Assert.Equal("成功删除！", b.Get("/app/Ajax/myRecord_DelRecord.aspx?liveid=" + liveid));
            Assert.Equal("[]", b.Get("/app/Ajax/myRecord_list.aspx"));
        }

        [Fact]
        public void ApplyForARoom()
        {
            var (b, idx) = Member("apl");
            Assert.Contains($"name=\"idx\" value=\"{idx}\"", b.Get("/_________/Web/MyManage/Room/apply.aspx"));
            Assert.Contains("name=\"realname\"", b.Get("/ObnoTro_31-520-5/Tg/apply_Room/Room_apply.aspx"));
            (string, string)[] form = { ("idx", idx.ToString()), ("realname", "张三"), ("roomname", "张三的房"), ("phone", "13800000000"), ("QQ", "12345678901"), ("nettype", "2") };
            Assert.Equal("成功", b.Post("/web_deploy/Ajax/Ajax_room_apply.aspx", form));
            // Sql returns the columns of a row separated by tabs.
            Assert.Equal("张三\t张三的房\t12345678901\t2", site.Sql($"SELECT realname, roomname, qq, nettype FROM room_apply WHERE memberidx = {idx}"));
            form[0].Item2 = "1";                                                   // no such member
            Assert.Equal("操作失败", b.Post("/web_deploy/Ajax/Ajax_room_apply.aspx", form));
            int other = Member("apl").Item2;
            form[0].Item2 = other.ToString();                                      // another member
            Assert.Equal("操作失败", b.Post("/web_deploy/Ajax/Ajax_room_apply.aspx", form));
            // A rejected application under another member's idx must leave no row behind.
            Assert.Equal("0", site.Sql($"SELECT COUNT(*) FROM room_apply WHERE memberidx = {other}"));
        }

        [Fact]
        public void ExchangeCoinsForGifts()
        {
            var (b, idx) = Member("exc");
            site.Sql($"UPDATE member SET ownbill = 600 WHERE idx = {idx}");
            Assert.Contains("value=\"2\" onclick=\"f.totalScore.value='2000';f.totalstrname.value='MP4'\"", b.Get("/anchorcenter/change.aspx"));
            (string, string)[] Form(string coins, string id, string name, string qq = "888") => new[] { ("totalScore", coins), ("totalstrid", id), ("totalstrname", name),
                ("realname", "李四"), ("address", "杭州"), ("phoneNo", "139"), ("QQ", qq) };
            // The item costs 2000 and the member has 600. The refusal must leave the balance
            // untouched.
            Assert.StartsWith("<script>alert('您的货币不够,请重新选择！');</script>", b.Post("/anchorcenter/change.aspx", Form("2000", "2", "MP4")));
            Assert.Equal("600", site.Sql($"SELECT ownbill FROM member WHERE idx = {idx}"));
            Assert.StartsWith("<script>alert('兑换申请成功！请等待审核！');", b.Post("/anchorcenter/change.aspx", Form("500", "1", "抱枕")));
            // 600 - 500 = 100 are left after the exchange.
            Assert.Equal("100", site.Sql($"SELECT ownbill FROM member WHERE idx = {idx}"));
            Assert.Matches("<tr><td>测试昵称</td><td>抱枕</td><td>500</td>", b.Get("/anchorcenter/change.aspx"));
            // The balance is set to exactly the price, which must still be enough.
            site.Sql($"UPDATE member SET ownbill = 500 WHERE idx = {idx}");
            Assert.StartsWith("<script>alert('兑换申请成功！请等待审核！');", b.Post("/anchorcenter/change.aspx", Form("500", "1", "抱枕", "")));   // no QQ given
            Assert.Contains("<h2>充值</h2>", b.Get("/anchorcenter/pay.aspx"));
        }

        [Fact]
        public void LoggedOutVisitorsAreSentAway()
        {
            var b = site.Browser();
            // These pages send visitors to the site root. The next ones send them to the login
            // page with the page as sourceurl.
            foreach (string url in new[] { "/web_deploy/myPay.aspx", "/web_deploy/mySend.aspx", "/SHOW_CS/web_deploy/myReceive.aspx", "/h5/pay/0req/myRoomTax.aspx",
                "/h5/pay/0req/myLivingOn.aspx", "/News/NewsCenter/webPage_conn/myLivingOnDetail.aspx", "/h5/pay/0req/myFavorite.aspx", "/anchorcenter/track.aspx",
                "/_________/Web/MyManage/myRecord.aspx" })
                Assert.Equal("/", b.GetResponse(url).Headers.Location?.OriginalString);
            foreach (string url in new[] { "/anchorcenter/change.aspx", "/anchorcenter/pay.aspx", "/_________/Web/MyManage/Room/apply.aspx" })
                Assert.Equal("/loginpage.aspx?sourceurl=" + url, b.GetResponse(url).Headers.Location?.OriginalString);
            // The AJAX endpoints answer with a message or an empty list instead of redirecting.
            Assert.Equal("[]", b.Get("/MySend_List.aspx"));
            Assert.Equal("请先登录", b.Get("/web_deploy/Ajax/Ajax_AddFavorite.aspx?roomid=1000"));
            Assert.Equal("未登录，不能删除！", b.Get("/Ajax/Track/DelTrack.aspx?memberidx=1"));
        }
    }
}
