/*
 * Serves one page of gifts sent during a recorded video, using liveid and pageindex from the query
 * string. The gift table from InteractiveSystem.RecordVideoGift is cached for ten minutes through
 * setCache under "RecordVideoList_dtGift_" plus the live id. The reply is an array with an object
 * holding the total gift count, followed by up to seven gift objects chosen by their rowNo column.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Facade;
using Common;

public partial class Ajax_RecordVideo_GiftList:System.Web.UI.Page
{
    protected string liveid;

    protected void Page_Load(object sender, EventArgs e)
    {
        string liveid = "";
        // Without a liveid the request ends here with an empty body.
        if (Request.QueryString["liveid"] == null) Response.End();
        liveid = Request.QueryString["liveid"];
        DataTable dtGift = new DataTable();
        //cache数据
        if (Cache["RecordVideoList_dtGift_" + liveid] == null)
        {
            dtGift = InteractiveSystem.RecordVideoGift(liveid);
            // setCache adds the "RecordVideoList_" prefix, so the stored key matches the one
            // checked above, and if another request stored the entry first, the cached table is
            // returned instead of the new one.
            dtGift = setCache("dtGift_" + liveid, dtGift);
        }
        else
        {
            dtGift = (DataTable)Cache["RecordVideoList_dtGift_" + liveid];
        }
        // An empty gift table ends the response with no output, not with an empty array.
        if (dtGift.Rows.Count < 1) Response.End();

        //当前页
        int pageIndex = 0;
        //一页记录数
        int pageSize = 7;
        //当前页记录起始索引
        int pageStart = 0;
        //当前页记录结束索引
        int pageEnd = 0;

        // A missing pageindex means page 0, and a non-numeric one makes Convert.ToInt16 throw.
        if (Request.QueryString["pageindex"] != null) pageIndex = Convert.ToInt16(Request.QueryString["pageindex"]);

        // With 17 rows and page 2, pageEnd is 3*7-1 = 20, which is clamped to 16, and pageStart
        // becomes 14, so the filter is "rowNo>=14 and rowNo<=16".
        pageEnd = (pageIndex + 1) * pageSize - 1;
        if (pageEnd >= dtGift.Rows.Count) pageEnd = dtGift.Rows.Count - 1;
        string whereFilter = "rowNo>={0} and rowNo<={1}";
        pageStart = pageIndex * pageSize;
        string filter = string.Format(whereFilter, pageStart.ToString(), pageEnd.ToString());
        // Clone copies only the columns, so ImportRow fills an empty table of the same shape with
        // the matched rows.
        DataTable dtDous = dtGift.Clone();

        DataRow[] dr= dtGift.Select(filter);
        foreach(DataRow drDus in dr)
        {
            dtDous.ImportRow(drDus);
        }
             
        StringBuilder result = new StringBuilder();
        result.Append("[");

        result.Append("{");
        // The count covers the whole cached table, not just the current page.
        result.AppendFormat("'commentCount':'{0}'", dtGift.Rows.Count.ToString());
        result.Append("},");

        for (int i=0;i<dtDous.Rows.Count;i++)
        {
            result.Append("{");
            result.AppendFormat("'nickname':'{0}',", HttpUtility.JavaScriptStringEncode(dtDous.Rows[i]["nickname"].ToString()));
            result.AppendFormat("'gift':'{0}',", dtDous.Rows[i]["gift_name"].ToString());
            result.AppendFormat("'pic':'{0}',", dtDous.Rows[i]["pic_url"].ToString());
            result.AppendFormat("'blog':'{0}',", "http://" + HttpUtility.JavaScriptStringEncode(dtDous.Rows[i]["userid"].ToString()) + ".members.example");
            result.AppendFormat("'num':'{0}'", dtDous.Rows[i]["gif_num"].ToString());
            result.Append("},");
        }
        // This drops the trailing comma after the last object, and when the page matches no rows
        // only the count object remains.
        result.Remove(result.Length - 1, 1);
        result.Append("]");
        Response.Write(result.ToString());

    }
    #region 缓存数据处理====================================
    private DataTable setCache(string cacheName, DataTable sourceData)
    {
        string key = "RecordVideoList_";
        DataTable dtSource = new DataTable();
        key += cacheName;
        if (Cache[key] == null)
        {
            // The expiry is absolute, so the gift list refreshes at most every ten minutes per
            // live id.
            Cache.Insert(key, sourceData, null, DateTime.Now.AddMinutes(10), System.Web.Caching.Cache.NoSlidingExpiration);
        }
        dtSource = (DataTable)Cache[key];
        return dtSource;
    }
    #endregion
}
