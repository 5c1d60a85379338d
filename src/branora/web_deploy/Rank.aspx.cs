/*
 * Builds a ranking page by fetching several ranking tables through rank201105.giftRank, keeping
 * each one in the ASP.NET Cache, and turning them into HTML strings in public fields or binding
 * them to data controls. Page_Load calls GetRank, which handles three "up" rankings by placing
 * rows into first, second and third boxes by their id column. It places a per-gift ranking into
 * twelve cells by gift_id in a fixed display order, and binds three "now" rankings directly to
 * controls. For each gift cell, Shows looks up a member's streak state and emits one image per
 * checked week whose count reaches the threshold that checkGiftBase finds for that gift. The day
 * field and the two cache helpers decide which cache key and lifetime each "up" table uses.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;

public partial class Rank : System.Web.UI.Page
{
    public string strThreeRank = string.Empty;
    /// <summary>
    /// Holds the concatenated gift-id cells built at the end of GetRank; stays empty until GetRank
    /// has run for this request.
    /// </summary>
    public string strTop1Rank = string.Empty;
    /// <summary>
    /// Holds the three "up" gift boxes in box order; upRoomRank and upconsumeRank below are filled
    /// the same way from their own tables.
    /// </summary>
    public string upgiftRank = string.Empty;
    public string uproomRank = string.Empty;
    public string upconsumeRank = string.Empty;
    /// <summary>
    /// Gift ids used twice: the gift-id ranking query receives this whole string, and checkGiftBase
    /// uses each id's position to pick the threshold at the same position in gift_rank_base_num or
    /// gift_rank_base_num2. Inserting, removing or reordering an id here without the same change in
    /// both threshold lists shifts every threshold after that point onto the wrong gift.
    /// </summary>
    private string gift_id_last_star = "1,2,3,4,5,8,9,21,35,37,19,102";

    /// <summary>
    /// Thresholds checkGiftBase uses once the clock is past its date literal. Entry i belongs to
    /// the gift id at position i of gift_id_last_star, so all three lists keep twelve entries in
    /// matching order.
    /// </summary>
    private string gift_rank_base_num2 ="99999,99999,99999,67500,67500,30000,99999,67500,600,600,37500,99999";

    /// <summary>
    /// Thresholds checkGiftBase uses before that date, aligned by position with gift_id_last_star;
    /// each entry is lower than its counterpart in gift_rank_base_num2.
    /// </summary>
    private string gift_rank_base_num = "66666,66666,66666,45000,45000,20000,66666,45000,400,400,25000,66666";

    /// <summary>
    /// Day of month read when the page object is created, which ASP.NET does for each request.
    /// GetRank compares it with 1, 11 and 21 to choose between the five-minute and six-hour cache
    /// entries for the "up" rankings.
    /// </summary>
    private int day = DateTime.Now.Day;

    /// <summary>
    /// There is no IsPostBack check, so every request, postbacks included, sets the header's
    /// TabIndex attribute and then rebuilds all ranking output through GetRank.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        header1.Attributes.Add("TabIndex", "4");
        GetRank();
    }
    #region----set cache
    /// <summary>
    /// Stores a table under a prefixed key with a five-minute absolute expiry and no sliding
    /// renewal, so reads do not extend its life. It inserts only when the key is absent, so an
    /// entry cached by an earlier request keeps its contents and expiry. GetRank reads these
    /// entries with the full key typed out by hand, so this prefix and the literal keys there must
    /// change together.
    /// </summary>
    private void setCache(string cacheName, DataTable sourceData)
    {
        string cachekey = "rank20110512_" + cacheName;
        if (Cache[cachekey] == null)
        {
            Cache.Insert(cachekey, sourceData, null, DateTime.Now.AddMinutes(5), System.Web.Caching.Cache.NoSlidingExpiration);
        }
    }
    /// <summary>
    /// Works like setCache but uses its own key prefix and a six-hour absolute expiry. GetRank uses
    /// it for the "up" rankings on days other than 1, 11 and 21, so on those days each such table
    /// is fetched at most about once per six hours per application.
    /// </summary>
    private void setCacheUpstate(string cacheName, DataTable sourceData)
    {
        string cachekey = "UpRank20110512_" + cacheName;
        if (Cache[cachekey] == null)
        {
            Cache.Insert(cachekey, sourceData, null, DateTime.Now.AddHours(6), System.Web.Caching.Cache.NoSlidingExpiration);
        }
    }
    #endregion

    /// <summary>
    /// 创建中间栏目本周星榜数据，并且组合HTML
    /// </summary>
    private void GetRank()
    {
        //中间栏目更新状态
        DataTable upresult = new DataTable();
        // On days 1, 11 and 21 the "up" gift ranking lives only five minutes, so new results show
        // up within minutes; on other days the six-hour entry is used. The two prefixes never
        // collide, so when the day changes the code just starts reading the other key, which may
        // already hold a table fetched earlier.
        if (day == 1 || day == 11 || day == 21)
        {
            if (Cache["rank20110512_upgiftRank"] == null)
            {
                // On a cache miss, this asks for the top three of the "giftRank" kind in "up" mode
                // with an empty gift list and 0, then caches the table so later requests within
                // its lifetime skip the query.
                upresult = rank201105.giftRank("up", "giftRank", 3, "", 0);
                setCache("upgiftRank", upresult);
            }
            else
            {
                // The as cast yields null if the cached object is not a DataTable; the null check
                // below then renders nothing for this block instead of throwing.
                upresult = Cache["rank20110512_upgiftRank"] as DataTable;

            }
        }
        else
        {
            if (Cache["UpRank20110512_upgiftRank"] == null)
            {
                upresult = rank201105.giftRank("up", "giftRank", 3, "", 0);
                setCacheUpstate("upgiftRank", upresult);
            }
            else
            {
                upresult = Cache["UpRank20110512_upgiftRank"] as DataTable;
            }
        }
        #region--分成三列展示
        // There is one builder per rank position, so the output is always box 1, then box 2, then
        // box 3, whatever order the rows come back in.
        StringBuilder upprinthtml1 = new StringBuilder();
        StringBuilder upprinthtml2 = new StringBuilder();
        StringBuilder upprinthtml3 = new StringBuilder();
        if (upresult != null && upresult.Rows.Count > 0)
        {
            for (int j = 0; j < upresult.Rows.Count; j++)
            {
                // The id column decides which box a row fills, and Convert.ToInt32 throws if it is
                // not numeric. Ids other than 1, 2 and 3 match no case and are dropped; two rows
                // with the same id both append to the same box.
                int sid = Convert.ToInt32(upresult.Rows[j]["id"].ToString());
                switch (sid)
                {
                    case 1:
                        // Box 1 differs from boxes 2 and 3: it has no span around the image and
                        // uses plain p elements instead of the nichen and idname i elements. toidx
                        // goes into each link path, the title and the last link's text; the
                        // picture path and nickname go through HtmlText.
                        upprinthtml1.AppendFormat("<div class=\"popBox1\"><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">", upresult.Rows[j]["toidx"]);
                        upprinthtml1.AppendFormat("<img src=\"{0}\"  onerror=\"this.src='http://img7.branora.com/SysHeadPic/Non/n7.png'\" /></a>", HtmlText(upresult.Rows[j]["haibaourl"]));
                        upprinthtml1.AppendFormat("<p><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></p>", upresult.Rows[j]["toidx"], HtmlText(upresult.Rows[j]["nickName"]));
                        upprinthtml1.AppendFormat("<p><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">{0}</a></p></div>", upresult.Rows[j]["toidx"]);
                        break;
                    case 2:
                        upprinthtml2.AppendFormat("<div class=\"popBox2\"><span><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">", upresult.Rows[j]["toidx"]);
                        upprinthtml2.AppendFormat("<img src=\"{0}\"  onerror=\"this.src='http://img7.branora.com/SysHeadPic/Non/n7.png'\" /></a></span>", HtmlText(upresult.Rows[j]["haibaourl"]));
                        upprinthtml2.AppendFormat("<p><i class=\"nichen\"><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></i>", upresult.Rows[j]["toidx"], HtmlText(upresult.Rows[j]["nickName"]));
                        upprinthtml2.AppendFormat("<i class=\"idname\"><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">{0}</a></i></p></div>", upresult.Rows[j]["toidx"]);
                        break;
                    case 3:
                        upprinthtml3.AppendFormat("<div class=\"popBox3\"><span><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">", upresult.Rows[j]["toidx"]);
                        upprinthtml3.AppendFormat("<img src=\"{0}\"  onerror=\"this.src='http://img7.branora.com/SysHeadPic/Non/n7.png'\" /></a></span>", HtmlText(upresult.Rows[j]["haibaourl"]));
                        upprinthtml3.AppendFormat("<p><i class=\"nichen\"><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></i>", upresult.Rows[j]["toidx"], HtmlText(upresult.Rows[j]["nickName"]));
                        upprinthtml3.AppendFormat("<i class=\"idname\"><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">{0}</a></i></p></div>", upresult.Rows[j]["toidx"]);
                        break;
                }
            }
        }
        // Joining in fixed box order gives an empty string when the table is null or has no rows,
        // so the field is always set.
        upgiftRank = upprinthtml1.ToString() + upprinthtml2.ToString() + upprinthtml3.ToString();
        #endregion
        //中间栏目更新状态
        DataTable upresult2 = new DataTable();
        // This uses the same day-based cache choice as the gift block, for the "roomRank" kind
        // under the uproomRank keys.
        if (day == 1 || day == 11 || day == 21)
        {
            if (Cache["rank20110512_uproomRank"] == null)
            {
                upresult2 = rank201105.giftRank("up", "roomRank", 3, "", 0);
                setCache("uproomRank", upresult2);
            }
            else
            {
                upresult2 = Cache["rank20110512_uproomRank"] as DataTable;

            }
        }
        else
        {
            if (Cache["UpRank20110512_uproomRank"] == null)
            {
                upresult2 = rank201105.giftRank("up", "roomRank", 3, "", 0);
                setCacheUpstate("uproomRank", upresult2);
            }
            else
            {
                upresult2 = Cache["UpRank20110512_uproomRank"] as DataTable;
            }
        }
        #region--分成三列展示
        StringBuilder uproomRankHtml1 = new StringBuilder();
        StringBuilder uproomRankHtml2 = new StringBuilder();
        StringBuilder uproomRankHtml3 = new StringBuilder();
        if (upresult2 != null && upresult2.Rows.Count > 0)
        {
            for (int j = 0; j < upresult2.Rows.Count; j++)
            {
                // Room rows supply idx, livePicurl and roomName instead of toidx, haibaourl and
                // nickName; placement by id, and dropping of other ids, works as in the gift
                // block.
                int sid = Convert.ToInt32(upresult2.Rows[j]["id"].ToString());
                switch (sid)
                {
                    case 1:
                        uproomRankHtml1.AppendFormat("<div class=\"popBox1\"><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">", upresult2.Rows[j]["idx"]);
                        // The picture path is used as src exactly as stored, with no scheme added,
                        // unlike the consume and gift-id blocks.
                        uproomRankHtml1.AppendFormat("<img src=\"{0}\"  onerror=\"this.src='http://img7.branora.com/SysHeadPic/Non/n7.png'\" /></a>", HtmlText(upresult2.Rows[j]["livePicurl"]));
                        uproomRankHtml1.AppendFormat("<p><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></p>", upresult2.Rows[j]["idx"], HtmlText(upresult2.Rows[j]["roomName"]));
                        uproomRankHtml1.AppendFormat("<p><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">{0}</a></p></div>", upresult2.Rows[j]["idx"]);
                        break;
                    case 2:
                        uproomRankHtml2.AppendFormat("<div class=\"popBox2\"><span><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">", upresult2.Rows[j]["idx"]);
                        uproomRankHtml2.AppendFormat("<img src=\"{0}\"  onerror=\"this.src='http://img7.branora.com/SysHeadPic/Non/n7.png'\" /></a></span>", HtmlText(upresult2.Rows[j]["livePicurl"]));
                        uproomRankHtml2.AppendFormat("<p><i class=\"nichen\"><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></i>", upresult2.Rows[j]["idx"], HtmlText(upresult2.Rows[j]["roomName"]));
                        uproomRankHtml2.AppendFormat("<i class=\"idname\"><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">{0}</a></i></p></div>", upresult2.Rows[j]["idx"]);
                        break;
                    case 3:
                        uproomRankHtml3.AppendFormat("<div class=\"popBox3\"><span><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">", upresult2.Rows[j]["idx"]);
                        uproomRankHtml3.AppendFormat("<img src=\"{0}\" onerror=\"this.src='http://img7.branora.com/SysHeadPic/Non/n7.png'\" /></a></span>", HtmlText(upresult2.Rows[j]["livePicurl"]));
                        uproomRankHtml3.AppendFormat("<p><i class=\"nichen\"><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></i>", upresult2.Rows[j]["idx"], HtmlText(upresult2.Rows[j]["roomName"]));
                        uproomRankHtml3.AppendFormat("<i class=\"idname\"><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">{0}</a></i></p></div>", upresult2.Rows[j]["idx"]);
                        break;
                }
            }
        }
        // This is empty when no room row has id 1, 2 or 3.
        uproomRank = uproomRankHtml1.ToString() + uproomRankHtml2.ToString() + uproomRankHtml3.ToString();
        #endregion
        //中间栏目更新状态
        DataTable upresult3 = new DataTable();
        // This uses the same day-based cache choice, for the "consumeRank" kind under the
        // upconsumeRank keys.
        if (day == 1 || day == 11 || day == 21)
        {
            if (Cache["rank20110512_upconsumeRank"] == null)
            {
                upresult3 = rank201105.giftRank("up", "consumeRank", 3, "", 0);
                setCache("upconsumeRank", upresult3);
            }
            else
            {
                upresult3 = Cache["rank20110512_upconsumeRank"] as DataTable;

            }
        }
        else
        {
            if (Cache["UpRank20110512_upconsumeRank"] == null)
            {
                upresult3 = rank201105.giftRank("up", "consumeRank", 3, "", 0);
                setCacheUpstate("upconsumeRank", upresult3);
            }
            else
            {
                upresult3 = Cache["UpRank20110512_upconsumeRank"] as DataTable;
            }
        }
        #region--分成三列展示
        StringBuilder upconsumeRankHtml1 = new StringBuilder();
        StringBuilder upconsumeRankHtml2 = new StringBuilder();
        StringBuilder upconsumeRankHtml3 = new StringBuilder();
        if (upresult3 != null && upresult3.Rows.Count > 0)
        {
            for (int j = 0; j < upresult3.Rows.Count; j++)
            {
                // Consume rows supply fromIDX, pic and nickName. Placement by id matches the two
                // blocks above.
                int sid = Convert.ToInt32(upresult3.Rows[j]["id"].ToString());
                switch (sid)
                {
                    case 1:
                        upconsumeRankHtml1.AppendFormat("<div class=\"popBox1\"><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">", upresult3.Rows[j]["fromIDX"]);
                        upconsumeRankHtml1.AppendFormat("<img src=\"http://{0}\"  onerror=\"this.src='http://img7.branora.com/SysHeadPic/Non/n7.png'\" /></a>", HtmlText(upresult3.Rows[j]["pic"]));
                        upconsumeRankHtml1.AppendFormat("<p><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></p>", upresult3.Rows[j]["fromIDX"], HtmlText(upresult3.Rows[j]["nickName"]));
                        upconsumeRankHtml1.AppendFormat("<p><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></p></div>", upresult3.Rows[j]["fromIDX"], upresult3.Rows[j]["fromIDX"]);
                        break;
                    case 2:
                        upconsumeRankHtml2.AppendFormat("<div class=\"popBox2\"><span><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">", upresult3.Rows[j]["fromIDX"]);
                        upconsumeRankHtml2.AppendFormat("<img src=\"http://{0}\"  onerror=\"this.src='http://img7.branora.com/SysHeadPic/Non/n7.png'\" /></a></span>", HtmlText(upresult3.Rows[j]["pic"]));
                        upconsumeRankHtml2.AppendFormat("<p><i class=\"nichen\"><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></i>", upresult3.Rows[j]["fromIDX"], HtmlText(upresult3.Rows[j]["nickName"]));
                        upconsumeRankHtml2.AppendFormat("<i class=\"idname\"><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">{0}</a></i></p></div>", upresult3.Rows[j]["fromIDX"]);
                        break;
                    case 3:
                        upconsumeRankHtml3.AppendFormat("<div class=\"popBox3\"><span><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">", upresult3.Rows[j]["fromIDX"]);
                        upconsumeRankHtml3.AppendFormat("<img src=\"http://{0}\" onerror=\"this.src='http://img7.branora.com/SysHeadPic/Non/n7.png'\" /></a></span>", HtmlText(upresult3.Rows[j]["pic"]));
                        upconsumeRankHtml3.AppendFormat("<p><i class=\"nichen\"><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></i>", upresult3.Rows[j]["fromIDX"], HtmlText(upresult3.Rows[j]["nickName"]));
                        upconsumeRankHtml3.AppendFormat("<i class=\"idname\"><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></i></p></div>", upresult3.Rows[j]["fromIDX"], upresult3.Rows[j]["fromIDX"]);
                        break;
                }
            }
        }
        // Box order is fixed here too, and the result is empty when nothing matched.
        upconsumeRank = upconsumeRankHtml1.ToString() + upconsumeRankHtml2.ToString() + upconsumeRankHtml3.ToString();
        #endregion
        DataTable upresult4 = new DataTable();
        // For the gift-id ranking, the kind is empty, the query gets the whole gift_id_last_star
        // string plus 12, and the results are cached under the upgiftidRank keys with the same
        // day-based choice.
        if (day == 1 || day == 11 || day == 21)
        {
            //中间栏目更新状态
            if (Cache["rank20110512_upgiftidRank"] == null)
            {
                upresult4 = rank201105.giftRank("up", "", 3, gift_id_last_star, 12);
                setCache("upgiftidRank", upresult4);
            }
            else
            {
                upresult4 = Cache["rank20110512_upgiftidRank"] as DataTable;
            }
        }
        else
        {
            //中间栏目更新状态
            if (Cache["UpRank20110512_upgiftidRank"] == null)
            {
                upresult4 = rank201105.giftRank("up", "", 3, gift_id_last_star, 12);
                setCacheUpstate("upgiftidRank", upresult4);
            }
            else
            {
                upresult4 = Cache["UpRank20110512_upgiftidRank"] as DataTable;
            }
        }
        #region--分成三列展示
        // There are twelve builders, one for each gift id in gift_id_last_star. Their suffixes do
        // not match the case order: gift 4 fills upprinthtml46, gift 5 fills upprinthtml45 and
        // gift 102 fills upprinthtml410. The concatenation after the loop therefore sets the
        // display order.
        StringBuilder upprinthtml41 = new StringBuilder();
        StringBuilder upprinthtml42 = new StringBuilder();
        StringBuilder upprinthtml43 = new StringBuilder();
        StringBuilder upprinthtml44 = new StringBuilder();
        StringBuilder upprinthtml45 = new StringBuilder();
        StringBuilder upprinthtml46 = new StringBuilder();
        StringBuilder upprinthtml47 = new StringBuilder();
        StringBuilder upprinthtml48 = new StringBuilder();
        StringBuilder upprinthtml49 = new StringBuilder();
        StringBuilder upprinthtml410 = new StringBuilder();
        StringBuilder upprinthtml411 = new StringBuilder();
        StringBuilder upprinthtml412 = new StringBuilder();
        if (upresult4 != null && upresult4.Rows.Count > 0)
        {
            for (int j = 0; j < upresult4.Rows.Count; j++)
            {
                // Rows are placed by gift_id, not by row position. Gift ids outside the twelve
                // cases reach default and are skipped, and several rows with the same gift_id all
                // append to one cell.
                int sid = Convert.ToInt32(upresult4.Rows[j]["gift_id"].ToString());
                switch (sid)
                {
                    case 1:
                        {
                            // Each case builds one cell: a linked picture at 52 by 41 pixels with
                            // a fallback image on load error, the linked nickname, the num column
                            // followed by a unit word, and the Shows output. Only the extra CSS
                            // class after giftcell and the unit word differ between cases.
                            upprinthtml41.AppendFormat("<div class=\"giftcell\"><b><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">", upresult4.Rows[j]["toidx"]);
                            upprinthtml41.AppendFormat("<img src=\"http://{0}\" style=\"border: 0;width: 52px; height: 41px\" onerror=\"this.src='http://img7.branora.com/SysHeadPic/Non/n7.png'\" /></a></b>", HtmlText(upresult4.Rows[j]["picurl"]));
                            upprinthtml41.AppendFormat("<span class=\"xm\"><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></span>", upresult4.Rows[j]["toidx"], HtmlText(upresult4.Rows[j]["nickName"]));
                            // Gift 1 converts num with ToString() before formatting, while the
                            // other cases pass the object; AppendFormat produces the same text for
                            // both.
                            upprinthtml41.AppendFormat("<span class=\"sl\">数量:{0}朵</span>", upresult4.Rows[j]["num"].ToString());
                            // Shows runs for every rendered row and calls
                            // Mail.Select_MemberStateOfStar each time; its output is not part of
                            // the cached table, so it is recomputed on every request.
                            upprinthtml41.AppendFormat("<span class=\"zx\">周星: {0}</span></div>", Shows(upresult4.Rows[j]["toidx"].ToString(), upresult4.Rows[j]["gift_id"].ToString()));
                        }
                        break;
                    case 2:
                        {
                            upprinthtml42.AppendFormat("<div class=\"giftcell giftapplause\"><b><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">", upresult4.Rows[j]["toidx"]);
                            upprinthtml42.AppendFormat("<img src=\"http://{0}\" style=\"border: 0;width: 52px; height: 41px\" onerror=\"this.src='http://img7.branora.com/SysHeadPic/Non/n7.png'\" /></a></b>", HtmlText(upresult4.Rows[j]["picurl"]));
                            upprinthtml42.AppendFormat("<span class=\"xm\"><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></span>", upresult4.Rows[j]["toidx"], HtmlText(upresult4.Rows[j]["nickName"]));
                            upprinthtml42.AppendFormat("<span class=\"sl\">数量：{0}个</span>", upresult4.Rows[j]["num"]);
                            upprinthtml42.AppendFormat("<span class=\"zx\">周星: {0}</span></div>", Shows(upresult4.Rows[j]["toidx"].ToString(), upresult4.Rows[j]["gift_id"].ToString()));
                        }
                        break;
                    case 21:
                        {
                            upprinthtml43.AppendFormat("<div class=\"giftcell  giftcrane\"><b><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">", upresult4.Rows[j]["toidx"]);
                            upprinthtml43.AppendFormat("<img src=\"http://{0}\" style=\"border: 0;width: 52px; height: 41px\" onerror=\"this.src='http://img7.branora.com/SysHeadPic/Non/n7.png'\" /></a></b>", HtmlText(upresult4.Rows[j]["picurl"]));
                            upprinthtml43.AppendFormat("<span class=\"xm\"><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></span>", upresult4.Rows[j]["toidx"], HtmlText(upresult4.Rows[j]["nickName"]));
                            upprinthtml43.AppendFormat("<span class=\"sl\">数量：{0}只</span>", upresult4.Rows[j]["num"]);
                            upprinthtml43.AppendFormat("<span class=\"zx\">周星: {0}</span></div>", Shows(upresult4.Rows[j]["toidx"].ToString(), upresult4.Rows[j]["gift_id"].ToString()));
                        }
                        break;
                    case 3:
                        {
                            upprinthtml44.AppendFormat("<div class=\"giftcell  giftbangbt\"><b><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">", upresult4.Rows[j]["toidx"]);
                            upprinthtml44.AppendFormat("<img src=\"http://{0}\" style=\"border: 0;width: 52px; height: 41px\" onerror=\"this.src='http://img7.branora.com/SysHeadPic/Non/n7.png'\" /></a></b>", HtmlText(upresult4.Rows[j]["picurl"]));
                            upprinthtml44.AppendFormat("<span class=\"xm\"><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></span>", upresult4.Rows[j]["toidx"], HtmlText(upresult4.Rows[j]["nickName"]));
                            upprinthtml44.AppendFormat("<span class=\"sl\">数量：{0}根</span>", upresult4.Rows[j]["num"]);
                            upprinthtml44.AppendFormat("<span class=\"zx\">周星: {0}</span></div>", Shows(upresult4.Rows[j]["toidx"].ToString(), upresult4.Rows[j]["gift_id"].ToString()));
                        }
                        break;
                    case 4:
                        {
                            upprinthtml46.AppendFormat("<div class=\"giftcell giftrose\"><b><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">", upresult4.Rows[j]["toidx"]);
                            upprinthtml46.AppendFormat("<img src=\"http://{0}\" style=\"border: 0;width: 52px; height: 41px\" onerror=\"this.src='http://img7.branora.com/SysHeadPic/Non/n7.png'\" /></a></b>", HtmlText(upresult4.Rows[j]["picurl"]));
                            upprinthtml46.AppendFormat("<span class=\"xm\"><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></span>", upresult4.Rows[j]["toidx"], HtmlText(upresult4.Rows[j]["nickName"]));
                            upprinthtml46.AppendFormat("<span class=\"sl\">数量：{0}朵</span>", upresult4.Rows[j]["num"]);
                            upprinthtml46.AppendFormat("<span class=\"zx\">周星: {0}</span></div>", Shows(upresult4.Rows[j]["toidx"].ToString(), upresult4.Rows[j]["gift_id"].ToString()));
                        }
                        break;
                    case 5:
                        {
                            upprinthtml45.AppendFormat("<div class=\"giftcell giftbeer\"><b><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">", upresult4.Rows[j]["toidx"]);
                            upprinthtml45.AppendFormat("<img src=\"http://{0}\" style=\"border: 0;width: 52px; height: 41px\" onerror=\"this.src='http://img7.branora.com/SysHeadPic/Non/n7.png'\" /></a></b>", HtmlText(upresult4.Rows[j]["picurl"]));
                            upprinthtml45.AppendFormat("<span class=\"xm\"><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></span>", upresult4.Rows[j]["toidx"], HtmlText(upresult4.Rows[j]["nickName"]));
                            upprinthtml45.AppendFormat("<span class=\"sl\">数量：{0}瓶</span>", upresult4.Rows[j]["num"]);
                            upprinthtml45.AppendFormat("<span class=\"zx\">周星: {0}</span></div>", Shows(upresult4.Rows[j]["toidx"].ToString(), upresult4.Rows[j]["gift_id"].ToString()));
                        }
                        break;
                    case 102:
                        {
                            upprinthtml410.AppendFormat("<div class=\"giftcell giftchocolat\"><b><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">", upresult4.Rows[j]["toidx"]);
                            upprinthtml410.AppendFormat("<img src=\"http://{0}\" style=\"border: 0;width: 52px; height: 41px\" onerror=\"this.src='http://img7.branora.com/SysHeadPic/Non/n7.png'\" /></a></b>", HtmlText(upresult4.Rows[j]["picurl"]));
                            upprinthtml410.AppendFormat("<span class=\"xm\"><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></span>", upresult4.Rows[j]["toidx"], HtmlText(upresult4.Rows[j]["nickName"]));
                            upprinthtml410.AppendFormat("<span class=\"sl\">数量：{0}盒</span>", upresult4.Rows[j]["num"]);
                            upprinthtml410.AppendFormat("<span class=\"zx\">周星: {0}</span></div>", Shows(upresult4.Rows[j]["toidx"].ToString(), upresult4.Rows[j]["gift_id"].ToString()));
                        }
                        break;

                    case 8:
                        {
                            upprinthtml47.AppendFormat("<div class=\"giftcell  giftlip\"><b><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">", upresult4.Rows[j]["toidx"]);
                            upprinthtml47.AppendFormat("<img src=\"http://{0}\" style=\"border: 0;width: 52px; height: 41px\" onerror=\"this.src='http://img7.branora.com/SysHeadPic/Non/n7.png'\" /></a></b>", HtmlText(upresult4.Rows[j]["picurl"]));
                            upprinthtml47.AppendFormat("<span class=\"xm\"><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></span>", upresult4.Rows[j]["toidx"], HtmlText(upresult4.Rows[j]["nickName"]));
                            upprinthtml47.AppendFormat("<span class=\"sl\">数量：{0}个</span>", upresult4.Rows[j]["num"]);
                            upprinthtml47.AppendFormat("<span class=\"zx\">周星: {0}</span></div>", Shows(upresult4.Rows[j]["toidx"].ToString(), upresult4.Rows[j]["gift_id"].ToString()));
                        }
                        break;
                    case 9:
                        {
                            upprinthtml48.AppendFormat("<div class=\"giftcell giftcow\"><b><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">", upresult4.Rows[j]["toidx"]);
                            upprinthtml48.AppendFormat("<img src=\"http://{0}\" style=\"border: 0;width: 52px; height: 41px\" onerror=\"this.src='http://img7.branora.com/SysHeadPic/Non/n7.png'\" /></a></b>", HtmlText(upresult4.Rows[j]["picurl"]));
                            upprinthtml48.AppendFormat("<span class=\"xm\"><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></span>", upresult4.Rows[j]["toidx"], HtmlText(upresult4.Rows[j]["nickName"]));
                            upprinthtml48.AppendFormat("<span class=\"sl\">数量：{0}只</span>", upresult4.Rows[j]["num"]);
                            upprinthtml48.AppendFormat("<span class=\"zx\">周星: {0}</span></div>", Shows(upresult4.Rows[j]["toidx"].ToString(), upresult4.Rows[j]["gift_id"].ToString()));
                        }
                        break;
                    case 19:
                        {
                            upprinthtml412.AppendFormat("<div class=\"giftcell giftcake\"><b><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">", upresult4.Rows[j]["toidx"]);
                            upprinthtml412.AppendFormat("<img src=\"http://{0}\" style=\"border: 0;width: 52px; height: 41px\" onerror=\"this.src='http://img7.branora.com/SysHeadPic/Non/n7.png'\" /></a></b>", HtmlText(upresult4.Rows[j]["picurl"]));
                            upprinthtml412.AppendFormat("<span class=\"xm\"><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></span>", upresult4.Rows[j]["toidx"], HtmlText(upresult4.Rows[j]["nickName"]));
                            upprinthtml412.AppendFormat("<span class=\"sl\">数量：{0}块</span>", upresult4.Rows[j]["num"]);
                            upprinthtml412.AppendFormat("<span class=\"zx\">周星: {0}</span></div>", Shows(upresult4.Rows[j]["toidx"].ToString(), upresult4.Rows[j]["gift_id"].ToString()));
                        }
                        break;
                    case 35:
                        {
                            upprinthtml49.AppendFormat("<div class=\"giftcell giftcar\"><b><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">", upresult4.Rows[j]["toidx"]);
                            upprinthtml49.AppendFormat("<img src=\"http://{0}\" style=\"border: 0;width: 52px; height: 41px\" onerror=\"this.src='http://img7.branora.com/SysHeadPic/Non/n7.png'\" /></a></b>", HtmlText(upresult4.Rows[j]["picurl"]));
                            upprinthtml49.AppendFormat("<span class=\"xm\"><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></span>", upresult4.Rows[j]["toidx"], HtmlText(upresult4.Rows[j]["nickName"]));
                            upprinthtml49.AppendFormat("<span class=\"sl\">数量：{0}辆</span>", upresult4.Rows[j]["num"]);
                            upprinthtml49.AppendFormat("<span class=\"zx\">周星: {0}</span></div>", Shows(upresult4.Rows[j]["toidx"].ToString(), upresult4.Rows[j]["gift_id"].ToString()));
                        }
                        break;
                    case 37:
                        {
                            upprinthtml411.AppendFormat("<div class=\"giftcell giftwawa\"><b><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">", upresult4.Rows[j]["toidx"]);
                            upprinthtml411.AppendFormat("<img src=\"http://{0}\" style=\"border: 0;width: 52px; height: 41px\" onerror=\"this.src='http://img7.branora.com/SysHeadPic/Non/n7.png'\" /></a></b>", HtmlText(upresult4.Rows[j]["picurl"]));
                            upprinthtml411.AppendFormat("<span class=\"xm\"><a href=\"http://ok.jalvabex.com.cn/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></span>", upresult4.Rows[j]["toidx"], HtmlText(upresult4.Rows[j]["nickName"]));
                            upprinthtml411.AppendFormat("<span class=\"sl\">数量：{0}个</span>", upresult4.Rows[j]["num"]);
                            upprinthtml411.AppendFormat("<span class=\"zx\">周星: {0}</span></div>", Shows(upresult4.Rows[j]["toidx"].ToString(), upresult4.Rows[j]["gift_id"].ToString()));
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        // Display order is gifts 1, 2, 4, 9, 5, 19, 8, 21, 3, 35, 37, 102, which matches neither
        // gift_id_last_star nor the case order above; moving a cell means editing this line.
        strTop1Rank = upprinthtml41.ToString() + upprinthtml42.ToString() + upprinthtml46.ToString() + upprinthtml48.ToString() + upprinthtml45.ToString() + upprinthtml412.ToString() + upprinthtml47.ToString() + upprinthtml43.ToString() + upprinthtml44.ToString() + upprinthtml49.ToString() + upprinthtml411.ToString() + upprinthtml410.ToString();
        #endregion
        // The three "now" rankings always use the five-minute prefix, whatever the day, and ask
        // for six rows each with no gift list.
        DataTable nowresult = new DataTable();
        //当前更新状态
        if (Cache["rank20110512_nowgiftRank"] == null)
        {
            nowresult = rank201105.giftRank("now", "giftRank", 6, "", 0);
            setCache("nowgiftRank", nowresult);
        }
        else
        {
            nowresult = Cache["rank20110512_nowgiftRank"] as DataTable;
        }

        // The table is bound right after it is read, so the templates of giftRank read its columns
        // directly.
        giftRank.DataSource = nowresult;
        giftRank.DataBind();
        DataTable nowresult2 = new DataTable();
        //当前更新状态
        if (Cache["rank20110512_nowromRank"] == null)
        {
            // The cache name is spelled nowromRank, like the control, not roomRank; the read key
            // above uses the same spelling, so a change must touch both.
            nowresult2 = rank201105.giftRank("now", "roomRank", 6, "", 0);
            setCache("nowromRank", nowresult2);
        }
        else
        {
            nowresult2 = Cache["rank20110512_nowromRank"] as DataTable;
        }

        romRank.DataSource = nowresult2;
        romRank.DataBind();
        DataTable nowresult3 = new DataTable();
        //当前更新状态
        if (Cache["rank20110512_nowconsumeRank"] == null)
        {
            // The consume ranking follows the same read-or-fetch-then-cache order before binding
            // to consumeRank.
            nowresult3 = rank201105.giftRank("now", "consumeRank", 6, "", 0);
            setCache("nowconsumeRank", nowresult3);
        }
        else
        {
            nowresult3 = Cache["rank20110512_nowconsumeRank"] as DataTable;
        }

        consumeRank.DataSource = nowresult3;
        consumeRank.DataBind();

    }

    /// <summary>
    /// Builds the streak images for one member and gift. It reads the first row returned by
    /// Mail.Select_MemberStateOfStar: idxstate gives how many weekly counts to check (default 1
    /// when no row comes back), and giftCountStr is a comma-separated list of those counts. Each
    /// checked count that reaches checkGiftBase's threshold adds one image and raises hjb. The {0}
    /// placeholders are filled with hjb only at the end, so every image carries the final total,
    /// not its own place in the run.
    /// </summary>
    public string Shows(string idx, string giftid)
    {
        string html = string.Empty;
        // int.Parse throws if idx or giftid is not an integer; GetRank passes the row's toidx and
        // gift_id text.
        DataTable resultStat = Mail.Select_MemberStateOfStar(int.Parse(idx), int.Parse(giftid));
        int countConWeekStar = 1;
        string giftCountStr = string.Empty;
        if (resultStat != null && resultStat.Rows.Count > 0)
        {
            //连续周星的数量
            countConWeekStar = Convert.ToInt32(resultStat.Rows[0]["idxstate"].ToString());
            //连续每周获得礼物的数量
            giftCountStr = resultStat.Rows[0]["giftCountStr"] != null ? resultStat.Rows[0]["giftCountStr"].ToString() : string.Empty;
        }
        //周星获得的小奖杯
        int hjb = 0;
        // Images are built only when a comma appears after the first character. A single count
        // with no comma, an empty string, or a list starting with a comma returns an empty result,
        // even if that one count would pass.
        if (giftCountStr.IndexOf(",") > 0)
        {
            string[] strgift = giftCountStr.Split(',');
            // The loop checks entries from index idxstate - 1 down to 0 and indexes strgift
            // directly, so idxstate must not exceed the number of entries. A zero or negative
            // idxstate checks nothing.
            for (int wx = countConWeekStar; wx > 0; wx--)
            {
                //判断这个是否上周。还要做礼物数量的判断。
                #region
                if (checkGiftBase(int.Parse(giftid), int.Parse(strgift[wx - 1])))
                {
                    // The {0} stays literal in alt and title until string.Format at the return
                    // replaces it; html must hold no other braces or that Format call throws.
                    html += "<img src='http://sr.ok.jalvabex.com.cn/images/rank2011/jiangbei.gif' alt=\"{0}连冠\" title=\"{0}连冠\" />";
                    hjb++;
                }
                #endregion
            }
        }
        // With no images, html is empty and Format returns an empty string, so the cell shows only
        // its label.
        return string.Format(html, hjb);
    }
    /// <summary>
    /// 检查礼物数量是否滿足条件
    /// </summary>
    /// <param name="giftId"></param>
    /// <param name="giftCount"></param>
    /// <returns></returns>
    private bool checkGiftBase(int giftId, int giftCount)
    {
        bool reult = false;
        string[] gift_id_last_starList = gift_id_last_star.Split(',');
        string[] gift_rank_base_numList;
        // Convert.ToDateTime parses the literal with the current culture, and DateTime.Now is
        // local server time, so the switch happens at local midnight on the server.
        if (System.DateTime.Now < System.Convert.ToDateTime("2011-06-11"))
        {
            gift_rank_base_numList = gift_rank_base_num.Split(',');
        }
        else
        {
            gift_rank_base_numList = gift_rank_base_num2.Split(',');
        }
        // Bounding by both lengths keeps the loop inside the shorter list if the two ever differ
        // in length. break stops at the first matching id, so a duplicate id later in the list
        // would never be used.
        for (int i = 0; i < gift_id_last_starList.Length && i < gift_rank_base_numList.Length; i++)
        {
            // int.Parse throws on any list entry that is not an integer, including an empty entry
            // from a doubled comma.
            if (int.Parse(gift_id_last_starList[i]).Equals(giftId))
            {
                if (int.Parse(gift_rank_base_numList[i]) <= giftCount)
                    reult = true;
                else
                    reult = false;
                break;
            }
        }
        return reult;
    }

    /// <summary>
    /// Convert.ToString returns an empty string for null and DBNull and the value's text otherwise,
    /// and HtmlEncode then escapes characters such as &lt;, &gt;, &amp; and quotes so the value
    /// stays literal text inside the element or attribute.
    /// </summary>
    private static string HtmlText(object value)
    {
        return HttpUtility.HtmlEncode(Convert.ToString(value));
    }
}
