using System;
using System.IO;
using System.Linq;
using System.Net;
using Xunit;

namespace Site.Tests
{
    /// <summary>
    /// Joins the "site" collection so these tests share the one SiteFixture with the other classes
    /// in it, and xUnit runs them one after another against the same database and port.
    /// </summary>
    [Collection("site")]
    public class RoomTests
    {
        readonly SiteFixture site;
        public RoomTests(SiteFixture site) => this.site = site;

        /// <summary>A new member with a room (the room's idx is the member's), logged in on b; gives the idx.</summary>
        int Host(Browser b, string prefix, int roomtype = 1, string nickname = "测试昵称")
        {
            int idx = b.NewMember(SiteFixture.NewUserid(prefix), nickname: nickname);
            // The room gets the member's idx, so giftlog.roomidx, room.idx and memberidx all hold
            // the same number. chatServer lists two servers separated by ';'. GetChatHost gives
            // the whole string, and the live pages show only the first server.
            site.Sql($"INSERT INTO room (idx, memberidx, roomname, roomtype, chatServer) VALUES ({idx}, {idx}, '{prefix}房', {roomtype}, '127.0.0.1:5000;127.0.0.2:5000')");
            return idx;
        }

        /// <summary>The host goes live through Ajax_CreatRoom; gives the new show's id.</summary>
        static string GoLive(Browser b, int idx, string title, int liveType = 1) =>
            System.Text.RegularExpressions.Regex.Match(b.Get($"/web_deploy/Ajax/Ajax_CreatRoom.aspx?memberIdx={idx}&liveTitle={Uri.EscapeDataString(title)}&description=hi&liveType={liveType}"), "'liveidx':'(\\d+)'").Groups[1].Value;

        /// <summary>
        /// Writes the gift straight into giftlog, with coins = price × num taken from the gift row.
        /// An unknown giftId inserts nothing. The asserts below show gift 6 × 10 as 10000 and × 11
        /// as 11000.
        /// </summary>
        void Gift(int from, int to, int giftId, int num) =>
            site.Sql($"INSERT INTO giftlog (fromidx, toidx, roomidx, gift_id, num, coins) SELECT {from}, {to}, {to}, id, {num}, price * {num} FROM gift WHERE id = {giftId}");

        [Fact]
        public void HomePageShowsBulletinsPictureAndWhatHappens()
        {
            var h = site.Browser();
            int host = Host(h, "hom");
            GoLive(h, host, "首页直播");
            int fan = site.Browser().NewMember(SiteFixture.NewUserid("hof"));
            Gift(fan, host, 1, 9);
            int named = site.Browser().NewMember(SiteFixture.NewUserid("hon"), nickname: "小'明");
            Gift(named, host, 1, 2);
            site.Sql("INSERT INTO bulletin (title, url) VALUES ('新春公告', '/news/1'); INSERT INTO topphoto (img_info, img_path) VALUES ('/ad/1', '/images/top1.jpg')");
            string page = site.Browser().Get("/_________/Web/ASPX/webSrc/default.aspx?type=2");
            Assert.Contains("<a href=\"/news/1\">新春公告</a>", page);
            Assert.Contains("<a href=\"/ad/1\" target=\"_blank\"><img style=\"margin-bottom:10px;\"  alt=\" \" src=\"/images/top1.jpg\" /></a>", page);
            Assert.Contains($"测试昵称({host})正在直播。", page);
            Assert.Contains($"测试昵称({fan})送给测试昵称鲜花<span class=\"unusual\">9</span>朵</p><img src=\"/images/gift/1.gif\"", page);
            Assert.Contains($"小&#39;明({named})送给", page);
            Assert.Contains("data-tab=\"2\"", page);
        }

        [Fact]
        public void AMemberOpensTheLiveRoomPages()
        {
            var h = site.Browser();
            int host = Host(h, "liv");
            GoLive(h, host, "今晚唱歌");
            // The webSrc Live page below must echo this vWidth (vWidth:640).
            site.Sql($"UPDATE room SET vWidth = 640, is_state = 2 WHERE idx = {host}");
            int fan = site.Browser().NewMember(SiteFixture.NewUserid("lvf"));
            Gift(fan, host, 4, 2);

            var b = site.Browser();
            int viewer = b.NewMember(SiteFixture.NewUserid("viw"));
            string page = b.Get($"/web_deploy/live.aspx?roomid={host}");
            Assert.Contains("<h1 class=\"host\">测试昵称</h1>", page);
            // This page gives only the host part of the first chat server. The webSrc Live page
            // below keeps the port.
            Assert.Contains($"roomidx:'{host}',chat:'127.0.0.1'", page);
            Assert.Contains($"测试昵称({viewer}) 0", page);
            Assert.Contains("/images/gift/4.gif\" alt=\"\" />跑车×2", page);
            // Opening the room records it for the viewer in room_track.
            Assert.Equal(host.ToString(), site.Sql($"SELECT roomidx FROM room_track WHERE memberidx = {viewer}"));

            var g = site.Browser();
            page = g.Get($"/_________/Web/ASPX/webSrc/Live.aspx?roomid={host}");
            Assert.Contains("chat:'127.0.0.1:5000',vWidth:640,vHeight:240,vQuality:80", page);
            Assert.Contains("activities1/2.png", page);
            Assert.Contains("alt=\"跑车，第1名\"", page);
            // g never logged in, so the page hands it a guestInfo cookie.
            Assert.NotNull(g.Cookies.GetCookies(g.Http.BaseAddress)["guestInfo"]);
            Assert.Contains("var pubchat = '1', danmu = '1'", g.Get($"/WebRoot/App/baidu/live.aspx?roomid={host}"));
            Assert.Equal($"/{host}", g.GetResponse($"/WebRoot/play/Live.aspx?roomid={host}").Headers.Location.OriginalString);

            var p = site.Browser();
            // A type-3 room: the webSrc page redirects to /3/{idx}, while the play page renders
            // the room itself.
            int third = Host(p, "thd", 3, "小'明");
            Assert.Equal($"/3/{third}", p.GetResponse($"/_________/Web/ASPX/webSrc/Live.aspx?roomid={third}").Headers.Location.OriginalString);
            page = p.Get($"/WebRoot/play/Live.aspx?roomid={third}");
            Assert.Contains($"roomidx:'{third}',chat:'127.0.0.1:5000'", page);
            Assert.Contains("<h1 class=\"host\">小&#39;明</h1>", page);
            // The host opening its own room is tracked as well.
            Assert.Equal(third.ToString(), site.Sql($"SELECT roomidx FROM room_track WHERE memberidx = {third}"));
            var guest = site.Browser();
            guest.Get($"/WebRoot/play/Live.aspx?roomid={third}");
            string guestInfo = guest.Cookies.GetCookies(guest.Http.BaseAddress)["guestInfo"].Value;
            guest.Get($"/WebRoot/play/Live.aspx?roomid={third}");
            Assert.Equal(guestInfo, guest.Cookies.GetCookies(guest.Http.BaseAddress)["guestInfo"].Value);   // the same guest on the next visit
        }

        [Fact]
        public void AnUnknownOrBadRoomIsAnsweredAsTheCodeSays()
        {
            var b = site.Browser();
            Assert.Equal("/web_deploy/record.aspx", b.GetResponse("/web_deploy/live.aspx?roomid=12x").Headers.Location.OriginalString);
            Assert.Equal("/web_deploy/record.aspx", b.GetResponse("/web_deploy/live.aspx?roomid=999").Headers.Location.OriginalString);
            Assert.Equal("/record.aspx", b.GetResponse("/_________/Web/ASPX/webSrc/Live.aspx?roomid=999").Headers.Location.OriginalString);
            // A roomid of 0 is answered like an unknown room.
            Assert.Equal("/record.aspx", b.GetResponse("/WebRoot/play/Live.aspx?roomid=0").Headers.Location.OriginalString);
            Assert.Contains("alert('该房间不存在！')", b.Get("/WebRoot/App/baidu/live.aspx?roomid=999"));
        }

        [Fact]
        public void GoToARoom()
        {
            var h = site.Browser();
            int host = Host(h, "got");
            GoLive(h, host, "去房间");
            var o = site.Browser();
            GoLive(o, Host(o, "go2"), "另一间");
            // The from query is carried into the redirect.
            Assert.Equal($"/{host}?from=ad", h.GetResponse($"/_________/Web/ASPX/webSrc/GotoRoom.aspx?roomidx={host}&from=ad").Headers.Location.OriginalString);
            // Two rooms are live, so with show=1 the redirect goes to a live room other than the
            // one asked for.
            string other = h.GetResponse($"/_________/Web/ASPX/webSrc/GotoRoom.aspx?roomidx={host}&show=1").Headers.Location.OriginalString.TrimStart('/');
            Assert.NotEqual(host.ToString(), other);
            Assert.Equal("1", site.Sql($"SELECT is_state > 0 FROM room WHERE idx = {other}"));
            // A roomidx that isn't a number goes to the home page.
            Assert.Equal("/", h.GetResponse("/_________/Web/ASPX/webSrc/GotoRoom.aspx?roomidx=x").Headers.Location.OriginalString);
        }

        [Fact]
        public void RoomListsAndSearch()
        {
            var h = site.Browser();
            int host = Host(h, "lst");
            // The first show is saved before the second starts, so the type-5 list must show the
            // later title, 第二场.
            string liveid = GoLive(h, host, "列表秀", 5);
            h.Get($"/web_deploy/Ajax/SaveLive.aspx?liveid={liveid}");
            GoLive(h, host, "第二场", 5);
            int fan = site.Browser().NewMember(SiteFixture.NewUserid("lsf"));
            Gift(fan, host, 6, 10);
            int idle = Host(site.Browser(), "lsi", 5);                              // a room that never went live
            var q = site.Browser();
            int named = Host(q, "lsq", 5, "小'明");
            q.Get($"/web_deploy/Ajax/SaveLive.aspx?liveid={GoLive(q, named, "引号秀", 5)}");
            Gift(fan, named, 6, 11);
            site.Sql($"UPDATE room SET popularity = 40000 WHERE idx = {host}");
            var b = site.Browser();

            string list = b.Get("/List/List.Deprecated.aspx?type=5&group=2");
            Assert.Contains($"'title':'第二场','time':'{DateTime.Now:yyyy-MM-dd}", list);
            Assert.Contains($"'idx':'{host}','online':'0','isstate':'1'}}", list);
            Assert.DoesNotContain($"'idx':'{idle}'", list + b.Get("/List/List.Deprecated.aspx?type=5"));
            Assert.Contains($"'nickname':'小\\u0027明','title':'引号秀'", list);
            // group=2 with type 6 must not list a type-5 room.
            Assert.DoesNotContain($"'idx':'{host}'", b.Get("/List/List.Deprecated.aspx?type=6&group=2"));   // not the list of type 5
            Assert.Contains($"{{'idx':'{named}','nickname':'小\\u0027明','title':'lsq房'", b.Get("/List/List_V.aspx?type=5"));
            Assert.Contains($"{{'idx':'{host}','nickname':'测试昵称','title':'lst房'", b.Get("/List/List_V.aspx?type=5"));
            string vv = b.Get("/List/List_VV.aspx?type=5");
            // List_VV output always starts with a pageCount object. A page past the end holds only
            // that object, as in the pageIndex=3 request below.
            Assert.StartsWith("[{'pageCount':'1'},", vv);
            Assert.Contains($"'title':'第二场'", vv);
            Assert.Contains($"'nickname':'小\\u0027明','title':'引号秀'", vv);
            Assert.Contains($"'title':'小\\u0027明'", b.Get("/List/List_VV.aspx?keyword=" + Uri.EscapeDataString("小'明")));
            Assert.Equal("[{'pageCount':'1'}]", b.Get("/List/List_VV.aspx?type=5&pageIndex=3"));

            string userid = site.Sql($"SELECT userid FROM member WHERE idx = {host}");
            Assert.Contains($"'idx':'{host}','online':'0'}}]", b.Get("/List/List.Deprecated.aspx?keyword=" + userid));
            Assert.Contains($"'idx':'{host}'", b.Get("/List/List_VV.aspx?keyword=" + Uri.EscapeDataString("lst房")));
            Assert.Equal("[{'pageCount':'1'}]", b.Get("/List/List_VV.aspx?keyword=nobody-here"));
            // A room that never went live is still found by keyword, with an empty time and a max
            // of 0.
            Assert.Contains($"'time':'','max':'0','idx':'{idle}'", b.Get("/List/List_VV.aspx?keyword=" + site.Sql($"SELECT userid FROM member WHERE idx = {idle}")));
            Assert.Equal(HttpStatusCode.OK, b.GetResponse("/web_deploy/Ajax/Ajax_Search.aspx?keyword=" + userid).StatusCode);

            foreach (string url in new[] { "/web_deploy/List.aspx", "/h5/pay/0req/ListS.aspx" })
            {
                string page = b.Get(url);
                // 10000 is the 10 × gift 6 given to host. The daily and weekly rankings both
                // include it.
                Assert.Matches("<ol class=\"daily\">.*测试昵称\\(" + host + "\\) 10000", page);
                Assert.Matches("<ol class=\"weekly\">.*测试昵称\\(" + host + "\\) 10000", page);
                // Other tests share the database, so only a nonzero live count can be asserted
                // here.
                Assert.Matches("分类5</a> <span class=\"live\">[1-9]", page);
                Assert.Contains($"<li>小&#39;明({named}) 11000</li>", page);
            }
            // Rooms made by other tests may come first, so the first nine pages are searched
            // together.
            string rooms = string.Concat(Enumerable.Range(0, 9).Select(i => b.Get("/_________/Web/ASPX/webSrc/record.aspx?pageindex=" + i)));
            Assert.Contains($"<h1>测试昵称（{host}）</h1>", rooms);
            Assert.Contains($"<h1>小&#39;明（{named}）</h1>", rooms);
            Assert.Contains($"测试昵称（{host}）</a> 地区：浙江杭州", string.Concat(Enumerable.Range(0, 9).Select(i => b.Get("/accountcenter/record.aspx?pageindex=" + i))));

            // The MariaDB sequence table seq_1_to_121 yields 1..121. This makes 121 type-9 rooms,
            // idx 900001–900121, each with a live row. The finally below removes them so no later
            // list sees them.
            site.Sql($"INSERT INTO room (idx, memberidx, roomtype) SELECT 900000 + seq, {idle}, 9 FROM seq_1_to_121; INSERT INTO live (roomidx, memberidx) SELECT idx, memberidx FROM room WHERE roomtype = 9");
            try { Assert.StartsWith("[{'pageCount':'1'},", b.Get("/List/List.Deprecated.aspx?type=9&group=1")); }   // 30 rooms of the 121: one page of 90
            finally { site.Sql("DELETE FROM live WHERE roomidx > 900000; DELETE FROM room WHERE idx > 900000"); }
        }

        [Fact]
        public void RecommendedShows()
        {
            var h = site.Browser();
            int host = Host(h, "com");
            GoLive(h, host, "推荐的一场很长的标题啊啊");
            site.Sql($"UPDATE room SET popularity = 20000 WHERE idx = {host}");
            string xml = site.Browser().Get("/web_deploy/Ajax/CommendLive.aspx");
            // The 12-character title comes back %u-escaped and cut to 11 characters: the last 啊 is
            // dropped.
            Assert.Contains($"<livetitle>%u63A8%u8350%u7684%u4E00%u573A%u5F88%u957F%u7684%u6807%u9898%u554A</livetitle><liveidx>{host}</liveidx>", xml);
            Assert.DoesNotContain($"<liveidx>{host}</liveidx>", h.Get("/web_deploy/Ajax/CommendLive.aspx"));   // not the host's own
            Assert.Contains($"live.aspx?roomid={host}\">", site.Browser().Get("/WebRoot/App/baidu/Platform.aspx"));
            Assert.Contains($"live.aspx?roomid={host}\">", site.Browser().Get("/WebRoot/App/baidu/search.aspx"));
        }

        [Fact]
        public void TheHostsRoomControls()
        {
            var h = site.Browser();
            int host = Host(h, "ctl");
            // A memberIdx with no room gets liveidx -1 and the default property, password and
            // price.
            Assert.Equal("[{'liveidx':'-1','property':'1','password':'','price':'0','hostip':'127.0.0.1'}]",
                h.Get($"/web_deploy/Ajax/Ajax_CreatRoom.aspx?memberIdx={host + 100000}&liveTitle=t&description=d&liveType=1"));
            var o = site.Browser();
            int other = Host(o, "ct2");
            Assert.StartsWith("[{'liveidx':'-1'", h.Get($"/web_deploy/Ajax/Ajax_CreatRoom.aspx?memberIdx={other}&liveTitle=t&description=d&liveType=1"));   // not h's room
            // The refused request must not create a live row either.
            Assert.Equal("0", site.Sql($"SELECT COUNT(*) FROM live WHERE roomidx = {other}"));
            string created = h.Get($"/web_deploy/Ajax/Ajax_CreatRoom.aspx?memberIdx={host}&liveTitle=t&description=d&liveType=4&property=2&password=p'w&price=5");
            string liveid = System.Text.RegularExpressions.Regex.Match(created, "'liveidx':'(\\d+)'").Groups[1].Value;
            Assert.EndsWith("'property':'2','password':'p\\u0027w','price':'5','hostip':'127.0.0.1'}]", created);
            // Going live sets is_state to 1 and roomtype to the liveType asked for, here 4.
            Assert.Equal("1\t4", site.Sql($"SELECT is_state, roomtype FROM room WHERE idx = {host}"));

            // The answer is "1" when the host changes the setting. isPub=1 is restored right
            // after, so pubchat reads 1 below.
            Assert.Equal("1", h.Get($"/web_deploy/Ajax/Ajax_Room_Pubchat.aspx?idx={host}&isPub=0"));
            Assert.Equal("0", site.Sql($"SELECT pubchat FROM room WHERE idx = {host}"));
            Assert.Equal("1", h.Get($"/web_deploy/Ajax/Ajax_Room_Pubchat.aspx?idx={host}&isPub=1"));
            Assert.Equal("1", h.Get($"/web_deploy/Ajax/Ajax_Room_Danmu.aspx?idx={host}&isPub=0"));
            Assert.Equal("1\t0", site.Sql($"SELECT pubchat, danmu FROM room WHERE idx = {host}"));
            Assert.Equal("0", site.Browser().Get($"/web_deploy/Ajax/Ajax_Room_Pubchat.aspx?idx={host}&isPub=0"));   // not the host
            Assert.Equal("1", site.Sql($"SELECT pubchat FROM room WHERE idx = {host}"));

            Assert.Equal("{'chatHost':'127.0.0.1:5000;127.0.0.2:5000'}", h.Get($"/web_deploy/Ajax/GetChatHost.aspx?roomidx={host}"));
            h.Get($"/web_deploy/Ajax/Ajax_SaveImage.aspx?roomidx={host}&fileurl=flashpic/{host}.jpg");
            o.Get($"/web_deploy/Ajax/Ajax_SaveImage.aspx?roomidx={host}&fileurl=flashpic/{other}.jpg");   // not o's room
            Assert.Equal($"record/{liveid}.flv", h.Get($"/web_deploy/Ajax/SaveLive.aspx?liveid={liveid}"));
            // Only the host's picture path is stored; o's call above left it unchanged.
            Assert.Equal($"flashpic/{host}.jpg\trecord/{liveid}.flv", site.Sql($"SELECT livePicurl, live_url FROM live WHERE liveid = {liveid}"));
            // An unknown liveid gives -1.
            Assert.Equal("-1", h.Get("/web_deploy/Ajax/SaveLive.aspx?liveid=99999"));

            // A wrong key redirects to /. The POST after it checks that a wrong key does not
            // change roomtype either.
            Assert.Equal("/", h.GetResponse("/web_deploy/linshifq.aspx?key=wrong").Headers.Location.OriginalString);
            var r = h.Http.PostAsync("/web_deploy/linshifq.aspx?key=wrong", new System.Net.Http.FormUrlEncodedContent(new System.Collections.Generic.Dictionary<string, string> {
                ["__VIEWSTATE"] = "", ["txtidx"] = host.ToString(), ["type"] = "RadioButton2", ["btnSave"] = "保存" })).Result;
            Assert.DoesNotContain("分区修改成功", r.Content.ReadAsStringAsync().Result);
            Assert.Equal("4", site.Sql($"SELECT roomtype FROM room WHERE idx = {host}"));
        }

        [Fact]
        public void ARoomsFans()
        {
            var h = site.Browser();
            int host = Host(h, "fan");
            int a = site.Browser().NewMember(SiteFixture.NewUserid("fna"), nickname: "小'明"), c = site.Browser().NewMember(SiteFixture.NewUserid("fnc"));
            Gift(a, host, 3, 2);
            Gift(c, host, 4, 1);
            // c's gift is moved nine days back. type=0 leaves it out, type=1 includes it, and the
            // larger total is listed first.
            site.Sql($"UPDATE giftlog SET sendtime = NOW() - INTERVAL 9 DAY WHERE fromidx = {c}");
            string ua = site.Sql($"SELECT userid FROM member WHERE idx = {a}"), uc = site.Sql($"SELECT userid FROM member WHERE idx = {c}");
            Assert.Equal($"[{{'pic':'','userid':'{ua}','nickname':'小\\u0027明','sumdounum':'10'}}]", h.Get($"/Ajax/Live_Fans.aspx?roomid={host}&type=0"));
            Assert.Equal($"[{{'pic':'','userid':'{uc}','nickname':'测试昵称','sumdounum':'100'}},{{'pic':'','userid':'{ua}','nickname':'小\\u0027明','sumdounum':'10'}}]",
                h.Get($"/Ajax/Live_Fans.aspx?roomid={host}&type=1"));
        }

        [Fact]
        public void ARecordedShowItsCommentsAndGifts()
        {
            var h = site.Browser();
            int host = Host(h, "rec");
            string liveid = GoLive(h, host, "回看秀");
            int fan = site.Browser().NewMember(SiteFixture.NewUserid("rcf"), nickname: "小'明");
            Gift(fan, host, 2, 3);
            h.Get($"/web_deploy/Ajax/SaveLive.aspx?liveid={liveid}");

            var b = site.Browser();
            string page = b.Get($"/web_deploy/RecordVideo.aspx?liveid={liveid}");
            Assert.Contains($"var liveid = '{liveid}', roomidx = '{host}', liveUrl = 'record/{liveid}.flv';", page);
            Assert.Contains($"RecordVideo.aspx?liveid={liveid}\">回看秀</a>", page);
            Assert.Contains("掌声×3", page);
            Assert.Equal("/web_deploy/record.aspx", b.GetResponse("/web_deploy/RecordVideo.aspx?liveid=99999").Headers.Location.OriginalString);

            string fanUserid = site.Sql($"SELECT userid FROM member WHERE idx = {fan}");
            Assert.Equal($"[{{'commentCount':'1'}},{{'nickname':'小\\u0027明','gift':'掌声','pic':'/images/gift/2.gif','blog':'http://{fanUserid}.members.example','num':'3'}}]",
                b.Get($"/interactive/ajax/RecordVideo_GiftList.aspx?liveid={liveid}"));

            string list = $"/web_deploy/Ajax_RecordVideo_CommentList.aspx?liveid={liveid}";
            // With no comments the list is an empty body, not a count of 0.
            Assert.Equal("", b.Get(list));
            // b never logged in, so its comment is refused.
            Assert.Equal("请登录后再发表评论", b.Get($"/interactive/ajax/RecordVideo_CommentSubmit.aspx?liveid={liveid}&commentContext=x"));
            for (int i = 1; i <= 5; i++)
                Assert.Equal("发表成功", h.Get($"/interactive/ajax/RecordVideo_CommentSubmit.aspx?liveid={liveid}&commentContext=" + Uri.EscapeDataString("第" + i + "条'")));
            string first = b.Get(list);
            Assert.StartsWith("[{'commentCount':'5'},{'nickname':'测试昵称','comment':'第5条\\u0027'", first);   // shown at once, newest first
            // The first page holds four of the five comments. The oldest (第1条) is on pageindex 1.
            Assert.Equal(4, first.Split("'comment'").Length - 1);
            Assert.Contains("'comment':'第1条\\u0027'", b.Get(list + "&pageindex=1"));
        }

        [Fact]
        public void StaticPages()
        {
            var b = site.Browser();
            foreach (string url in new[] { "/_________/Web/Contact/AboutUs.aspx", "/House/Games/CatchFish.aspx", "/web_deploy/Ajax/singcompetition/toupiao.aspx",
                "/web/___/zt/ValentinesDay2011/common/Default.aspx", "/web/___/Ajax/Change/ChangeNow.aspx" })
                Assert.Equal(HttpStatusCode.OK, b.GetResponse(url).StatusCode);
            // Every game page is expected to render the header with tab 3.
            foreach (string game in new[] { "BasketBall", "DreamPetLink", "Gold", "MoreGame", "Wjz" })
                Assert.Contains("<div class=\"header\" data-tab=\"3\">", b.Get($"/House/Games/{game}.aspx"));
        }

        [Fact]
        public void FishingLoggedInAndOut()
        {
            // A visitor not logged in gets state -1 and useridx 0. gamecoin is 100 for both
            // visitors.
            Assert.Contains("var fishing = [{state:'-1',useridx:'0',username:'',coin:'0',gamecoin:'100'}];", site.Browser().Get("/fish/fish.aspx"));
            var b = site.Browser();
            int idx = b.NewMember(SiteFixture.NewUserid("fsh"));
            site.Sql($"UPDATE member SET ownbill = 77 WHERE idx = {idx}");
            // coin is the member's ownbill (77), and username starts with a space.
            Assert.Contains($"var fishing = [{{state:'0',useridx:'{idx}',username:' 测试昵称',coin:'77',gamecoin:'100'}}];", b.Get("/fish/fish.aspx"));
            var n = site.Browser();
            Assert.Contains($"useridx:'{n.NewMember(SiteFixture.NewUserid("fsn"), nickname: "小'明")}',username:' 小\\u0027明',", n.Get("/fish/fish.aspx"));
        }

        /// <summary>Runs tests/mono/PagerAlbum.cs under Mono with the site library; gives its lines.</summary>
        static string[] pagerAlbum;
        /// <summary>
        /// The result is cached in a static field because xUnit makes a new RoomTests for each
        /// test. The program is then compiled and run once for both tests that read it.
        /// </summary>
        string[] PagerAlbum()
        {
            if (pagerAlbum != null) return pagerAlbum;
            string exe = Path.Combine(site.RunDir, "PagerAlbum.exe");
            // Site.dll is copied next to the exe so Mono can load it from the exe's own directory.
            File.Copy(Path.Combine(SiteFixture.Root, "src", "bin", "Site.dll"), Path.Combine(site.RunDir, "Site.dll"), true);
            site.Shell("mcs", $"-nologo -r:{site.RunDir}/Site.dll -r:System.Web.dll -out:{exe} {Path.Combine(AppContext.BaseDirectory, "mono", "PagerAlbum.cs")}", true);
            return pagerAlbum = site.Shell("mono", exe, true).Split('\n');
        }

        [Fact]
        public void PagerLinksThePages()
        {
            // 25 records with page 2 current. Its label has no link, and the 1-based labels map to
            // 0-based pageIndex: label 3 → pageIndex=2.
            Assert.Equal("共25条记录&nbsp;<a class=\"fa01\" href=\"list.aspx?type=2&pageIndex=0&x=3\">首页</a> <a class=\"fa01\" href=\"list.aspx?type=2&pageIndex=0&x=3\">上一页</a> "
                + "<a class=\"fa01\" href=\"list.aspx?type=2&pageIndex=0&x=3\">1</a> <a href=\"#@\" class=\"fa02\">2</a> <a class=\"fa01\" href=\"list.aspx?type=2&pageIndex=2&x=3\">3</a> "
                + "<a class=\"fa01\" href=\"list.aspx?type=2&pageIndex=2&x=3\">下一页</a> <a class=\"fa01\" href=\"list.aspx?type=2&pageIndex=2&x=3\">末页</a>", PagerAlbum()[0]);
            // The second argument is 0-based as well: label 10 → getCommentList(7,9).
            Assert.EndsWith("<a href=\"#@\" class=\"fa01\" onclick=\"getCommentList(7,9)\">10</a> <a href=\"#@\" class=\"fa01\" onclick=\"getCommentList(7,10)\">></a> ", PagerAlbum()[4]);   // pages 11 and 12 reached
        }

        [Fact]
        public void AlbumUrlOpGivesTheAlbumsAddress()
        {
            string[] lines = PagerAlbum();
            Assert.Equal(new[] { "http://home.51.com/bob/photo/group/55", "http://www.moko.cc/p", "[]" }, lines[1..4]);
        }
    }
}
