/*
 * Returns the signed-in member's sent-gift records as a single-quoted JavaScript array, one page
 * of up to PageSize rows at a time. GetData reads the user from Common.MediaUtil and picks a
 * Facade.InteractiveSystem query by the classify parameter. It turns the query's rows and total
 * count into a pageCount header followed by one object per gift. Without a user ID or member id
 * the queries are skipped and the response is an empty array.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Text;

public partial class Ajax_mySend_list : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        GetData();
    }

    /// <summary>
    /// 数据绑定
    /// </summary>
    private void GetData()
    {
        DataTable dt = new System.Data.DataTable();
       
        string userID = Common.MediaUtil.ReturnUserID();
        int   usermemberid = Common.MediaUtil.ReturnMemberId();

        // Both checks must pass; otherwise dt stays an empty table and ReCount stays 0.
        if (userID != "" && usermemberid != 0)
        {
            string classify = "all";

            //获取分类
            if (Request.QueryString["classify"] != null)
            {
                classify = Request.QueryString["classify"];
            }

            //获取页码
            short index;
            // An unparsable or out-of-range pageindex keeps PageIndex at 0.
            if (Request.QueryString["pageindex"] != null && short.TryParse(Request.QueryString["pageindex"], out index))
                PageIndex = index;

            // Matching is exact and case-sensitive: only Today, Week and Month select narrower
            // queries. Any other value, including the default all, gets the full history.
            switch (classify)
            {
                case "Today":
                    dt = Facade.InteractiveSystem.MySentToday(usermemberid, PageIndex, PageSize, out ReCount);
                    break;
                case "Week":
                    dt = Facade.InteractiveSystem.MySentTheWeek(usermemberid, PageIndex, PageSize, out ReCount);
                    break;
                case "Month":
                    dt = Facade.InteractiveSystem.MySentTheMonth(usermemberid, PageIndex, PageSize, out ReCount);
                    break;
                default:
                    dt = Facade.InteractiveSystem.MySentAll(usermemberid, PageIndex, PageSize, out ReCount);
                    break;
            }
            
        }

        

        // ReCount comes from the chosen query: 250 records give 249/100 + 1 = 3 pages.
        pageCount = (ReCount - 1) / PageSize + 1;

        StringBuilder Ret = new StringBuilder();

        // No rows means a bare [] with no pageCount header.
        if (dt.Rows.Count > 0)
        { 
            Ret.Append("[");

            Ret.Append("{");

            Ret.AppendFormat("'pageCount':'{0}'", pageCount.ToString());
            Ret.Append("}");

            foreach (DataRow r in dt.Rows)
            {
                // Multiplies quantity by price in single precision and floors the result below: 3
                // gifts at 9.9 give 29.7 and report 29.
                double bill = Convert.ToSingle(r["gif_num"]) * Convert.ToSingle(r["price"]);

                Ret.Append(",{");

                Ret.AppendFormat("'roomidx':'{0}',", r["roomidx"].ToString());
                // The fromidx field is filled from the toidx column.
                Ret.AppendFormat("'fromidx':'{0}',", r["toidx"].ToString());
                Ret.AppendFormat("'giftname':'{0}',", HttpUtility.JavaScriptStringEncode(r["gift_name"].ToString()));
                Ret.AppendFormat("'pic':'{0}',", r["pic_url"].ToString());
                // insert_time is written with its default ToString format, not reformatted.
                Ret.AppendFormat("'time':'{0}',", r["insert_time"].ToString());
                Ret.AppendFormat("'num':'{0}',", r["gif_num"].ToString());
                Ret.AppendFormat("'bill':'{0}',", Convert.ToString(Math.Floor(bill)));
                Ret.AppendFormat("'nickname':'{0}',", HttpUtility.JavaScriptStringEncode(r["nickname"].ToString()));
                Ret.AppendFormat("'roomname':'{0}'", HttpUtility.JavaScriptStringEncode(r["roomname"].ToString()));
                Ret.Append("}");
            }
            Ret.Append("]");
        }
        else
        {
            Ret.Append("[");
            Ret.Append("]");
        }
        Response.Write(Ret.ToString());
    }

    private int PageIndex = 0;
    private int PageSize = 100;
    private int ReCount = 0;
    private int pageCount = 1;
}
