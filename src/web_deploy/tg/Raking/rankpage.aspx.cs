/*
 * Builds a ranking page. On each load, GetRank reads seven ranking tables from
 * rank201105.giftRank, each kept in the ASP.NET application cache for five minutes under a
 * "rank20110512_" key. The three last-week rankings and the per-gift list are turned into HTML
 * strings in public fields. The three this-week tables are bound to the giftRank, romRank and
 * consumeRank controls. For each per-gift row, Shows queries Mail.Select_MemberStateOfStar and
 * tests past counts against per-gift thresholds in checkGiftBase to decide how many trophy images
 * to emit. Text from the data passes through Enc, which HTML-encodes it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Common;
using System.Data.SqlClient;
using System.Text;
using Facade;
using DataAccess;

public partial class Tg_Raking_rankpage : System.Web.UI.Page
{
    public string strThreeRank = string.Empty;
    /// <summary>
    /// HTML for the last-week per-gift list, assembled at the end of that block in GetRank in a
    /// fixed gift order.
    /// </summary>
    public string strTop1Rank = string.Empty;
    /// <summary>
    /// HTML for the last-week giftRank table: entries for ids 1, 2 and 3, in that order.
    /// </summary>
    public string upgiftRank = string.Empty;
    /// <summary>
    /// HTML for the last-week roomRank table, built the same way from room columns.
    /// </summary>
    public string uproomRank = string.Empty;
    /// <summary>
    /// HTML for the last-week consumeRank table, built from the sender columns.
    /// </summary>
    public string upconsumeRank = string.Empty;
    /// <summary>
    /// Gift ids, paired by position with gift_rank_base_num in checkGiftBase. The same string goes
    /// to giftRank with a count of 12, which matches its twelve entries. Changing the order here
    /// without changing the other list breaks the pairing.
    /// </summary>
    string gift_id_last_star = "1,2,3,4,5,8,9,21,35,37,19,102";
    /// <summary>
    /// Base counts, one per gift id in gift_id_last_star at the same index. For example, gift 4 is
    /// the fourth id, so its base is the fourth value, 45000. Gift 35 is the ninth id and maps to
    /// 400.
    /// </summary>
    string gift_rank_base_num = "66666,66666,66666,45000,45000,20000,66666,45000,400,400,25000,66666";
    /// <summary>
    /// Runs on every request, postbacks included, so the rankings are rebuilt and the controls
    /// rebound each time.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        GetRank();
    }
    /// <summary>
    /// Stores a table under "rank20110512_" plus cacheName, only when that key is absent, so the
    /// first insert wins until it expires. The prefix must match the literal keys read in GetRank.
    /// </summary>
    private void setCache(string cacheName, DataTable sourceData)
    {
        #region memoryCache
        // For example, "upgiftRank" becomes "rank20110512_upgiftRank", the exact key checked in
        // the first block of GetRank.
        string key_mc = "rank20110512_" + cacheName;
        if (this.Cache[key_mc] == null)
        {
            // Absolute expiry five minutes from insertion with no sliding, so reads do not extend
            // the entry's life. After expiry the next request queries again.
            this.Cache.Insert(key_mc, sourceData, null,
                DateTime.Now.AddMinutes(5), System.Web.Caching.Cache.NoSlidingExpiration);
        }
        #endregion
    }
    /// <summary>
    /// Seven blocks follow the same pattern: check the cache key, query and cache on a miss,
    /// otherwise cast the cached table. Each block then renders its table or binds it to a control.
    /// The first argument to giftRank is "up" for the four last-week blocks and "now" for the three
    /// this-week blocks. The third argument is 3 and 6 respectively.
    /// </summary>
    private void GetRank()
    {
        #region 上周星座魅力榜
        // This empty table is replaced in both branches below.
        DataTable updt = new DataTable();
        // The check and the read are two separate cache lookups. If the entry expires between
        // them, updt becomes null, and the null test before rendering then yields an empty string.
        if (Cache["rank20110512_upgiftRank"] == null)
        {
            #region Cache中不存在，则用查询后的结果数据
            // On a miss the result is cached whatever it contains, so an empty table is also
            // served from the cache for five minutes.
            updt = rank201105.giftRank("up", "giftRank", 3, "", 0);
            setCache("upgiftRank", updt);
            #endregion
        }
        else
        {
            #region Cache中存在数据，则用Cache的数据填充控件
            updt = (DataTable)Cache["rank20110512_upgiftRank"];
            #endregion
        }
        StringBuilder uponesb = new StringBuilder();
        StringBuilder uptwosb = new StringBuilder();
        StringBuilder upthreesb = new StringBuilder();
        // A null or empty table leaves all three builders empty, so upgiftRank ends up as an empty
        // string.
        if (updt != null && updt.Rows.Count > 0)
        {
            // Each row goes into a builder chosen by its "id" column, so the output always runs 1,
            // 2, 3 whatever the row order. Other ids are dropped, and a repeated id appends twice.
            // A non-numeric "id" makes Convert.ToInt32 throw.
            for (int i = 0; i < updt.Rows.Count; i++)
            {
                switch (Convert.ToInt32(updt.Rows[i]["id"].ToString()))
                {
                    case 1:
                        // Position 1 uses popBox1 with no span wrapper. Positions 2 and 3 use
                        // popBox2/popBox3 inside a span, with nichen/idname markup.
                        uponesb.AppendFormat("<div class=\"popBox1\"><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">", updt.Rows[i]["toidx"]);
                        // haibaourl is used as the full image source. The onerror handler swaps in
                        // a default picture when it fails to load.
                        uponesb.AppendFormat("<img src=\"{0}\"  onerror=\"this.src='http://img7.media.example/SysHeadPic/Non/n7.png'\" /></a>", Enc(updt.Rows[i]["haibaourl"]));
                        uponesb.AppendFormat("<p><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></p>", updt.Rows[i]["toidx"], Enc(updt.Rows[i]["nickName"]));
                        uponesb.AppendFormat("<p><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">{0}</a></p></div>", updt.Rows[i]["toidx"]);
                        break;
                    case 2:
                        uptwosb.AppendFormat("<div class=\"popBox2\"><span><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">", updt.Rows[i]["toidx"]);
                        uptwosb.AppendFormat("<img src=\"{0}\"  onerror=\"this.src='http://img7.media.example/SysHeadPic/Non/n7.png'\" /></a></span>", Enc(updt.Rows[i]["haibaourl"]));
                        uptwosb.AppendFormat("<p><i class=\"nichen\"><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></i>", updt.Rows[i]["toidx"], Enc(updt.Rows[i]["nickName"]));
                        uptwosb.AppendFormat("<i class=\"idname\"><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">{0}</a></i></p></div>", updt.Rows[i]["toidx"]);
                        break;
                    case 3:
                        upthreesb.AppendFormat("<div class=\"popBox3\"><span><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">", updt.Rows[i]["toidx"]);
                        upthreesb.AppendFormat("<img src=\"{0}\"  onerror=\"this.src='http://img7.media.example/SysHeadPic/Non/n7.png'\" /></a></span>", Enc(updt.Rows[i]["haibaourl"]));
                        upthreesb.AppendFormat("<p><i class=\"nichen\"><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></i>", updt.Rows[i]["toidx"], Enc(updt.Rows[i]["nickName"]));
                        upthreesb.AppendFormat("<i class=\"idname\"><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">{0}</a></i></p></div>", updt.Rows[i]["toidx"]);
                        break;
                    default:
                        break;
                }
            }
        }

        // Concatenation fixes the visual order to position 1, then 2, then 3.
        upgiftRank = uponesb.ToString() + uptwosb.ToString() + upthreesb.ToString();
        #endregion

        #region 上周星座推广榜
        DataTable updt1 = new DataTable();
        if (Cache["rank20110512_uproomRank"] == null)
        {
            #region Cache中不存在，则用查询后的结果数据

            // Same call as the gift block but with the "roomRank" type. Its rows supply idx,
            // livePicurl and roomName instead of toidx, haibaourl and nickName.
            updt1 = rank201105.giftRank("up", "roomRank", 3, "", 0);
            setCache("uproomRank", updt1);
            #endregion
        }
        else
        {
            #region Cache中存在数据，则用Cache的数据填充控件
            updt1 = (DataTable)Cache["rank20110512_uproomRank"];
            #endregion
        }

        StringBuilder onesb = new StringBuilder();
        StringBuilder twosb = new StringBuilder();
        StringBuilder threesb = new StringBuilder();
        if (updt1 != null && updt1.Rows.Count > 0)
        {
            for (int i = 0; i < updt1.Rows.Count; i++)
            {
                // Same dispatch on "id" as the gift block; ids other than 1 to 3 are ignored.
                switch (Convert.ToInt32(updt1.Rows[i]["id"].ToString()))
                {
                    case 1:
                        onesb.AppendFormat("<div class=\"popBox1\"><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">", updt1.Rows[i]["idx"]);
                        onesb.AppendFormat("<img src=\"{0}\"  onerror=\"this.src='http://img7.media.example/SysHeadPic/Non/n7.png'\" /></a>", Enc(updt1.Rows[i]["livePicurl"]));
                        onesb.AppendFormat("<p><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></p>", updt1.Rows[i]["idx"], Enc(updt1.Rows[i]["roomName"]));
                        onesb.AppendFormat("<p><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">{0}</a></p></div>", updt1.Rows[i]["idx"]);
                        break;
                    case 2:
                        twosb.AppendFormat("<div class=\"popBox2\"><span><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">", updt1.Rows[i]["idx"]);
                        twosb.AppendFormat("<img src=\"{0}\"  onerror=\"this.src='http://img7.media.example/SysHeadPic/Non/n7.png'\" /></a></span>", Enc(updt1.Rows[i]["livePicurl"]));
                        twosb.AppendFormat("<p><i class=\"nichen\"><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></i>", updt1.Rows[i]["idx"], Enc(updt1.Rows[i]["roomName"]));
                        twosb.AppendFormat("<i class=\"idname\"><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">{0}</a></i></p></div>", updt1.Rows[i]["idx"]);
                        break;
                    case 3:
                        threesb.AppendFormat("<div class=\"popBox3\"><span><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">", updt1.Rows[i]["idx"]);
                        threesb.AppendFormat("<img src=\"{0}\" onerror=\"this.src='http://img7.media.example/SysHeadPic/Non/n7.png'\" /></a></span>", Enc(updt1.Rows[i]["livePicurl"]));
                        threesb.AppendFormat("<p><i class=\"nichen\"><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></i>", updt1.Rows[i]["idx"], Enc(updt1.Rows[i]["roomName"]));
                        threesb.AppendFormat("<i class=\"idname\"><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">{0}</a></i></p></div>", updt1.Rows[i]["idx"]);
                        break;
                    default:
                        break;
                }
            }
        }
        // Built the same way as upgiftRank; empty when updt1 is null or has no rows.
        uproomRank = onesb.ToString() + twosb.ToString() + threesb.ToString();

        #endregion

        #region 上周星座富豪榜
        DataTable updt2 = new DataTable();
        if (Cache["rank20110512_upconsumeRank"] == null)
        {
            #region Cache中不存在，则用查询后的结果数据

            // Rows from "consumeRank" supply fromIDX, pic and nickName.
            updt2 = rank201105.giftRank("up", "consumeRank", 3, "", 0);
            setCache("upconsumeRank", updt2);
            #endregion
        }
        else
        {
            #region Cache中存在数据，则用Cache的数据填充控件
            updt2 = (DataTable)Cache["rank20110512_upconsumeRank"];
            #endregion
        }
        StringBuilder upconesb = new StringBuilder();
        StringBuilder uptcwosb = new StringBuilder();
        StringBuilder upthreesb1 = new StringBuilder();
        if (updt2 != null && updt2.Rows.Count > 0)
        {
            for (int i = 0; i < updt2.Rows.Count; i++)
            {
                // Same positional dispatch as the other two last-week blocks.
                switch (Convert.ToInt32(updt2.Rows[i]["id"].ToString()))
                {
                    case 1:
                        upconesb.AppendFormat("<div class=\"popBox1\"><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">", updt2.Rows[i]["fromIDX"]);
                        upconesb.AppendFormat("<img src=\"http://{0}\"  onerror=\"this.src='http://img7.media.example/SysHeadPic/Non/n7.png'\" /></a>", Enc(updt2.Rows[i]["pic"]));
                        upconesb.AppendFormat("<p><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></p>", updt2.Rows[i]["fromIDX"], Enc(updt2.Rows[i]["nickName"]));
                        // The second placeholder receives the same fromIDX value, so the output
                        // equals the {0}-only form used in the other blocks.
                        upconesb.AppendFormat("<p><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></p></div>", updt2.Rows[i]["fromIDX"], updt2.Rows[i]["fromIDX"]);
                        break;
                    case 2:
                        uptcwosb.AppendFormat("<div class=\"popBox2\"><span><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">", updt2.Rows[i]["fromIDX"]);
                        uptcwosb.AppendFormat("<img src=\"http://{0}\"  onerror=\"this.src='http://img7.media.example/SysHeadPic/Non/n7.png'\" /></a></span>", Enc(updt2.Rows[i]["pic"]));
                        uptcwosb.AppendFormat("<p><i class=\"nichen\"><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></i>", updt2.Rows[i]["fromIDX"], Enc(updt2.Rows[i]["nickName"]));
                        uptcwosb.AppendFormat("<i class=\"idname\"><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">{0}</a></i></p></div>", updt2.Rows[i]["fromIDX"]);
                        break;
                    case 3:
                        upthreesb1.AppendFormat("<div class=\"popBox3\"><span><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">", updt2.Rows[i]["fromIDX"]);
                        upthreesb1.AppendFormat("<img src=\"http://{0}\" onerror=\"this.src='http://img7.media.example/SysHeadPic/Non/n7.png'\" /></a></span>", Enc(updt2.Rows[i]["pic"]));
                        upthreesb1.AppendFormat("<p><i class=\"nichen\"><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></i>", updt2.Rows[i]["fromIDX"], Enc(updt2.Rows[i]["nickName"]));
                        upthreesb1.AppendFormat("<i class=\"idname\"><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></i></p></div>", updt2.Rows[i]["fromIDX"], updt2.Rows[i]["fromIDX"]);
                        break;
                    default:
                        break;
                }
            }
        }

        // Concatenated in position order 1, 2, 3.
        upconsumeRank = upconesb.ToString() + uptcwosb.ToString() + upthreesb1.ToString();
        #endregion

        #region 上周明星TOP榜
        DataTable updt3 = new DataTable();
        if (Cache["rank20110512_upgiftidRank"] == null)
        {
            #region Cache中不存在，则用查询后的结果数据

            // Passes the gift id list and 12 with an empty type string. The cached result is
            // stored under "upgiftidRank".
            updt3 = rank201105.giftRank("up", "", 3, gift_id_last_star, 12);
            setCache("upgiftidRank", updt3);
            #endregion
        }
        else
        {
            #region Cache中存在数据，则用Cache的数据填充控件
            updt3 = (DataTable)Cache["rank20110512_upgiftidRank"];
            #endregion
        }
        // One builder per gift id in gift_id_last_star, twelve in all. They are concatenated in a
        // different order from the ids further down.
        StringBuilder sbleft = new StringBuilder();
        StringBuilder sbleft1 = new StringBuilder();
        StringBuilder sbleft2 = new StringBuilder();
        StringBuilder sbleft3 = new StringBuilder();
        StringBuilder sbleft4 = new StringBuilder();
        StringBuilder sbleft5 = new StringBuilder();
        StringBuilder sbleft6 = new StringBuilder();
        StringBuilder sbleft7 = new StringBuilder();
        StringBuilder sbleft8 = new StringBuilder();
        StringBuilder sbleft9 = new StringBuilder();
        StringBuilder sbleft10 = new StringBuilder();
        StringBuilder sbleft11 = new StringBuilder();
        if (updt3 != null && updt3.Rows.Count > 0)
        {
            for (int i = 0; i < updt3.Rows.Count; i++)
            {
                // The gift_id column picks the builder. Ids up to 21 go to the first switch and
                // larger ones to the second, which behaves like a single switch. Ids not in the
                // list produce nothing.
                int temp = Convert.ToInt32(updt3.Rows[i]["gift_id"].ToString());
                if (temp <= 21)
                    switch (temp)
                    {
                        case 1:
                            sbleft.AppendFormat("<div class=\"giftcell\"><b><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">", updt3.Rows[i]["toidx"]);
                            sbleft.AppendFormat("<img src=\"http://{0}\" style=\"border: 0;width: 52px; height: 41px\" onerror=\"this.src='http://img7.media.example/SysHeadPic/Non/n7.png'\" /></a></b>", Enc(updt3.Rows[i]["picurl"]));
                            sbleft.AppendFormat("<span class=\"xm\"><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></span>", updt3.Rows[i]["toidx"], Enc(updt3.Rows[i]["nickName"]));
                            // Shows runs its own database query for every row. Its result is not
                            // cached, so these queries run on every load even when updt3 came from
                            // the cache.
                            sbleft.AppendFormat("<span class=\"zx\">周星: {0}</span></div>", Shows(updt3.Rows[i]["toidx"].ToString(), updt3.Rows[i]["gift_id"].ToString()));
                            break;
                        case 2:
                            sbleft1.AppendFormat("<div class=\"giftcell giftapplause\"><b><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">", updt3.Rows[i]["toidx"]);
                            sbleft1.AppendFormat("<img src=\"http://{0}\" style=\"border: 0;width: 52px; height: 41px\" onerror=\"this.src='http://img7.media.example/SysHeadPic/Non/n7.png'\" /></a></b>", Enc(updt3.Rows[i]["picurl"]));
                            sbleft1.AppendFormat("<span class=\"xm\"><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></span>", updt3.Rows[i]["toidx"], Enc(updt3.Rows[i]["nickName"]));
                            sbleft1.AppendFormat("<span class=\"zx\">周星: {0}</span></div>", Shows(updt3.Rows[i]["toidx"].ToString(), updt3.Rows[i]["gift_id"].ToString()));
                            break;
                        case 3:
                            sbleft2.AppendFormat("<div class=\"giftcell  giftbangbt\"><b><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">", updt3.Rows[i]["toidx"]);
                            sbleft2.AppendFormat("<img src=\"http://{0}\" style=\"border: 0;width: 52px; height: 41px\" onerror=\"this.src='http://img7.media.example/SysHeadPic/Non/n7.png'\" /></a></b>", Enc(updt3.Rows[i]["picurl"]));
                            sbleft2.AppendFormat("<span class=\"xm\"><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></span>", updt3.Rows[i]["toidx"], Enc(updt3.Rows[i]["nickName"]));
                            sbleft2.AppendFormat("<span class=\"zx\">周星: {0}</span></div>", Shows(updt3.Rows[i]["toidx"].ToString(), updt3.Rows[i]["gift_id"].ToString()));
                            break;
                        case 4:
                            sbleft3.AppendFormat("<div class=\"giftcell giftrose\"><b><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">", updt3.Rows[i]["toidx"]);
                            sbleft3.AppendFormat("<img src=\"http://{0}\" style=\"border: 0;width: 52px; height: 41px\" onerror=\"this.src='http://img7.media.example/SysHeadPic/Non/n7.png'\" /></a></b>", Enc(updt3.Rows[i]["picurl"]));
                            sbleft3.AppendFormat("<span class=\"xm\"><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></span>", updt3.Rows[i]["toidx"], Enc(updt3.Rows[i]["nickName"]));
                            sbleft3.AppendFormat("<span class=\"zx\">周星: {0}</span></div>", Shows(updt3.Rows[i]["toidx"].ToString(), updt3.Rows[i]["gift_id"].ToString()));
                            break;
                        case 5:
                            sbleft4.AppendFormat("<div class=\"giftcell giftbeer\"><b><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">", updt3.Rows[i]["toidx"]);
                            sbleft4.AppendFormat("<img src=\"http://{0}\" style=\"border: 0;width: 52px; height: 41px\" onerror=\"this.src='http://img7.media.example/SysHeadPic/Non/n7.png'\" /></a></b>", Enc(updt3.Rows[i]["picurl"]));
                            sbleft4.AppendFormat("<span class=\"xm\"><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></span>", updt3.Rows[i]["toidx"], Enc(updt3.Rows[i]["nickName"]));
                            sbleft4.AppendFormat("<span class=\"zx\">周星: {0}</span></div>", Shows(updt3.Rows[i]["toidx"].ToString(), updt3.Rows[i]["gift_id"].ToString()));
                            break;
                        case 8:
                            sbleft5.AppendFormat("<div class=\"giftcell  giftlip\"><b><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">", updt3.Rows[i]["toidx"]);
                            sbleft5.AppendFormat("<img src=\"http://{0}\" style=\"border: 0;width: 52px; height: 41px\" onerror=\"this.src='http://img7.media.example/SysHeadPic/Non/n7.png'\" /></a></b>", Enc(updt3.Rows[i]["picurl"]));
                            sbleft5.AppendFormat("<span class=\"xm\"><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></span>", updt3.Rows[i]["toidx"], Enc(updt3.Rows[i]["nickName"]));
                            sbleft5.AppendFormat("<span class=\"zx\">周星: {0}</span></div>", Shows(updt3.Rows[i]["toidx"].ToString(), updt3.Rows[i]["gift_id"].ToString()));
                            break;
                        case 9:
                            sbleft6.AppendFormat("<div class=\"giftcell giftcow\"><b><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">", updt3.Rows[i]["toidx"]);
                            sbleft6.AppendFormat("<img src=\"http://{0}\" style=\"border: 0;width: 52px; height: 41px\" onerror=\"this.src='http://img7.media.example/SysHeadPic/Non/n7.png'\" /></a></b>", Enc(updt3.Rows[i]["picurl"]));
                            sbleft6.AppendFormat("<span class=\"xm\"><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></span>", updt3.Rows[i]["toidx"], Enc(updt3.Rows[i]["nickName"]));
                            sbleft6.AppendFormat("<span class=\"zx\">周星: {0}</span></div>", Shows(updt3.Rows[i]["toidx"].ToString(), updt3.Rows[i]["gift_id"].ToString()));
                            break;
                        case 19:
                            sbleft7.AppendFormat("<div class=\"giftcell giftcake\"><b><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">", updt3.Rows[i]["toidx"]);
                            sbleft7.AppendFormat("<img src=\"http://{0}\" style=\"border: 0;width: 52px; height: 41px\" onerror=\"this.src='http://img7.media.example/SysHeadPic/Non/n7.png'\" /></a></b>", Enc(updt3.Rows[i]["picurl"]));
                            sbleft7.AppendFormat("<span class=\"xm\"><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></span>", updt3.Rows[i]["toidx"], Enc(updt3.Rows[i]["nickName"]));
                            sbleft7.AppendFormat("<span class=\"zx\">周星: {0}</span></div>", Shows(updt3.Rows[i]["toidx"].ToString(), updt3.Rows[i]["gift_id"].ToString()));
                            break;
                        case 21:
                            sbleft8.AppendFormat("<div class=\"giftcell  giftcrane\"><b><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">", updt3.Rows[i]["toidx"]);
                            sbleft8.AppendFormat("<img src=\"http://{0}\" style=\"border: 0;width: 52px; height: 41px\" onerror=\"this.src='http://img7.media.example/SysHeadPic/Non/n7.png'\" /></a></b>", Enc(updt3.Rows[i]["picurl"]));
                            sbleft8.AppendFormat("<span class=\"xm\"><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></span>", updt3.Rows[i]["toidx"], Enc(updt3.Rows[i]["nickName"]));
                            sbleft8.AppendFormat("<span class=\"zx\">周星: {0}</span></div>", Shows(updt3.Rows[i]["toidx"].ToString(), updt3.Rows[i]["gift_id"].ToString()));
                            break;
                        default:
                            break;
                    }
                else
                    switch (temp)
                    {
                        case 35:
                            sbleft9.AppendFormat("<div class=\"giftcell giftcar\"><b><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">", updt3.Rows[i]["toidx"]);
                            sbleft9.AppendFormat("<img src=\"http://{0}\" style=\"border: 0;width: 52px; height: 41px\" onerror=\"this.src='http://img7.media.example/SysHeadPic/Non/n7.png'\" /></a></b>", Enc(updt3.Rows[i]["picurl"]));
                            sbleft9.AppendFormat("<span class=\"xm\"><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></span>", updt3.Rows[i]["toidx"], Enc(updt3.Rows[i]["nickName"]));
                            sbleft9.AppendFormat("<span class=\"zx\">周星: {0}</span></div>", Shows(updt3.Rows[i]["toidx"].ToString(), updt3.Rows[i]["gift_id"].ToString()));
                            break;
                        case 37:
                            sbleft10.AppendFormat("<div class=\"giftcell giftwawa\"><b><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">", updt3.Rows[i]["toidx"]);
                            sbleft10.AppendFormat("<img src=\"http://{0}\" style=\"border: 0;width: 52px; height: 41px\" onerror=\"this.src='http://img7.media.example/SysHeadPic/Non/n7.png'\" /></a></b>", Enc(updt3.Rows[i]["picurl"]));
                            sbleft10.AppendFormat("<span class=\"xm\"><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></span>", updt3.Rows[i]["toidx"], Enc(updt3.Rows[i]["nickName"]));
                            sbleft10.AppendFormat("<span class=\"zx\">周星: {0}</span></div>", Shows(updt3.Rows[i]["toidx"].ToString(), updt3.Rows[i]["gift_id"].ToString()));
                            break;
                        case 102:
                            sbleft11.AppendFormat("<div class=\"giftcell giftchocolat\"><b><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">", updt3.Rows[i]["toidx"]);
                            sbleft11.AppendFormat("<img src=\"http://{0}\" style=\"border: 0;width: 52px; height: 41px\" onerror=\"this.src='http://img7.media.example/SysHeadPic/Non/n7.png'\" /></a></b>", Enc(updt3.Rows[i]["picurl"]));
                            sbleft11.AppendFormat("<span class=\"xm\"><a href=\"http://live.example/{0}\" title=\"{0}\" target=\"_blank\">{1}</a></span>", updt3.Rows[i]["toidx"], Enc(updt3.Rows[i]["nickName"]));
                            sbleft11.AppendFormat("<span class=\"zx\">周星: {0}</span></div>", Shows(updt3.Rows[i]["toidx"].ToString(), updt3.Rows[i]["gift_id"].ToString()));
                            break;
                        default:
                            break;
                    }
            }
        }
        // Output order by gift id is 1, 2, 4, 9, then 5, 19, 8, 21, 3, 35, 37, 102. Reordering the
        // cells on the page means changing these two lines, not the switch.
        strTop1Rank = sbleft.ToString() + sbleft1.ToString() + sbleft3.ToString() + sbleft6.ToString();
        strTop1Rank = strTop1Rank + sbleft4.ToString() + sbleft7.ToString() + sbleft5.ToString() + sbleft8.ToString() + sbleft2.ToString() + sbleft9.ToString() + sbleft10.ToString() + sbleft11.ToString();

        #endregion

        #region 本周星座魅力榜
        DataTable gift = new DataTable();
        if (Cache["rank20110512_nowgiftRank"] == null)
        {
            #region Cache中不存在，则用查询后的结果数据

            // This-week tables are not turned into HTML here; they are bound straight to controls.
            gift = rank201105.giftRank("now", "giftRank", 6, "", 0);
            setCache("nowgiftRank", gift);
            #endregion
        }
        else
        {
            #region Cache中存在数据，则用Cache的数据填充控件
            gift = (DataTable)Cache["rank20110512_nowgiftRank"];
            #endregion
        }
        // A null table simply binds nothing.
        giftRank.DataSource = gift;
        giftRank.DataBind();
        #endregion

        #region 本周星座推广榜
        DataTable ds = new DataTable();
        // The key uses "nowromRank", and setCache below is given the same name. Both must change
        // together or every request will miss the cache and query.
        if (Cache["rank20110512_nowromRank"] == null)
        {
            #region Cache中不存在，则用查询后的结果数据
            // Same type string as the last-week room block, with "now" and 6.
            ds = rank201105.giftRank("now", "roomRank", 6, "", 0);
            setCache("nowromRank", ds);
            #endregion
        }
        else
        {
            #region Cache中存在数据，则用Cache的数据填充控件
            ds = (DataTable)Cache["rank20110512_nowromRank"];
            #endregion
        }

        // Binding order across the three controls does not matter; each uses only its own table.
        romRank.DataSource = ds;
        romRank.DataBind();
        #endregion

        #region 本周星座富豪榜
        DataTable ds1 = new DataTable();
        if (Cache["rank20110512_nowconsumeRank"] == null)
        {
            #region Cache中不存在，则用查询后的结果数据
            // Query for the this-week consumeRank table, cached under "nowconsumeRank".
            ds1 = rank201105.giftRank("now", "consumeRank", 6, "", 0);
            setCache("nowconsumeRank", ds1);
            #endregion
        }
        else
        {
            #region Cache中存在数据，则用Cache的数据填充控件
            ds1 = (DataTable)Cache["rank20110512_nowconsumeRank"];
            #endregion
        }

        // Bound like the other two this-week tables.
        consumeRank.DataSource = ds1;
        consumeRank.DataBind();
        #endregion

    }
    /// <summary>
    /// Returns zero or more trophy image tags for one member and gift. idxstate caps how many past
    /// entries are checked, defaulting to 1 when no row is found. giftCountStr is a comma-separated
    /// history. Both idx and giftid must parse as integers or int.Parse throws.
    /// </summary>
    public string Shows(string idx, string giftid)
    {
        String jb = string.Empty;
        // The row's toidx and gift_id arrive as strings and are parsed back to integers for the
        // lookup.
        DataTable dt = Mail.Select_MemberStateOfStar(int.Parse(idx), int.Parse(giftid));

        int numState = 1;
        String strgiftCount = string.Empty;

        if (dt != null && dt.Rows.Count > 0)
        {
            numState = Convert.ToInt32(dt.Rows[0]["idxstate"].ToString());
            // A database null reads as an empty string here, so the comma test below fails and no
            // trophies are produced.
            strgiftCount = dt.Rows[0]["giftCountStr"] == null ? string.Empty : dt.Rows[0]["giftCountStr"].ToString();
        }
        int count = 0;
        // Requires at least two entries and a comma not at position 0. A single value with no
        // comma yields no trophies.
        if (strgiftCount.IndexOf(",") > 0)
        {
            string[] arrayRank = strgiftCount.Split(',');
            // i stays fixed at the last index, and the walk starts at the second-to-last entry, so
            // the last entry is never checked. Example: "50000,70000,80000,100" with idxstate 3
            // and gift 1 (base 66666). 80000 passes, 70000 passes, 50000 fails, giving count 2.
            // The j < i bound stops the walk at index 0.
            for (int i = arrayRank.Length - 1, j = 0; j < numState && j < i; j++)
            {
                // The walk stops at the first entry below the base, so only an unbroken run of
                // qualifying entries counts. An empty entry, for example from a trailing comma,
                // makes int.Parse throw.
                if (checkGiftBase(int.Parse(giftid), int.Parse(arrayRank[i - j - 1])))
                {
                    // Every appended tag has the same {0} placeholder. All are filled at the end
                    // with the final count, so each image shows the total run length, not its own
                    // position.
                    jb += "<img src='http://sr.live.example/images/rank2011/jiangbei.gif' alt=\"{0}连冠\" title=\"{0}连冠\" />";
                    count++;
                }
                else
                {
                    break;
                }
            }
        }

        // With no trophies jb is empty and an empty string is returned.
        return string.Format(jb, count);
    }
    /// <summary>
    /// Convert.ToString turns null and database nulls into an empty string before HTML-encoding, so
    /// missing columns render as blank text.
    /// </summary>
    private static string Enc(object value)
    {
        return HttpUtility.HtmlEncode(Convert.ToString(value));
    }
    /// <summary>
    /// Returns true when giftCount reaches the base configured for giftId; equal counts pass. An id
    /// absent from gift_id_last_star returns false. Example: gift 35 has base 400, so a count of
    /// 400 is true and 399 is false.
    /// </summary>
    private bool checkGiftBase(int giftId, int giftCount)
    {
        bool isBase = false;

        // Both lists are split and parsed on every call, once per history entry checked in Shows.
        string[] gift_id_list = gift_id_last_star.Split(',');
        string[] gift_count_list = gift_rank_base_num.Split(',');

        //给指定的智能（如：鲜花、啤酒）设置相应的基数
        for (int i = 0; i < gift_id_list.Length && i < gift_count_list.Length; i++)
        {
            // The first matching id decides the result; a repeated id later in the list would
            // never be reached.
            if (int.Parse(gift_id_list[i]).Equals(giftId))
            {
                if (int.Parse(gift_count_list[i]) > giftCount)
                    isBase = false;
                else
                    isBase = true;

                break;
            }
        }
        return isBase;
    }
}
