/*
 * Creates a live room for the signed-in member from query values and answers with a one-element
 * array literal holding the room id, access property, password, price and video host. GetResult
 * starts from defaults and overwrites the optional settings from the query. It calls
 * RoomSystem.CreatLive only when the four required values are present and memberIdx equals
 * MediaUtil's member id. When creation returns a row, that row's liveId and videoServer are used,
 * and its stored property, password and price replace the requested ones unless liveId is -1, -2
 * or -3.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.SessionState;
using Facade;
using System.Text;
using Common;
public partial class Ajax_CreatRoom : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        GetResult();
    }

    private void GetResult()
    {
        // Disables caching so each call reaches the server and returns a fresh room result.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);

        int property = 1;
        string password = "";
        int price = 0;
        // -1 is the liveidx sent back when nothing is created, for example when a required value
        // is missing or memberIdx does not match.
        string liveId = "-1";
        string videoServer = "127.0.0.1";
        DataTable dt = new DataTable();
        StringBuilder sb = new StringBuilder();
        if (Request.QueryString["property"] != null)
            property = Convert.ToInt16(Request.QueryString["property"]);
        if (Request.QueryString["password"] != null)
            password = Request.QueryString["password"].ToString();
        if (Request.QueryString["price"] != null)
            price = Convert.ToInt16(Request.QueryString["price"]);
        if (Request.QueryString["memberIdx"] != null && Request.QueryString["liveTitle"] != null && Request.QueryString["description"] != null && Request.QueryString["liveType"] != null && Convert.ToInt32(Request.QueryString["memberIdx"]) == MediaUtil.ReturnMemberId())
        {
            int memberidx = Convert.ToInt32(Request.QueryString["memberIdx"]);
            string liveTitle = CheckString.ReplaceString(Request.QueryString["liveTitle"].Trim());
            string liveInstruction = CheckString.ReplaceString(Request.QueryString["description"].Trim());
            int livetype = Convert.ToInt16(Request.QueryString["liveType"]);
            dt = RoomSystem.CreatLive(memberidx, liveTitle, liveInstruction, livetype, property, password, price);
            if (dt.Rows.Count > 0)
            {
                liveId = dt.Rows[0]["liveId"].ToString();
                videoServer = dt.Rows[0]["videoServer"].ToString();
                if (!liveId.Equals("-1") && !liveId.Equals("-2") && !liveId.Equals("-3"))
                {
                    property = Convert.ToInt16(dt.Rows[0]["property"]);
                    password = dt.Rows[0]["pwd"].ToString();
                    price = Convert.ToInt16(dt.Rows[0]["priceclient"]);
                }
            }
        }
        sb.Append("[{");
        sb.AppendFormat("'liveidx':'{0}','property':'{1}','password':'{2}','price':'{3}','hostip':'{4}'", liveId, property, HttpUtility.JavaScriptStringEncode(password), price, videoServer);
        sb.Append("}]");
        Response.Write(sb.ToString());
    }
}
