using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Text;

public partial class Ajax_myReceive_list : System.Web.UI.Page
{
    /// <summary>
    /// PageIndex stays 0 when pageindex is missing or does not parse as a short.
    /// </summary>
    private int PageIndex = 0;
    private int PageSize = 100;
    private int ReCount = 0;
    private int pageCount = 1;

    protected void Page_Load(object sender, EventArgs e)
    {
        GetData();
    }

    private void GetData()
    {
        DataTable dt = new DataTable();

        string userId = Common.MediaUtil.ReturnUserID();
        int memberId = Common.MediaUtil.ReturnMemberId();
        // Without both a user id and a member id, dt stays empty and the response is "[]".
        if (userId != "" && memberId != 0)
        {
            string classify = "all";
            if (Request.QueryString["classify"] != null)
            {
                classify = Request.QueryString["classify"];
            }
            short index;
            if (Request.QueryString["pageindex"] != null && short.TryParse(Request.QueryString["pageindex"], out index))
                PageIndex = index;

            // Matching is case-sensitive: only "Today", "Week" and "Month" pick a range, and
            // anything else reads all records.
            switch (classify)
            {
                case "Today":
                    dt = Facade.InteractiveSystem.MyReceiveToday(memberId, PageIndex, PageSize, ref ReCount);
                    break;
                case "Week":
                    dt = Facade.InteractiveSystem.MyReceiveTheWeek(memberId, PageIndex, PageSize, ref ReCount);
                    break;
                case "Month":
                    dt = Facade.InteractiveSystem.MyReceiveTheMonth(memberId, PageIndex, PageSize, ref ReCount);
                    break;
                default:
                    dt = Facade.InteractiveSystem.MyReceiveAll(memberId, PageIndex, PageSize, ref ReCount);
                    break;
            }
        }
        // Ceiling division. ReCount 250 gives 249/100+1 = 3 pages, and ReCount 0 gives -1/100+1 =
        // 1, because integer division truncates toward zero.
        pageCount = (ReCount - 1) / PageSize + 1;
        StringBuilder sb = new StringBuilder();
        if (dt.Rows.Count > 0)
        {
            // The first array element carries only pageCount. Each data row follows it with a
            // leading comma.
            sb.Append("[");
            sb.Append("{");
            sb.AppendFormat("'pageCount':'{0}'", pageCount.ToString());
            sb.Append("}");

            foreach (DataRow dr in dt.Rows)
            {
                // The bill is 45% of count times price and is floored below. For example, 3 × 10 ×
                // 0.45 = 13.5 becomes 13.
                double giftbill = Convert.ToSingle(dr["gif_num"]) * Convert.ToSingle(dr["price"]) * 0.45;
                sb.Append(",{");
                sb.AppendFormat("'roomidx':'{0}',", dr["roomidx"].ToString());
                sb.AppendFormat("'fromidx':'{0}',", dr["fromidx"].ToString());
                // Free-text fields go through JavaScriptStringEncode so a quote cannot end the
                // single-quoted value.
                sb.AppendFormat("'giftname':'{0}',", HttpUtility.JavaScriptStringEncode(dr["gift_name"].ToString()));
                sb.AppendFormat("'pic':'{0}',", dr["pic_url"].ToString());
                sb.AppendFormat("'time':'{0}',", dr["insert_time"].ToString());
                sb.AppendFormat("'num':'{0}',", dr["gif_num"].ToString());
                sb.AppendFormat("'bill':'{0}',", Convert.ToString(Math.Floor(giftbill)));
                sb.AppendFormat("'nickname':'{0}',", HttpUtility.JavaScriptStringEncode(dr["nickname"].ToString()));
                sb.AppendFormat("'roomname':'{0}'", HttpUtility.JavaScriptStringEncode(dr["roomname"].ToString()));
                sb.Append("}");

            }
            sb.Append("]");

        }
        else
        {
            sb.Append("[");
            sb.Append("]");
        }
        Response.Write(sb.ToString());
    }
}
