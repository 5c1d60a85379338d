/*
 * Returns one page of comments for a recorded video as a JavaScript-style array. The first object
 * holds the total comment count. Up to four comment objects follow, each with nickname, text, a
 * per-user site address and time. The full comment table for each liveid is cached for ten minutes
 * through setCache. The page is cut from that table by its rowNo column.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Facade;

public partial class Ajax_RecordVideo_CommentList : System.Web.UI.Page
{
    protected string liveid;
    protected void Page_Load(object sender, EventArgs e)
    {
        liveid = "";
        // Response.End ends the request by throwing ThreadAbortException, so the lines below run
        // only when liveid is present.
        if (Request.QueryString["liveid"]==null)
            Response.End();
        liveid = Request.QueryString["liveid"];

        DataTable dtComment = new DataTable();
        if (Cache["RecordVideoList_dtComment_" + liveid] == null)
        {
            dtComment = InteractiveSystem.CommentList(liveid); 
            // setCache adds the RecordVideoList_ prefix, which gives the same key checked above:
            // RecordVideoList_dtComment_<liveid>.
            setCache("dtComment_" + liveid, dtComment);
        }
        else
        {
            dtComment = (DataTable)Cache["RecordVideoList_dtComment_" + liveid] ;
        }
        // With no comments nothing is written, not even the count.
        if (dtComment.Rows.Count < 1) Response.End();
        int j = 0;
        int jj=4;
        int k = 0;
        if (Request.QueryString["pageindex"] != null)
            j = Convert.ToInt16(Request.QueryString["pageindex"]);
        // Page j covers rowNo from j*4 to j*4+3, and the upper bound is clipped to Rows.Count - 1.
        // For example, pageindex=2 with 10 rows gives 8 to 11, clipped to 9.
        k = (j + 1) * jj - 1;
        if (k >= dtComment.Rows.Count)
            k = dtComment.Rows.Count - 1;

        string sel = "rowNo>={0} and rowNo<={1}";
        sel = String.Format(sel, (j * jj).ToString(), k.ToString());

        DataTable dt = new DataTable();
        // Clone copies only the schema, so ImportRow fills an empty table that has the same
        // columns.
        dt = dtComment.Clone();
        DataRow[] drs = dtComment.Select(sel);
        for (int i = 0; i < drs.Length; i++)
        {
            dt.ImportRow(drs[i]);
        }
        StringBuilder sbU = new StringBuilder();
        sbU.Append("[");
        sbU.Append("{");
        sbU.AppendFormat("'commentCount':'{0}'", dtComment.Rows.Count.ToString());
        sbU.Append("},");

        for (int i = 0; i < dt.Rows.Count; i++)
        {
            sbU.Append("{"); 
            sbU.AppendFormat("'nickname':'{0}',", HttpUtility.JavaScriptStringEncode(dt.Rows[i]["nickname"].ToString()));//用户昵称
            sbU.AppendFormat("'comment':'{0}',", HttpUtility.JavaScriptStringEncode(dt.Rows[i]["comcontext"].ToString()));//发表的评论
            // The user's site address uses the encoded user id as the subdomain.
            sbU.AppendFormat("'blog':'{0}',", "http://" + HttpUtility.JavaScriptStringEncode(dt.Rows[i]["userid"].ToString()) + ".users.example");//用户的个人站点
            sbU.AppendFormat("'time':'{0}'", dt.Rows[i]["inserttime"].ToString());//评论时间
            sbU.Append("},");
        }
        // Removes the comma after the last object. The count object means at least one comma is
        // always present.
        sbU.Remove(sbU.Length - 1, 1);
        sbU.Append("]");
        Response.Write(sbU.ToString());
    }

    /// <summary>
    /// 添加回看列表Cache数据
    /// </summary>
    /// <param name="cacheName"></param>
    /// <param name="sourceData"></param>
    private void setCache(string cacheName, DataTable sourceData)
    {
        // Inserts only when the key is absent, with a ten-minute absolute expiry and no sliding
        // renewal. An existing entry therefore keeps its original expiry time.
        string KeyName = "RecordVideoList_" + cacheName;
        if (Cache[KeyName] == null)
        {
            Cache.Insert(KeyName, sourceData, null, DateTime.Now.AddMinutes(10), System.Web.Caching.Cache.NoSlidingExpiration);
        }
    }
}
