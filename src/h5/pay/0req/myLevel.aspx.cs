/*
 * Level page that only checks sign-in: it marks `TopMyCenter1` with `TabIndex` "3` and sends a
 * visitor without a user id or member id to the login page, with `myLevel.aspx` as the return
 * target.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Facade;

public partial class myLevel : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        TopMyCenter1.Attributes.Add("TabIndex", "3");
        string userid = Common.MediaUtil.ReturnUserID();
        int usermemberid = Common.MediaUtil.ReturnMemberId();
        if (userid != "" && usermemberid != 0)
        {
        }
        else
        {
            Response.Redirect("/LoginPage.aspx?sourceUrl=myLevel.aspx");
        }

    }
    
}
