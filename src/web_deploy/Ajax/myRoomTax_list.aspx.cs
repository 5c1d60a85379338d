/*
 * Returns the signed-in member's room tax records as a single-quoted, JSON-like array, one page at
 * a time. GetData picks a Facade query based on classify and takes the total count that query
 * reports. It works out the page count from that total and writes the array straight to the
 * response. The first element holds pageCount and each later element holds one record.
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

public partial class Ajax_myRoomTax_list : System.Web.UI.Page
{
    private int PageIndex = 0;
    /// <summary>
    /// Rows per page, also used as the divisor when computing pageCount.
    /// </summary>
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
        string userid = Common.MediaUtil.ReturnUserID();
        int uidx = Common.MediaUtil.ReturnMemberId();
        if (userid != "" && uidx != 0)
        {
            string classify = "all";
            if(Request.QueryString["classify"] != null)
            {
                classify = Request.QueryString["classify"];
            }
            // If pageindex is missing or is not a valid short, PageIndex stays 0.
            short index;
            if (Request.QueryString["pageindex"] != null && short.TryParse(Request.QueryString["pageindex"], out index))
                PageIndex = index;

            // "Today", "Week" and "Month" each pick a dated query; any other value, including the
            // default "all", returns every record.
            switch (classify)
            {
                case "Today"://本日
                    dt = Facade.InteractiveSystem.MyRoomTaxToday(uidx,PageIndex,PageSize,out ReCount);
                    break;
                case "Week":
                    dt = Facade.InteractiveSystem.MyRoomTaxTheWeek(uidx,PageIndex,PageSize,out ReCount);
                    break;
                case "Month":
                    dt = Facade.InteractiveSystem.MyRoomTaxTheMonth(uidx,PageIndex,PageSize,out ReCount);
                    break;
                default:
                    dt = Facade.InteractiveSystem.MyRoomTaxAll(uidx,PageIndex,PageSize,out ReCount);
                    break;
            }

        }
        // Rounds up to whole pages: ReCount 250 gives 249/100+1 = 3. ReCount 0, which is also what
        // a visitor who is not signed in gets, gives -1/100+1 = 1 because C# integer division
        // truncates toward zero.
        pageCount = (ReCount - 1) / PageSize + 1;


        StringBuilder str = new StringBuilder();

        // When there are no rows the output is an empty array, so the client gets no pageCount
        // element.
        if (dt.Rows.Count > 0)
        {
            str.Append("[");

            str.Append("{");
            str.AppendFormat("'pageCount':'{0}'", pageCount.ToString());
            str.Append("}");

            foreach (DataRow item in dt.Rows)
            {

                // The bill is 5% of quantity times unit price, rounded down later: 3 gifts at 100
                // give 15, and 1 gift at 30 gives 1.5, written as 1.
                double bill = Convert.ToSingle(item["gif_num"])*Convert.ToSingle(item["price"])*0.05;


                str.Append(",{");
                str.AppendFormat("'toidx':'{0}',", item["toidx"].ToString());
                str.AppendFormat("'fromidx':'{0}',", item["fromidx"].ToString());
                // Name fields pass through JavaScriptStringEncode so that a quote inside a name
                // does not end the single-quoted value.
                str.AppendFormat("'giftname':'{0}',", HttpUtility.JavaScriptStringEncode(item["gift_name"].ToString()));
                str.AppendFormat("'pic':'{0}',", item["pic_url"].ToString());
                str.AppendFormat("'time':'{0}','num':'{1}',", item["insert_time"].ToString(), item["gif_num"].ToString());
                str.AppendFormat("'bill':'{0}',", Convert.ToString(Math.Floor(bill)));
                str.AppendFormat("'tonickname':'{0}',", HttpUtility.JavaScriptStringEncode(item["tonickname"].ToString()));
                str.AppendFormat("'fromnickname':'{0}'", HttpUtility.JavaScriptStringEncode(item["fromnickname"].ToString()));
                str.Append("}");
            }

            str.Append("]");
        }
        else
        {
            str.Append("[");
            str.Append("]");
        }

        Response.Write(str.ToString());

    }
}
