/*
 * Redirects to a member's blog subdomain built from the user id that MemberInfo returns for the
 * "useridx" query value. When the parameter is missing or no member row comes back, the response
 * ends with no body.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.SessionState;
using Facade;

public partial class Ajax_UserBlog : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        RedirectBlog();
    }
    private void RedirectBlog()
    {
        string userId = "";
        string blogUrl = "";
        int useridx = 0;
        if (Request.QueryString["useridx"] != null)
            useridx = Convert.ToInt32(Request.QueryString["useridx"]);
        else
        {
            Response.End();
            return;
        }
        DataTable dtMemberInfo = MemeberSystem.MemberInfo(useridx);
        if (dtMemberInfo.Rows.Count > 0)
        {
            userId = dtMemberInfo.Rows[0]["userid"].ToString();
            blogUrl = "http://" + userId + ".blogsite.example";
            Response.Redirect(blogUrl);
        }
        else
        {
            Response.End();
        }
        
    }
}
