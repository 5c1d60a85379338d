/*
 * Builds a gift ranking page from five tables fetched through the Mail facade. GetRank keeps each
 * table in the ASP.NET cache for five minutes via setCache. Two of the tables become HTML
 * fragments held in public string fields, and the other three are bound to repeaters. Each
 * fragment row shows a room link, an encoded picture and nickname, a gift count and a trophy strip
 * from Shows, which looks up a per-member state. Inserttop records the current top list through
 * Mail.InsertTop. Selecttop reads winner lists back through Mail.SelectTop and has Selecttop2 turn
 * them into a trophy count.
 */
namespace SHOW_CS
{
    using Common;
    using Facade;
    using DataAccess;
    using System;
    using System.Data;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Web.Caching;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class NewRank : Page, System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>
        /// Each strdtItemTop1RankN holds the HTML GetRank builds for gift id N, and stays an empty
        /// string when the ranking table has no row for that gift.
        /// </summary>
        public string strdtItemTop1Rank1 = string.Empty;
        public string strdtItemTop1Rank2 = string.Empty;
        public string strdtItemTop1Rank21 = string.Empty;
        public string strdtItemTop1Rank3 = string.Empty;
        public string strdtItemTop1Rank35 = string.Empty;
        public string strdtItemTop1Rank37 = string.Empty;
        public string strdtItemTop1Rank4 = string.Empty;
        public string strdtItemTop1Rank5 = string.Empty;
        public string strdtItemTop1Rank8 = string.Empty;
        public string strdtItemTop1Rank9 = string.Empty;
        /// <summary>
        /// Each strThreeRankN holds the HTML card for gift 40, 42 or 46 from the three-gift
        /// ranking, or an empty string when no row with that gift id comes back.
        /// </summary>
        public string strThreeRank40 = string.Empty;
        public string strThreeRank42 = string.Empty;
        public string strThreeRank46 = string.Empty;
        protected Bar_Header header1;
        protected Repeater rptGifts;
        protected Repeater rptRoom;
        protected Repeater rptConsume;
        protected Bar_CopyRight copyright;

        /// <summary>
        /// The rankings are rebuilt on every request, postbacks included, because no IsPostBack
        /// check is made.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.GetRank();
        }

        /// <summary>
        /// Runs five independent steps that each read a table from the cache, or on a miss from
        /// Mail and then store it with setCache, so requests inside the five-minute expiry reuse
        /// the same DataTable objects. GetRank only reads those tables and never changes them,
        /// which matters because later requests get the same instances.
        /// </summary>
        private void GetRank()
        {
            DataTable specialTable = new DataTable();
            // The key read here must equal "rank_" plus the name passed to setCache. If the two
            // drift apart, the entry is stored under a key that is never read, and every request
            // queries Mail again.
            if (base.Cache["rank_ThreeRank"] == null)
            {
                // The row columns used below are gift_id, toidx, picurl, nickname and giftcount.
                specialTable = Mail.GiftTopInItemByGiftId("42,40,46", 3);
                this.setCache("ThreeRank", specialTable);
            }
            else
            {
                specialTable = (DataTable)base.Cache["rank_ThreeRank"];
            }
            StringBuilder builder = new StringBuilder();
            StringBuilder builder2 = new StringBuilder();
            StringBuilder builder3 = new StringBuilder();

            // A null or empty table leaves all three builders empty, so the fields become empty
            // strings rather than null.
            if ((specialTable != null) && (specialTable.Rows.Count > 0))
            {
                for (int j = 0; j < specialTable.Rows.Count; j++)
                {
                    // gift_id is converted with Convert.ToInt32, which throws on non-numeric text.
                    // Rows with any id other than 42, 40 or 46 are skipped. Several rows with the
                    // same id append several cards to the same builder, in row order.
                    switch (System.Convert.ToInt32(specialTable.Rows[j]["gift_id"].ToString()))
                    {
                        case 42:
                            builder2.Append("<div class='cell1-1-1'>");
                            builder2.Append("<div class='qingqiqiu'><img src='http://sr.show.example/images/rank/qingqiqiu.gif' /></div>");
                            builder2.Append("<div class='font1'><strong>氢气球</strong></div>");
                            builder2.AppendFormat("<div class='sanguanwang1'><a href='live.aspx?roomid={0}' target='_blank' title='{0}'><img style='width:120px; height:96px' src='http://{1}' /></a></div>", specialTable.Rows[j]["toidx"], HttpUtility.HtmlEncode(specialTable.Rows[j]["picurl"]));
                            builder2.AppendFormat("<div class='font2'>玩家：<a href='live.aspx?roomid={0}' target='_blank'  title='{0}'>{1}</a><br />数量：{2}</div>", specialTable.Rows[j]["toidx"], HttpUtility.HtmlEncode(specialTable.Rows[j]["nickname"]), specialTable.Rows[j]["giftcount"]);
                            builder2.Append("</div>");
                            break;

                        case 40:
                            builder.Append("<div class='cell1-1-2'>");
                            builder.Append("<div class='daoyu'><img src='http://sr.show.example/images/rank/daoyu.jpg' /></div>");
                            builder.Append("<div class='font4'><strong>岛屿</strong></div>");
                            builder.AppendFormat("<div class='sanguanwang2'><a href='live.aspx?roomid={0}' title='{0}' target='_blank' ><img style='width:120px; height:96px' src='http://{1}' /></a></div>", specialTable.Rows[j]["toidx"], HttpUtility.HtmlEncode(specialTable.Rows[j]["picurl"]));
                            builder.AppendFormat("<div class='font2'>玩家：<a href='live.aspx?roomid={0}' title='{0}' target='_blank' >{1}</a><br />数量：{2}</div>", specialTable.Rows[j]["toidx"], HttpUtility.HtmlEncode(specialTable.Rows[j]["nickname"]), specialTable.Rows[j]["giftcount"]);
                            builder.Append("</div>");
                            break;

                        case 46:
                            builder3.Append("<div class='cell1-1-3'>");
                            builder3.Append("<div class='feiji'><img src='http://sr.show.example/images/rank/feiji.gif' /></div>");
                            builder3.Append("<div class='font3'><strong>飞机</strong></div>");
                            builder3.AppendFormat("<div class='sanguanwang2'><a href='live.aspx?roomid={0}' title='{0}' target='_blank' ><img style='width:120px; height:96px' src='http://{1}' /></a></div>", specialTable.Rows[j]["toidx"], HttpUtility.HtmlEncode(specialTable.Rows[j]["picurl"]));
                            builder3.AppendFormat("<div class='font2'>玩家：<a  href='live.aspx?roomid={0}' title='{0}' target='_blank' >{1}</a><br />数量：{2}</div>", specialTable.Rows[j]["toidx"], HttpUtility.HtmlEncode(specialTable.Rows[j]["nickname"]), specialTable.Rows[j]["giftcount"]);
                            builder3.Append("</div>");
                            break;
                    }
                }
            }
            // The builders are read only after the loop, so each field holds every matching card,
            // not just the last one.
            this.strThreeRank40 = builder.ToString();
            this.strThreeRank42 = builder2.ToString();
            this.strThreeRank46 = builder3.ToString();

            // The second ranking covers ten gift ids and follows the same cache pattern under
            // rank_dtItemTop1Rank.
            DataTable dtItemTop1Rank = new DataTable();
            if (base.Cache["rank_dtItemTop1Rank"] == null)
            {
                dtItemTop1Rank = Mail.GiftTopInItemByGiftId("1,2,3,4,5,8,9,21,35,37", 10);

                this.setCache("dtItemTop1Rank", dtItemTop1Rank);
            }
            else
            {
                dtItemTop1Rank = (DataTable)base.Cache["rank_dtItemTop1Rank"];
            }
            StringBuilder sb1 = new StringBuilder();
            StringBuilder sb2 = new StringBuilder();
            StringBuilder sb3 = new StringBuilder();
            StringBuilder sb4 = new StringBuilder();
            StringBuilder sb5 = new StringBuilder();
            StringBuilder sb8 = new StringBuilder();
            StringBuilder sb9 = new StringBuilder();
            StringBuilder sb21 = new StringBuilder();
            StringBuilder sb35 = new StringBuilder();
            StringBuilder sb37 = new StringBuilder();
            // As above, a null or empty table leaves all ten fields as empty strings.
            if ((dtItemTop1Rank != null) && (dtItemTop1Rank.Rows.Count > 0))
            {
                // tmpidx keeps the row's toidx as text for Shows, which converts it to int and
                // throws if it is not numeric.
                String tmpidx = "";
                for (int count = 0; count < dtItemTop1Rank.Rows.Count; count++)
                {
                    tmpidx = dtItemTop1Rank.Rows[count]["toidx"].ToString();
                    // The strings for gifts 1, 2, 4, 9 and 5 open a wrapper div and leave it open.
                    // The strings for 8, 21, 3, 35 and 37 each end with one extra closing div. The
                    // tags therefore balance only when the page writes an opener before a closer.
                    // The switch lists them in the pairs 1/8, 2/21, 4/3, 9/35 and 5/37.
                    switch (System.Convert.ToInt32(dtItemTop1Rank.Rows[count]["gift_id"].ToString()))
                    {
                        case 1:
                            {
                                // Only gift 1 uses the cell2-1 wrapper; gifts 2, 4, 9 and 5 use
                                // cell2-2.
                                sb1.Append("<div class='cell2-1'>");
                                sb1.AppendFormat("<div class='cell2-11'><a href='live.aspx?roomid={0}' title='{0}' target='_blank' ><img style='width:72px; height:56px' src='http://{1}' /></a></div>", dtItemTop1Rank.Rows[count]["toidx"], HttpUtility.HtmlEncode(dtItemTop1Rank.Rows[count]["picurl"]));
                                sb1.AppendFormat("<div class='font5'>数量：{0}次 <br />ID：<a  href='live.aspx?roomid={1}' title='{1}' target='_blank' >{2}</a> </div>", dtItemTop1Rank.Rows[count]["giftcount"], dtItemTop1Rank.Rows[count]["toidx"], HttpUtility.HtmlEncode(dtItemTop1Rank.Rows[count]["nickname"]));
                                // Shows queries Mail once for every ranked row, on every request,
                                // even when the table itself came from the cache.
                                sb1.Append(Shows(tmpidx, 1));
                                break;
                            }
                        case 8:
                            {
                                // There is no opening div here; the closing div appended after
                                // Shows is the one that ends a wrapper left open by an opener
                                // string.
                                sb8.AppendFormat("<div class='cell2-12'><a href='live.aspx?roomid={0}' title='{0}' target='_blank' ><img style='width:72px; height:56px' src='http://{1}' /></a></div>", dtItemTop1Rank.Rows[count]["toidx"], HttpUtility.HtmlEncode(dtItemTop1Rank.Rows[count]["picurl"]));
                                sb8.AppendFormat("<div class='font5'>数量：{0}次 <br />ID：<a  href='live.aspx?roomid={1}' title='{1}' target='_blank' >{2}</a> </div>", dtItemTop1Rank.Rows[count]["giftcount"], dtItemTop1Rank.Rows[count]["toidx"], HttpUtility.HtmlEncode(dtItemTop1Rank.Rows[count]["nickname"]));
                                sb8.Append(Shows(tmpidx, 8));
                                sb8.Append("</div>");
                                break;
                            }
                        case 2:
                            {
                                sb2.Append("<div class='cell2-2'>");
                                sb2.AppendFormat("<div class='cell2-11'><a href='live.aspx?roomid={0}' title='{0}' target='_blank' ><img style='width:72px; height:56px' src='http://{1}' /></a></div>", dtItemTop1Rank.Rows[count]["toidx"], HttpUtility.HtmlEncode(dtItemTop1Rank.Rows[count]["picurl"]));
                                sb2.AppendFormat("<div class='font5'>数量：{0}次 <br />ID：<a  href='live.aspx?roomid={1}' title='{1}' target='_blank' >{2}</a> </div>", dtItemTop1Rank.Rows[count]["giftcount"], dtItemTop1Rank.Rows[count]["toidx"], HttpUtility.HtmlEncode(dtItemTop1Rank.Rows[count]["nickname"]));
                                sb2.Append(Shows(tmpidx, 2));
                                break;
                            }
                        case 21:
                            {
                                sb21.AppendFormat("<div class='cell2-12'><a href='live.aspx?roomid={0}' title='{0}' target='_blank' ><img style='width:72px; height:56px' src='http://{1}' /></a></div>", dtItemTop1Rank.Rows[count]["toidx"], HttpUtility.HtmlEncode(dtItemTop1Rank.Rows[count]["picurl"]));
                                sb21.AppendFormat("<div class='font5'>数量：{0}次 <br />ID：<a  href='live.aspx?roomid={1}' title='{1}' target='_blank' >{2}</a> </div>", dtItemTop1Rank.Rows[count]["giftcount"], dtItemTop1Rank.Rows[count]["toidx"], HttpUtility.HtmlEncode(dtItemTop1Rank.Rows[count]["nickname"]));
                                sb21.Append(Shows(tmpidx, 21));
                                sb21.Append("</div>");
                                break;
                            }
                        case 4:
                            {

                                sb4.Append("<div class='cell2-2'>");
                                sb4.AppendFormat("<div class='cell2-11'><a href='live.aspx?roomid={0}' title='{0}' target='_blank' ><img style='width:72px; height:56px' src='http://{1}' /></a></div>", dtItemTop1Rank.Rows[count]["toidx"], HttpUtility.HtmlEncode(dtItemTop1Rank.Rows[count]["picurl"]));
                                sb4.AppendFormat("<div class='font5'>数量：{0}次 <br />ID：<a  href='live.aspx?roomid={1}' title='{1}' target='_blank' >{2}</a> </div>", dtItemTop1Rank.Rows[count]["giftcount"], dtItemTop1Rank.Rows[count]["toidx"], HttpUtility.HtmlEncode(dtItemTop1Rank.Rows[count]["nickname"]));
                                sb4.Append(Shows(tmpidx, 4));
                                break;
                            }
                        case 3:
                            {

                                sb3.AppendFormat("<div class='cell2-12'><a href='live.aspx?roomid={0}' title='{0}' target='_blank' ><img style='width:72px; height:56px' src='http://{1}' /></a></div>", dtItemTop1Rank.Rows[count]["toidx"], HttpUtility.HtmlEncode(dtItemTop1Rank.Rows[count]["picurl"]));
                                sb3.AppendFormat("<div class='font5'>数量：{0}次 <br />ID：<a href='live.aspx?roomid={1}' title='{1}' target='_blank' >{2}</a> </div>", dtItemTop1Rank.Rows[count]["giftcount"], dtItemTop1Rank.Rows[count]["toidx"], HttpUtility.HtmlEncode(dtItemTop1Rank.Rows[count]["nickname"]));
                                sb3.Append(Shows(tmpidx, 3));
                                sb3.Append("</div>");
                                break;
                            }
                        case 9:
                            {
                                sb9.Append("<div class='cell2-2'>");
                                sb9.AppendFormat("<div class='cell2-11'><a href='live.aspx?roomid={0}' title='{0}' target='_blank' ><img style='width:72px; height:56px' src='http://{1}' /></a></div>", dtItemTop1Rank.Rows[count]["toidx"], HttpUtility.HtmlEncode(dtItemTop1Rank.Rows[count]["picurl"]));
                                sb9.AppendFormat("<div class='font5'>数量：{0}次 <br />ID：<a  href='live.aspx?roomid={1}' title='{1}' target='_blank' >{2}</a> </div>", dtItemTop1Rank.Rows[count]["giftcount"], dtItemTop1Rank.Rows[count]["toidx"], HttpUtility.HtmlEncode(dtItemTop1Rank.Rows[count]["nickname"]));
                                sb9.Append(Shows(tmpidx, 9));
                                break;
                            }
                        case 35:
                            {
                                sb35.AppendFormat("<div class='cell2-12'><a href='live.aspx?roomid={0}' title='{0}' target='_blank' ><img style='width:72px; height:56px' src='http://{1}' /></a></div>", dtItemTop1Rank.Rows[count]["toidx"], HttpUtility.HtmlEncode(dtItemTop1Rank.Rows[count]["picurl"]));
                                sb35.AppendFormat("<div class='font5'>数量：{0}次 <br />ID：<a href='live.aspx?roomid={1}' title='{1}' target='_blank' >{2}</a> </div>", dtItemTop1Rank.Rows[count]["giftcount"], dtItemTop1Rank.Rows[count]["toidx"], HttpUtility.HtmlEncode(dtItemTop1Rank.Rows[count]["nickname"]));
                                sb35.Append(Shows(tmpidx, 35));
                                sb35.Append("</div>");
                                break;
                            }
                        case 5:
                            {
                                sb5.Append("<div class='cell2-2'>");
                                sb5.AppendFormat("<div class='cell2-11'><a href='live.aspx?roomid={0}' title='{0}' target='_blank' ><img style='width:72px; height:56px' src='http://{1}' /></a></div>", dtItemTop1Rank.Rows[count]["toidx"], HttpUtility.HtmlEncode(dtItemTop1Rank.Rows[count]["picurl"]));
                                sb5.AppendFormat("<div class='font5'>数量：{0}次 <br />ID：<a  href='live.aspx?roomid={1}' title='{1}' target='_blank' >{2}</a> </div>", dtItemTop1Rank.Rows[count]["giftcount"], dtItemTop1Rank.Rows[count]["toidx"], HttpUtility.HtmlEncode(dtItemTop1Rank.Rows[count]["nickname"]));
                                sb5.Append(Shows(tmpidx, 5));
                                break;
                            }
                        case 37:
                            {
                                sb37.AppendFormat("<div class='cell2-12'><a href='live.aspx?roomid={0}' title='{0}' target='_blank' ><img style='width:72px; height:56px' src='http://{1}' /></a></div>", dtItemTop1Rank.Rows[count]["toidx"], HttpUtility.HtmlEncode(dtItemTop1Rank.Rows[count]["picurl"]));
                                sb37.AppendFormat("<div class='font5'>数量：{0}次 <br />ID：<a  href='live.aspx?roomid={1}' title='{1}' target='_blank' >{2}</a> </div>", dtItemTop1Rank.Rows[count]["giftcount"], dtItemTop1Rank.Rows[count]["toidx"], HttpUtility.HtmlEncode(dtItemTop1Rank.Rows[count]["nickname"]));
                                sb37.Append(Shows(tmpidx, 37));
                                sb37.Append("</div>");
                                break;
                            }
                    }
                }
            }
            // Each field gets the builder for its own gift id.
            this.strdtItemTop1Rank1 = sb1.ToString();
            this.strdtItemTop1Rank2 = sb2.ToString();
            this.strdtItemTop1Rank3 = sb3.ToString();
            this.strdtItemTop1Rank4 = sb4.ToString();
            this.strdtItemTop1Rank5 = sb5.ToString();
            this.strdtItemTop1Rank8 = sb8.ToString();
            this.strdtItemTop1Rank9 = sb9.ToString();
            this.strdtItemTop1Rank21 = sb21.ToString();
            this.strdtItemTop1Rank35 = sb35.ToString();
            this.strdtItemTop1Rank37 = sb37.ToString();

            // The last three tables are bound to repeaters exactly as Mail returns them, with no
            // reshaping in this class. Each uses its own cache key.
            DataTable dtSpecialTable = new DataTable();
            if (base.Cache["rank_dtRoom"] == null)
            {
                dtSpecialTable = Mail.GiftSelect_RoomRank();
                this.setCache("dtRoom", dtSpecialTable);
            }
            else
            {
                dtSpecialTable = (DataTable)base.Cache["rank_dtRoom"];
            }
            // Binding happens on every request, since the cached table is reused rather than
            // copied.
            this.rptRoom.DataSource = dtSpecialTable;
            this.rptRoom.DataBind();
            DataTable dtSpecialConsumeTable = new DataTable();
            if (base.Cache["rank_dtConsume"] == null)
            {
                dtSpecialConsumeTable = Mail.GiftSelect_ConsumeRank();
                this.setCache("dtConsume", dtSpecialConsumeTable);
            }
            else
            {
                dtSpecialConsumeTable = (DataTable)base.Cache["rank_dtConsume"];
            }
            this.rptConsume.DataSource = dtSpecialConsumeTable;
            this.rptConsume.DataBind();
            DataTable giftBestUserTable = new DataTable();
            if (base.Cache["rank_dtGifts"] == null)
            {
                giftBestUserTable = Mail.GiftSelect_GiftRank();
                this.setCache("dtGifts", giftBestUserTable);
            }
            else
            {
                giftBestUserTable = (DataTable)base.Cache["rank_dtGifts"];
            }
            this.rptGifts.DataSource = giftBestUserTable;
            this.rptGifts.DataBind();
        }

        /// <summary>
        /// Stores a table under "rank_" + cacheName with an absolute expiry five minutes from now
        /// and no sliding expiry, so reading the entry does not extend its life.
        /// </summary>
        private void setCache(string cacheName, DataTable sourceData)
        {
            string key = "rank_" + cacheName;
            // If another request already stored the key, the insert is skipped and the existing
            // entry keeps its original expiry.
            if (base.Cache[key] == null)
            {
                base.Cache.Insert(key, sourceData, null, DateTime.Now.AddMinutes(5.0), System.Web.Caching.Cache.NoSlidingExpiration);
            }
        }

       
        /// <summary>
        /// Converts the bound value's text to int and adds 300, so 25 becomes "325". A null obj
        /// throws at ToString, and non-numeric text throws in Convert.ToInt32.
        /// </summary>
        public string show(object obj)
        {
            int num = System.Convert.ToInt32(obj.ToString());
            num += 300;
            return num.ToString();
        }

        /// <summary>
        /// Sends the current top-list pairs for the ten gifts to Mail.InsertTop, together with
        /// DateTime.Now.ToString() as the stored time text.
        /// </summary>
        private void Inserttop()
        {
            string gift = "1,2,3,4,5,8,9,21,35,37";
            DataTable first = new DataTable();
            DataTable dt = new DataTable();
            int day = System.DateTime.Now.Day;
            int hour = System.DateTime.Now.Hour;
            // Runs only during hour 10, only on days other than 1, 11, 21 and 31, and only while
            // rank_top1byitem is absent from the cache. For example, day 15 at 10:20 with no
            // marker passes, while day 11 at 10:20 or day 15 at 11:00 does not.
            if (!((day == 1) || (day == 11) || (day == 21) || (day == 31)) && (hour == 10) && (base.Cache["rank_top1byitem"] == null))
            {
                // The empty table is cached first as a marker, so other requests in the next five
                // minutes see the key and skip. After the marker expires, a request still within
                // hour 10 inserts again.
                this.setCache("top1byitem", dt);
                first = Mail.GiftTopInItemByGiftId(gift, 10);
                string store = System.DateTime.Now.ToString();
                string id = "";
                // Builds a flat comma list of toidx,gift_id pairs with no trailing comma: rows
                // (1001, 3) and (1002, 5) give "1001,3,1002,5", the layout Selecttop2 parses from
                // its name column. No rows gives an empty string.
                for (int i = 0; i < first.Rows.Count; i++)
                {
                    if (i < (first.Rows.Count - 1))
                    {
                        id = id + first.Rows[i]["toidx"].ToString() + "," + first.Rows[i]["gift_id"].ToString() + ",";
                    }
                    else
                    {
                        id = id + first.Rows[i]["toidx"].ToString() + "," + first.Rows[i]["gift_id"].ToString();
                    }
                }
                Mail.InsertTop(id, store);
            }
        }

        /// <summary>
        /// Returns the trophy count for user uid and gift giftid. It loads seven winner-list tables
        /// through Mail.SelectTop, one for the current ten-day window and six for earlier windows,
        /// and hands them to Selecttop2.
        /// </summary>
        public int Selecttop(string uid, int giftid)
        {
            DateTime time = DateTime.Now;
            int day = time.Day;
            DateTime now = DateTime.Now;
            // Moves now back to the first day of the current ten-day period: days 1 to 10 map to
            // day 1, 11 to 20 to day 11, and 21 to 31 to day 21. On day 15, AddDays(-15 + 11) =
            // AddDays(-4) gives day 11. The time of day is kept, but only the date is formatted
            // below.
            if ((day >= 1) && (day <= 10))
            {
                time = DateTime.Now;
                now = time.AddDays((double)((-System.DateTime.Now.Day + 1)));
            }
            if ((day >= 11) && (day <= 20))
            {
                time = DateTime.Now;
                now = time.AddDays((double)((-System.DateTime.Now.Day + 11)));
            }
            if ((day >= 21) && (day <= 31))
            {
                time = DateTime.Now;
                now = time.AddDays((double)((-System.DateTime.Now.Day + 21)));
            }
            time = DateTime.Now;
            // The current window runs from the period start to the end of today. Both bounds are
            // "yyyy-MM-dd" strings, and the upper one gets " 23:59:59".
            DataTable first = Mail.SelectTop(now.ToString("yyyy-MM-dd"), time.ToString("yyyy-MM-dd") + " 23:59:59");
            // The earlier windows are fixed ten-day spans counted back from the period start: dt1
            // is start-10 to start-1, dt2 is start-20 to start-11, and so on up to dt6 at start-60
            // to start-51. With a start of day 11, dt1 covers days 1 to 10 of the same month.
            DataTable dt1 = Mail.SelectTop(now.AddDays(-10.0).ToString("yyyy-MM-dd"), now.AddDays(-1.0).ToString("yyyy-MM-dd") + " 23:59:59");
            DataTable dt2 = Mail.SelectTop(now.AddDays(-20.0).ToString("yyyy-MM-dd"), now.AddDays(-11.0).ToString("yyyy-MM-dd") + " 23:59:59");
            DataTable dt3 = Mail.SelectTop(now.AddDays(-30.0).ToString("yyyy-MM-dd"), now.AddDays(-21.0).ToString("yyyy-MM-dd") + " 23:59:59");
            DataTable dt4 = Mail.SelectTop(now.AddDays(-40.0).ToString("yyyy-MM-dd"), now.AddDays(-31.0).ToString("yyyy-MM-dd") + " 23:59:59");
            DataTable dt5 = Mail.SelectTop(now.AddDays(-50.0).ToString("yyyy-MM-dd"), now.AddDays(-41.0).ToString("yyyy-MM-dd") + " 23:59:59");
            DataTable dt6 = Mail.SelectTop(now.AddDays(-60.0).ToString("yyyy-MM-dd"), now.AddDays(-51.0).ToString("yyyy-MM-dd") + " 23:59:59");
            // The current-window table is the fourth argument, after dt1 to dt3, not the first.
            return this.Selecttop2(uid, giftid, dt1, dt2, dt3, first, dt4, dt5, dt6);
        }

        /// <summary>
        /// Reads each table the same way, using only the name column of its first row. That value
        /// is split on commas into alternating user and gift ids. A window counts as a win when the
        /// first pair whose gift equals giftid names uid.
        /// </summary>
        private int Selecttop2(string uid, int giftid, DataTable dt1, DataTable dt2, DataTable dt3, DataTable dtfirst, DataTable dt4, DataTable dt5, DataTable dt6)
        {
            int trophies = 0;
            int won1Ago = 0;
            int won2Ago = 0;
            int won3Ago = 0;
            int wonNow = 0;
            int won5Ago = 0;
            int won6Ago = 0;
            int won4Ago = 0;
            if ((dtfirst != null) && (dtfirst.Rows.Count > 0))
            {
                string[] pairs = dtfirst.Rows[0]["name"].ToString().Split(',');
                int userAt = 0;
                int giftAt = 1;
                // Length / 2 ignores a trailing unpaired element. For "1001,3,1002,5" with giftid
                // 5, pair 0 has gift 3, then pair 1 has gift 5 and user 1002, so only uid "1002"
                // scores. The user ids are compared as exact strings.
                for (int i = 0; i < (pairs.Length / 2); i++)
                {
                    if (System.Convert.ToInt32(pairs[giftAt].ToString()) == giftid)
                    {
                        if (uid == pairs[userAt].ToString())
                        {
                            wonNow++;
                        }
                        // The loop stops at the first pair for giftid whether or not it names uid,
                        // so each window adds at most one win.
                        break;
                    }
                    userAt += 2;
                    giftAt += 2;
                }
            }
            // The same parse is applied to the window just before the current one, and then to
            // each older window in turn.
            if ((dt1 != null) && (dt1.Rows.Count > 0))
            {
                string[] pairs = dt1.Rows[0]["name"].ToString().Split(',');
                int userAt = 0;
                int giftAt = 1;
                for (int j = 0; j < (pairs.Length / 2); j++)
                {
                    if (System.Convert.ToInt32(pairs[giftAt].ToString()) == giftid)
                    {
                        if (uid == pairs[userAt].ToString())
                        {
                            won1Ago++;
                        }
                        break;
                    }
                    userAt += 2;
                    giftAt += 2;
                }
            }
            if ((dt2 != null) && (dt2.Rows.Count > 0))
            {
                string[] pairs = dt2.Rows[0]["name"].ToString().Split(',');
                int userAt = 0;
                int giftAt = 1;
                for (int k = 0; k < (pairs.Length / 2); k++)
                {
                    if (System.Convert.ToInt32(pairs[giftAt].ToString()) == giftid)
                    {
                        if (uid == pairs[userAt].ToString())
                        {
                            won2Ago++;
                        }
                        break;
                    }
                    userAt += 2;
                    giftAt += 2;
                }
            }
            if ((dt3 != null) && (dt3.Rows.Count > 0))
            {
                string[] pairs = dt3.Rows[0]["name"].ToString().Split(',');
                int userAt = 0;
                int giftAt = 1;
                for (int m = 0; m < (pairs.Length / 2); m++)
                {
                    if (System.Convert.ToInt32(pairs[giftAt].ToString()) == giftid)
                    {
                        if (uid == pairs[userAt].ToString())
                        {
                            won3Ago++;
                        }
                        break;
                    }
                    userAt += 2;
                    giftAt += 2;
                }
            }
            if ((dt4 != null) && (dt4.Rows.Count > 0))
            {
                string[] pairs = dt4.Rows[0]["name"].ToString().Split(',');
                int userAt = 0;
                int giftAt = 1;
                for (int n = 0; n < (pairs.Length / 2); n++)
                {
                    if (System.Convert.ToInt32(pairs[giftAt].ToString()) == giftid)
                    {
                        if (uid == pairs[userAt].ToString())
                        {
                            won4Ago++;
                        }
                        break;
                    }
                    userAt += 2;
                    giftAt += 2;
                }
            }
            if ((dt5 != null) && (dt5.Rows.Count > 0))
            {
                string[] pairs = dt5.Rows[0]["name"].ToString().Split(',');
                int userAt = 0;
                int giftAt = 1;
                for (int p = 0; p < (pairs.Length / 2); p++)
                {
                    if (System.Convert.ToInt32(pairs[giftAt].ToString()) == giftid)
                    {
                        if (uid == pairs[userAt].ToString())
                        {
                            won5Ago++;
                        }
                        break;
                    }
                    userAt += 2;
                    giftAt += 2;
                }
            }
            if ((dt6 != null) && (dt6.Rows.Count > 0))
            {
                string[] pairs = dt6.Rows[0]["name"].ToString().Split(',');
                int userAt = 0;
                int giftAt = 1;
                for (int q = 0; q < (pairs.Length / 2); q++)
                {
                    if (System.Convert.ToInt32(pairs[giftAt].ToString()) == giftid)
                    {
                        if (uid == pairs[userAt].ToString())
                        {
                            won6Ago++;
                        }
                        break;
                    }
                    userAt += 2;
                    giftAt += 2;
                }
            }
            // Later checks overwrite earlier ones, so the result comes from the last condition
            // that holds. A win in the current window alone gives 1, adding dt1 gives 2, adding
            // dt2 gives 3, adding dt3 gives 1, adding dt5 gives 2, adding dt4 gives 3, and adding
            // dt6 gives 1. Without a current-window win the result is 0.
            if (wonNow > 0)
            {
                trophies = 1;
            }
            if ((won1Ago > 0) && (wonNow > 0))
            {
                trophies = 2;
            }
            if (((won1Ago > 0) && (won2Ago > 0)) && (wonNow > 0))
            {
                trophies = 3;
            }
            if (((won1Ago > 0) && (won2Ago > 0)) && ((won3Ago > 0) && (wonNow > 0)))
            {
                trophies = 1;
            }
            if ((((won1Ago > 0) && (won2Ago > 0)) && ((won3Ago > 0) && (wonNow > 0))) && (won5Ago > 0))
            {
                trophies = 2;
            }
            if (((((won1Ago > 0) && (won2Ago > 0)) && ((won3Ago > 0) && (wonNow > 0))) && (won5Ago > 0)) && (won4Ago > 0))
            {
                trophies = 3;
            }
            if (((((won1Ago > 0) && (won2Ago > 0)) && (((won3Ago > 0) && (wonNow > 0)) && ((won5Ago > 0) && (won4Ago > 0)))) && (won6Ago > 0)) && (won4Ago > 0))
            {
                trophies = 1;
            }
            return trophies;
        }

        /// <summary>
        /// Returns a 'jiangbei' div holding i copies of the trophy image; an i of zero or less
        /// yields the empty div.
        /// </summary>
        private string Show(int i)
        {
            string str = "<div class='jiangbei'>";
            for (int j = 0; j < i; j++)
            {
                str = str + "<img src='http://sr.show.example/images/rank/jiangbei.gif' />";
            }
            return (str + "</div>");
        }

        /// <summary>
        /// Looks up idxstate for member idx and giftid through Mail.Select_MemberStateOfStar and
        /// renders that many trophy images, using the same markup as Show.
        /// </summary>
        private string Shows(string idx, int giftid)
        {
            DataTable table = Mail.Select_MemberStateOfStar(System.Convert.ToInt32(idx), giftid);
            // Defaults to one image when the lookup returns null or no rows. An idxstate of 0
            // renders an empty div, and a non-numeric idxstate throws.
            int num = 1;
            if ((table != null) && (table.Rows.Count > 0))
            {
                num = System.Convert.ToInt32(table.Rows[0]["idxstate"].ToString());
            }
            string str = "<div class='jiangbei'>";
            for (int i = 0; i < num; i++)
            {
                str = str + "<img src='http://sr.show.example/images/rank/jiangbei.gif' />";
            }
            return (str + "</div>");
        }

        /// <summary>
        /// Shortens the bound text to its first six characters plus "...", so "abcdefgh" becomes
        /// "abcdef..."; text of six or fewer characters comes back unchanged.
        /// </summary>
        public string RoomName(object obj)
        {
            string str = obj.ToString();
            if (str.Length <= 6)
            {
                return str;
            }
            return (str.Substring(0, 6) + "...");
        }

        /// <summary>
        /// Counts the characters in name that are ASCII letters or digits, testing one character at
        /// a time; "ab12中" gives 4.
        /// </summary>
        public int RoomName2(string name)
        {
            // On a single-character input, the two alternatives (a leading letter or a trailing
            // digit) amount to "is an ASCII letter or digit".
            Regex regex = new Regex("^[a-zA-Z]|[0-9]$");
            int num = 0;
            for (int i = 0; i < name.Length; i++)
            {
                string input = name.Substring(i, 1);
                if (regex.IsMatch(input))
                {
                    num++;
                }
            }
            return num;
        }
    }
}
