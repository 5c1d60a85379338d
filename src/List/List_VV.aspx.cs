/*
 * Serves the live-room list in two ways. The type listing is produced whole by
 * Facade.SOCKETSRoomSystem.WriteOBJ and written through unchanged. A keyword search is paged here,
 * twelve rooms at a time, and Page_Load routes to it only when type is 0 and a keyword is given.
 * The search output is a single-quoted array: a {'pageCount':'N'} object first, then each room
 * after a comma.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

public partial class Ajax_List_ListS : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Convert.ToInt16 throws on non-numeric or out-of-range type text.
        if (Request.QueryString["type"] != null && Request.QueryString["type"].Length > 0)
            LiveType = Convert.ToInt16(Request.QueryString["type"]);

        if(LiveType == 0 && Request.QueryString["keyword"] != null && Request.QueryString["keyword"].Length  > 0)
            GetSearchList();
        else
            GetTypeList();
    }

    private void GetTypeList()
    {
        string val = "";

        if (Request.QueryString["type"] != null && Request.QueryString["type"].Length > 0)
            LiveType = Convert.ToInt16(Request.QueryString["type"]);

        if (Request.QueryString["pageIndex"] != null && Request.QueryString["pageIndex"].Length > 0)
            PageIndex = Convert.ToInt16(Request.QueryString["pageIndex"]);

       
        // Type and zero-based page are passed as parsed; the format of val comes entirely from
        // WriteOBJ.
        val = Facade.SOCKETSRoomSystem.WriteOBJ(LiveType, PageIndex);

        Response.Write(val);
    }

    private void GetSearchList()
    {
        StringBuilder ret = new StringBuilder();
        string keyword = "";
        DataTable dt = new System.Data.DataTable();

        if (Request.QueryString["pageIndex"] != null && Request.QueryString["pageIndex"].Length > 0)
            PageIndex = Convert.ToInt16(Request.QueryString["pageIndex"]);

        if (Request.QueryString["keyword"] != null && Request.QueryString["keyword"].Length > 0)
            keyword = Request.QueryString["keyword"];

        //搜索已经直接排序
        DataTable dt2 = new DataTable();
        dt2 = Facade.MemeberSystem.Search(keyword);

        liveCount = dt2.Rows.Count;
        // With 12 or fewer results everything is returned and pageIndex is ignored. With 30
        // results and pageIndex 2, the loop copies rows 24 to 29 and pageCount is 29/12 + 1 = 3.
        if (dt2.Rows.Count <= PageSize)
        {
            dt = dt2;
        }
        else
        {
            dt = dt2.Clone();
            for (int i = PageIndex * PageSize; i < (PageIndex + 1) * PageSize && i < liveCount; i++)
            {
                dt.ImportRow(dt2.Rows[i]);
            }
        }
        
        pageCount = (liveCount - 1) / PageSize + 1;

        ret.Append("[");

        ret.Append("{");

        ret.AppendFormat("'pageCount':'{0}'", pageCount.ToString());
        ret.Append("}");

        foreach (DataRow r in dt.Rows)
        {
            ret.Append(",{");

            ret.AppendFormat("'pic':'{0}',", HttpUtility.JavaScriptStringEncode(r["livePicurl"].ToString()));
            // The title field holds the nickname column, and no relative age is written.
            ret.AppendFormat("'title':'{0}',", HttpUtility.JavaScriptStringEncode(r["nickname"].ToString()));
            // An empty insertTime gives an empty time instead of reaching Convert.ToDateTime.
            ret.AppendFormat("'time':'{0}',", r["insertTime"].ToString().Length > 0 ? Convert.ToDateTime(r["insertTime"]).ToString("yyyy-MM-dd HH:mm") : "");
            ret.AppendFormat("'max':'{0}',", r["maxNum"].ToString());
            ret.AppendFormat("'idx':'{0}',", r["idx"].ToString());
            ret.AppendFormat("'online':'{0}'", r["onlinenum"].ToString());

            ret.Append("}");
        }
        ret.Append("]");
        Response.Write(ret.ToString());
    }

    private int LiveType = 0;
    private int PageIndex = 0;
    /// <summary>
    /// Rows per search page, and also the divisor for pageCount.
    /// </summary>
    private int PageSize = 12;
    private int liveCount = 0;
    private int pageCount = 1;
}
