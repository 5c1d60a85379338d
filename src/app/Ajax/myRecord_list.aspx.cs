/*
 * Writes the logged-in member's records from MemeberSystem.RecordList as a JavaScript-style array
 * with single-quoted keys. The classify query value picks the record type, and a visitor without a
 * login gets an empty array.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Facade;
using Common;
using System.Text;

public partial class Ajax_myRecord_list : System.Web.UI.Page
{
    private void GetData()
    {
        DataTable dtSource = new DataTable();
        string loginId = MediaUtil.ReturnUserID();
        int userid = MediaUtil.ReturnMemberId();

        // Without a login, dtSource stays the empty table created above, so the else branch below
        // writes "[]".
        if (loginId != "" && userid != 0)
        {
            string classify = "all";
            if(Request.QueryString["classify"]!=null)
            {
                classify=Request.QueryString["classify"];
            }
            int type = 1;
            // "Private" maps to 2 and "Fee" to 3, while "all", a missing value or anything else,
            // including other casing, maps to 1.
            switch (classify)
            {
                case "Private": type = 2; break;
                case "Fee": type = 3; break;
                default: type = 1; break;
            }
            dtSource = MemeberSystem.RecordList(userid, type);
        }

        StringBuilder jsonStr = new StringBuilder();
        if (dtSource.Rows.Count > 0)
        {
            jsonStr.Append("[");
            foreach (DataRow row in dtSource.Rows)
            {
                jsonStr.Append("{");
                jsonStr.AppendFormat("'pic':'{0}',", HttpUtility.JavaScriptStringEncode(row["livePicurl"].ToString()));
                // The time, liveid, type, popularity and resumeCount values are written without
                // the escaping used for pic, liveurl and title.
                jsonStr.AppendFormat("'time':'{0}',", row["insertTime"].ToString());
                jsonStr.AppendFormat("'liveurl':'{0}',", HttpUtility.JavaScriptStringEncode(row["live_url"].ToString()));
                jsonStr.AppendFormat("'liveid':'{0}',", row["liveid"].ToString());
                jsonStr.AppendFormat("'type':'{0}',", row["type_name"].ToString());
                jsonStr.AppendFormat("'popularity':'{0}',", row["popularity"].ToString());
                jsonStr.AppendFormat("'title':'{0}',", HttpUtility.JavaScriptStringEncode(row["liveTitle"].ToString()));
                jsonStr.AppendFormat("'resumeCount':'{0}'", row["resumeCount"].ToString());
                jsonStr.Append("},");
            }
                // Each object was written with a trailing comma, and this drops the last one, so
                // two rows give [{..},{..}].
                jsonStr.Remove(jsonStr.Length - 1, 1);
                jsonStr.Append("]");
        }
        else
        {
            jsonStr.Append("[");
            jsonStr.Append("]");
        }

        Response.Write(jsonStr.ToString());  
    }

    protected void Page_Load(object sender, EventArgs e)
    {
         // GetData writes the whole response body, and the page adds nothing around it.
         GetData();
    }

}
