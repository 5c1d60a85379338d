/*
 * Signs the visitor out by expiring both login cookies with a past date, emptying the session,
 * then redirecting to the url query value.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class zt_NewYear2011_logout : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string url = Request.QueryString["url"];
        Response.Cookies["loginInfo"].Expires = DateTime.Now.AddDays(-1);
        Response.Cookies["L_info"].Expires = DateTime.Now.AddDays(-1);

        HttpContext.Current.Session.Clear();
        Request.Cookies.Clear();
        Response.Redirect(url);
    }
}
