/*
 * Logs a user in from query-string values. It first expires the L_info cookie and clears the
 * session and request cookies. When userid, useridx and sign are all present and no login is
 * found, it passes them to MemeberSystem.WriteLoginInfo, and every request ends by redirecting to
 * the portal home.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.SessionState;
using Facade;

public partial class LoginEx : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Cookies["L_info"].Expires = DateTime.Now.AddDays(-1);
        Session.Clear();
        Request.Cookies.Clear();
        if (Request.QueryString["userid"] != null && Request.QueryString["useridx"] != null && Request.QueryString["sign"] != null)
        {
            string userid = Common.MediaUtil.ReturnUserID();
            int idx = Common.MediaUtil.ReturnMemberId();
            // Both checks must show no login; if only one of them is set, nothing is written.
            if (userid == "" && idx == 0)
            {
                userid = Request.QueryString["userid"].Trim();
                // int.Parse throws on a non-numeric useridx, so the redirect below is not reached.
                idx = int.Parse(Request.QueryString["useridx"].Trim());
                string sign = Request.QueryString["sign"].Trim();
                MemeberSystem.WriteLoginInfo(Response, userid, idx, sign);
            }
        }

        // Passing true ends the response right after the redirect.
        Response.Redirect("http://www.videoportal.example", true);
    }
}
