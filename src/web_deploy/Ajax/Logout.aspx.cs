/*
 * Signs the caller out by expiring the L_info cookie with a past date and clearing the session.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Ajax_Logout : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

        Response.Cookies["L_info"].Expires = DateTime.Now.AddDays(-1);

        //注销所有HttpContext中的会话状态变量
        HttpContext.Current.Session.Clear();

        // This affects only this request's incoming cookie collection.
        Request.Cookies.Clear();
    }
}
