/*
 * Login page code-behind: it keeps the `sourceUrl` query value, with percent signs, quotes and
 * semicolons stripped, for the markup, and sends a visitor who already has a non-empty user id and
 * a non-zero member id to the site root.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class LoginPage : System.Web.UI.Page
{
    protected string sourceUrl = "";

    protected void Page_Load(object sender, EventArgs e)
    {

        if (Request.QueryString["sourceUrl"] != null) sourceUrl = Request.QueryString["sourceUrl"].Replace("%", "").Replace("'", "").Replace("\"", "").Replace(";", "");        
        string userid = Common.MediaUtil.ReturnUserID();
        int usermemberid = Common.MediaUtil.ReturnMemberId();
        if (userid != "" && usermemberid != 0)
        {
            
            Response.Redirect("/");
            
        }
    }
}
