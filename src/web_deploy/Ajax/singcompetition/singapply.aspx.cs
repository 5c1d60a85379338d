/*
 * Fills the useridx control with the logged-in member's index, checking only that the index is
 * non-zero. Otherwise it writes a script asking the user to log in first, then redirects to
 * Login.aspx.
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
using Common;

public partial class Tg_singcompition_singapply : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Common.MediaUtil.ReturnMemberId() != 0)
        {
            useridx.Value = Common.MediaUtil.ReturnMemberId().ToString();
        }
        else
        {
            Response.Write("<script>alert('请先登陆！');</script>");
            // The relative path resolves against this page's folder.
            Response.Redirect("Login.aspx");
        }
    }
}
