/*
 * Fills a contest results page on first load from a single singcompetition instance. One repeater
 * gets a date-bounded ranking and nine more get SelectSingRanking2 results with different
 * arguments. A further list is not bound but rendered by hand into haixuan_memeber as HTML table
 * rows, two entrants per row with a link and an encoded nickname, the last three rows carrying an
 * extra image. Nothing is queried on postback.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Text;

public class Tg_singcompition_jincheng : System.Web.UI.Page
{
    /// <summary>
    /// Repeater1 to Repeater10 each get their DataSource and then DataBind once in Page_Load; rows
    /// appear only after DataBind follows the DataSource assignment.
    /// </summary>
    protected Repeater Repeater1;
    protected Repeater Repeater2;
    protected Repeater Repeater3;
    protected Repeater Repeater4;
    protected Repeater Repeater5;
    protected Repeater Repeater6;
    protected Repeater Repeater7;
    protected Repeater Repeater8;
    protected Repeater Repeater9;
    protected Repeater Repeater10;

    /// <summary>
    /// Holds the hand-built table rows; it stays empty when the list query returns null or no rows,
    /// and on postbacks.
    /// </summary>
    public string haixuan_memeber = string.Empty;

    protected void Page_Load(object sender, EventArgs e)
    {
        // On postbacks nothing is rebound; the repeaters show whatever their view state restores,
        // if view state is on.
        if (!IsPostBack)
        {
            #region 歌手排行

            singcompetition comp = new singcompetition();
            // Only this repeater's query takes a start and end time; all the others use
            // SelectSingRanking2.
            Repeater1.DataSource = comp.SelectSingRanking(106,"2011-04-05 00:00:00","2011-06-05 23:59:59");
			Repeater1.DataBind();

            // Each builder takes one pair of entrants, so thirteen builders cover at most 26 list
            // positions, and joining them in order keeps the list order.
            StringBuilder sw1 = new StringBuilder();
            StringBuilder sw2 = new StringBuilder();
            StringBuilder sw3 = new StringBuilder();
            StringBuilder sw4 = new StringBuilder();
            StringBuilder sw5 = new StringBuilder();
            StringBuilder sw6 = new StringBuilder();
            StringBuilder sw7 = new StringBuilder();
            StringBuilder sw8 = new StringBuilder();
            StringBuilder sw9 = new StringBuilder();
            StringBuilder sw10 = new StringBuilder();
            StringBuilder sw11 = new StringBuilder();
            StringBuilder sw12 = new StringBuilder();
            StringBuilder sw13 = new StringBuilder();

            // Rows are read by the USER_ID and nickName columns below, so the result must carry
            // both or the indexer throws.
            DataTable HaixuanList = comp.SelectSingRanking2(0, 1, 2, "member");

            if (HaixuanList != null && HaixuanList.Rows.Count > 0)
            {
                // Padding to an even count lets every even index read its partner at i + 1 without
                // going past the end. Example: 5 rows become 6, giving pairs 0-1, 2-3 and 4-5, and
                // the added row's empty values format as blank text.
                if (HaixuanList.Rows.Count % 2 == 1) HaixuanList.Rows.Add(HaixuanList.NewRow());   // the last one alone gets an empty partner
                #region 输出海选选手名单
                // The loop visits every row including any padding row, but only even positions
                // produce output.
                for (int i = 0; i < HaixuanList.Rows.Count; i++)
                {
                    // IndexOf of row i is i itself, so only even positions 0 to 24 match a case;
                    // odd positions are skipped because they were already written as the partner
                    // of the row before.
                    switch (HaixuanList.Rows.IndexOf(HaixuanList.Rows[i]))
                    {
                       
                        // Case 0 opens the first table row with entrants 0 and 1; each later even
                        // case repeats the same two-cell pattern for its own pair and builder.
                        case 0:
                            // USER_ID fills the link path and title, and nickName is HTML-encoded
                            // as the link text; this cell opens the table row.
                            sw1.AppendFormat("<tr><td><a href=\"http://ok.jalvabex.com.cn/{0}\"  title=\"{0}\" target=\"_blank\">{1}</a></td>", HaixuanList.Rows[i]["USER_ID"], HttpUtility.HtmlEncode(HaixuanList.Rows[i]["nickName"]));
                            // The partner row i + 1 fills the second cell and closes the table
                            // row.
                            sw1.AppendFormat("<td><a href=\"http://ok.jalvabex.com.cn/{0}\"  title=\"{0}\" target=\"_blank\">{1}</a></td></tr>", HaixuanList.Rows[i + 1]["USER_ID"], HttpUtility.HtmlEncode(HaixuanList.Rows[i + 1]["nickName"]));
                            break;
                        case 2:
                            sw2.AppendFormat("<tr><td><a href=\"http://ok.jalvabex.com.cn/{0}\"  title=\"{0}\" target=\"_blank\">{1}</a></td>", HaixuanList.Rows[i]["USER_ID"], HttpUtility.HtmlEncode(HaixuanList.Rows[i]["nickName"]));
                            sw2.AppendFormat("<td><a href=\"http://ok.jalvabex.com.cn/{0}\"  title=\"{0}\" target=\"_blank\">{1}</a></td></tr>", HaixuanList.Rows[i + 1]["USER_ID"], HttpUtility.HtmlEncode(HaixuanList.Rows[i + 1]["nickName"]));
                            break;
                        case 4:
                            sw3.AppendFormat("<tr><td><a href=\"http://ok.jalvabex.com.cn/{0}\"  title=\"{0}\" target=\"_blank\">{1}</a></td>", HaixuanList.Rows[i]["USER_ID"], HttpUtility.HtmlEncode(HaixuanList.Rows[i]["nickName"]));
                            sw3.AppendFormat("<td><a href=\"http://ok.jalvabex.com.cn/{0}\"  title=\"{0}\" target=\"_blank\">{1}</a></td></tr>", HaixuanList.Rows[i + 1]["USER_ID"], HttpUtility.HtmlEncode(HaixuanList.Rows[i + 1]["nickName"]));
                            break;
                        case 6:
                            sw4.AppendFormat("<tr><td><a href=\"http://ok.jalvabex.com.cn/{0}\"  title=\"{0}\" target=\"_blank\">{1}</a></td>", HaixuanList.Rows[i]["USER_ID"], HttpUtility.HtmlEncode(HaixuanList.Rows[i]["nickName"]));
                            sw4.AppendFormat("<td><a href=\"http://ok.jalvabex.com.cn/{0}\"  title=\"{0}\" target=\"_blank\">{1}</a></td></tr>", HaixuanList.Rows[i + 1]["USER_ID"], HttpUtility.HtmlEncode(HaixuanList.Rows[i + 1]["nickName"]));
                            break;
                        case 8:
                            sw5.AppendFormat("<tr><td><a href=\"http://ok.jalvabex.com.cn/{0}\"  title=\"{0}\" target=\"_blank\">{1}</a></td>", HaixuanList.Rows[i]["USER_ID"], HttpUtility.HtmlEncode(HaixuanList.Rows[i]["nickName"]));
                            sw5.AppendFormat("<td><a href=\"http://ok.jalvabex.com.cn/{0}\"  title=\"{0}\" target=\"_blank\">{1}</a></td></tr>", HaixuanList.Rows[i + 1]["USER_ID"], HttpUtility.HtmlEncode(HaixuanList.Rows[i + 1]["nickName"]));
                            break;
                        case 10:
                            sw6.AppendFormat("<tr><td><a href=\"http://ok.jalvabex.com.cn/{0}\"  title=\"{0}\" target=\"_blank\">{1}</a></td>", HaixuanList.Rows[i]["USER_ID"], HttpUtility.HtmlEncode(HaixuanList.Rows[i]["nickName"]));
                            sw6.AppendFormat("<td><a href=\"http://ok.jalvabex.com.cn/{0}\"  title=\"{0}\" target=\"_blank\">{1}</a></td></tr>", HaixuanList.Rows[i + 1]["USER_ID"], HttpUtility.HtmlEncode(HaixuanList.Rows[i + 1]["nickName"]));
                            break;
                        case 12:
                            sw7.AppendFormat("<tr><td><a href=\"http://ok.jalvabex.com.cn/{0}\"  title=\"{0}\" target=\"_blank\">{1}</a></td>", HaixuanList.Rows[i]["USER_ID"], HttpUtility.HtmlEncode(HaixuanList.Rows[i]["nickName"]));
                            sw7.AppendFormat("<td><a href=\"http://ok.jalvabex.com.cn/{0}\"  title=\"{0}\" target=\"_blank\">{1}</a></td></tr>", HaixuanList.Rows[i + 1]["USER_ID"], HttpUtility.HtmlEncode(HaixuanList.Rows[i + 1]["nickName"]));
                            break;
                        case 14:
                            sw8.AppendFormat("<tr><td><a href=\"http://ok.jalvabex.com.cn/{0}\"  title=\"{0}\" target=\"_blank\">{1}</a></td>", HaixuanList.Rows[i]["USER_ID"], HttpUtility.HtmlEncode(HaixuanList.Rows[i]["nickName"]));
                            sw8.AppendFormat("<td><a href=\"http://ok.jalvabex.com.cn/{0}\"  title=\"{0}\" target=\"_blank\">{1}</a></td></tr>", HaixuanList.Rows[i + 1]["USER_ID"], HttpUtility.HtmlEncode(HaixuanList.Rows[i + 1]["nickName"]));
                            break;
                        case 16:
                            sw9.AppendFormat("<tr><td><a href=\"http://ok.jalvabex.com.cn/{0}\"  title=\"{0}\" target=\"_blank\">{1}</a></td>", HaixuanList.Rows[i]["USER_ID"], HttpUtility.HtmlEncode(HaixuanList.Rows[i]["nickName"]));
                            sw9.AppendFormat("<td><a href=\"http://ok.jalvabex.com.cn/{0}\"  title=\"{0}\" target=\"_blank\">{1}</a></td></tr>", HaixuanList.Rows[i + 1]["USER_ID"], HttpUtility.HtmlEncode(HaixuanList.Rows[i + 1]["nickName"]));
                            break;
                        case 18:
                            sw10.AppendFormat("<tr><td><a href=\"http://ok.jalvabex.com.cn/{0}\"  title=\"{0}\" target=\"_blank\">{1}</a></td>", HaixuanList.Rows[i]["USER_ID"], HttpUtility.HtmlEncode(HaixuanList.Rows[i]["nickName"]));
                            sw10.AppendFormat("<td><a href=\"http://ok.jalvabex.com.cn/{0}\"  title=\"{0}\" target=\"_blank\">{1}</a></td></tr>", HaixuanList.Rows[i + 1]["USER_ID"], HttpUtility.HtmlEncode(HaixuanList.Rows[i + 1]["nickName"]));
                            break;
                        case 20:
                            // Positions 20 to 24 get the same cells plus an image after each link.
                            sw11.AppendFormat("<tr><td><a href=\"http://ok.jalvabex.com.cn/{0}\"  title=\"{0}\" target=\"_blank\">{1}</a><img src=\"singpic0427/tuijian.gif\" /></td>", HaixuanList.Rows[i]["USER_ID"], HttpUtility.HtmlEncode(HaixuanList.Rows[i]["nickName"]));
                            sw11.AppendFormat("<td><a href=\"http://ok.jalvabex.com.cn/{0}\"  title=\"{0}\" target=\"_blank\">{1}</a><img src=\"singpic0427/tuijian.gif\" /></td></tr>", HaixuanList.Rows[i + 1]["USER_ID"], HttpUtility.HtmlEncode(HaixuanList.Rows[i + 1]["nickName"]));
                            break;
                        case 22:
                            sw12.AppendFormat("<tr><td><a href=\"http://ok.jalvabex.com.cn/{0}\"  title=\"{0}\" target=\"_blank\">{1}</a><img src=\"singpic0427/tuijian.gif\" /></td>", HaixuanList.Rows[i]["USER_ID"], HttpUtility.HtmlEncode(HaixuanList.Rows[i]["nickName"]));
                            sw12.AppendFormat("<td><a href=\"http://ok.jalvabex.com.cn/{0}\"  title=\"{0}\" target=\"_blank\">{1}</a><img src=\"singpic0427/tuijian.gif\" /></td></tr>", HaixuanList.Rows[i + 1]["USER_ID"], HttpUtility.HtmlEncode(HaixuanList.Rows[i + 1]["nickName"]));
                            break;
                        case 24:
                            // Position 24 writes only its own entrant, then an empty second cell
                            // to close the row.
                            sw13.AppendFormat("<tr><td><a href=\"http://ok.jalvabex.com.cn/{0}\"  title=\"{0}\" target=\"_blank\">{1}</a><img src=\"singpic0427/tuijian.gif\" /></td>", HaixuanList.Rows[i]["USER_ID"], HttpUtility.HtmlEncode(HaixuanList.Rows[i]["nickName"]));
                            // With an empty argument array the text is written as is.
                            sw13.AppendFormat("<td></td></tr>", new object[0]);
                            break;
                    }
                }
                #endregion
                // Joining in builder order gives the rows in list order, at most 13 table rows.
                haixuan_memeber = sw1.ToString() + sw2.ToString() + sw3.ToString() + sw4.ToString() + sw5.ToString() + sw6.ToString() + sw7.ToString() + sw8.ToString() + sw9.ToString() + sw10.ToString() + sw11.ToString() + sw12.ToString() + sw13.ToString();

            }

            #endregion
            #region 知名度排行榜

            // Each remaining repeater issues its own query, so a first load makes ten
            // SelectSingRanking2 calls plus the one SelectSingRanking call.
            Repeater2.DataSource = comp.SelectSingRanking2(106, 1, 2,"Popularity");
			Repeater2.DataBind();
            #endregion

            #region 海选人气TOP3
            // Across these regions the third argument steps from 2 to 5, the first switches
            // between 0 and 106, and the last between the sing, member and Popularity keys.
            Repeater3.DataSource = comp.SelectSingRanking2(0, 1, 3, "sing");
            Repeater3.DataBind();
            #endregion
            #region 海选知名度TOP3
            Repeater4.DataSource = comp.SelectSingRanking2(0, 1, 3, "member");
            Repeater4.DataBind();
            #endregion
            #region 复赛知名度TOP3
            Repeater5.DataSource = comp.SelectSingRanking2(106, 1, 3, "Popularity");
            Repeater5.DataBind();
            #endregion
            #region 复赛人气TOP3
            Repeater6.DataSource = comp.SelectSingRanking2(0, 1, 4, "sing");
            Repeater6.DataBind();
            #endregion
            #region 复赛知名度TOP3
            Repeater7.DataSource = comp.SelectSingRanking2(0, 1, 4, "member");
            Repeater7.DataBind();
            #endregion
            #region 复赛人气TOP3
            Repeater8.DataSource = comp.SelectSingRanking2(106, 1, 4, "Popularity");
            Repeater8.DataBind();
            #endregion
            #region 总人气TOP3
            Repeater9.DataSource = comp.SelectSingRanking2(0, 1, 5, "sing");
            Repeater9.DataBind();
            #endregion
            #region 总知名度TOP3
            Repeater10.DataSource = comp.SelectSingRanking2(0, 1, 5, "member");
            Repeater10.DataBind();
            #endregion


        }


    }

    /// <summary> 返回已登录用户的信息 </summary>
    new protected global::System.Web.Profile.DefaultProfile Profile
    {
        // The cast throws InvalidCastException if Context.Profile is not a DefaultProfile.
        get
        { return (global::System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }
    /// <summary> 返回包含此页的应用程序实例 </summary>
    protected global::ASP.global_asax ApplicationInstance
    {
        // This cast likewise needs the application instance to be the global_asax class.
        get
        { return (global::ASP.global_asax)this.Context.ApplicationInstance; }
    }



}
