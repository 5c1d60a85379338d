/*
 * Returns a room's fan ranking as a JavaScript-style array of objects with single-quoted keys,
 * using the roomid and type values from the query string. The table comes from
 * MemeberSystem.FansRank and is kept in the ASP.NET cache for five minutes under a key built from
 * both type and room id, so repeated requests within that time reuse one table.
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
using Facade;
using Common;
using System.Web.Configuration;
public partial class Ajax_Live_Fans : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        //捐豆前三名 或为数不多的贡献榜  房间id（从前台取），捐豆排行（0）或贡献排行(1)
        int roomid = 0;
        // A missing roomid leaves 0, while a non-numeric value makes Convert.ToInt32 throw.
        if (Request.QueryString["roomid"] != null) roomid = Convert.ToInt32(Request.QueryString["roomid"]);
        int type = 0;
        if (Request.QueryString["type"] != null) type = Convert.ToInt32(Request.QueryString["type"]);
        string keyName="";
        // Only type 0 uses the room key, and any other number shares the member key.
        if (type == 0)
        {
            keyName = "live_dtRoomFans_" + roomid;
        }
        else
        {
            keyName = "live_dtMemberFans_" + roomid;        
        }
        if (Cache[keyName] == null)
        {
            // The expiry is absolute, so the entry is dropped five minutes after insertion however
            // often it is read.
            Cache.Insert(keyName, MemeberSystem.FansRank(roomid, type), null, DateTime.Now.AddMinutes(5), System.Web.Caching.Cache.NoSlidingExpiration);
        }
        DataTable dtSource = (DataTable)Cache[keyName];
        StringBuilder sb = new StringBuilder();
        sb.Append("[");
        // A null or empty table still produces the empty array "[]".
        if (dtSource != null&&dtSource.Rows.Count>0)
        {
            for (int i = 0; i < dtSource.Rows.Count; i++)
            {
                DataRow row=dtSource.Rows[i];
                sb.Append("{");
                sb.AppendFormat("'pic':'{0}',", HttpUtility.JavaScriptStringEncode(row["picurl"].ToString()));
                sb.AppendFormat("'userid':'{0}',", HttpUtility.JavaScriptStringEncode(row["userid"].ToString()));
                sb.AppendFormat("'nickname':'{0}',", HttpUtility.JavaScriptStringEncode(row["nickname"].ToString()));
                // sumdounum is written as is, without the escaping applied to the text fields
                // above.
                sb.AppendFormat("'sumdounum':'{0}'", row["sumdounum"].ToString());
                // A comma follows every object but the last, so three rows give [{..},{..},{..}].
                sb.Append(i==dtSource.Rows.Count-1?"}":"},");
            }
        }
        sb.Append("]");
        Response.Write(sb.ToString());
         
    }
}
