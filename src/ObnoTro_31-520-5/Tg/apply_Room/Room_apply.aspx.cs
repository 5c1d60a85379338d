/*
 * Gates the room application page behind login: a visitor missing the user ID or member number is
 * redirected to the login page, with the current path and query passed as sourceurl.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Tg_Room_apply_Room_apply : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string userid = Common.MediaUtil.ReturnUserID();
        int userIdx = Common.MediaUtil.ReturnMemberId();

        if (userid != "" && userIdx != 0)
        {

        }
        else
        {
            Response.Redirect("/loginpage.aspx?sourceurl=" + HttpContext.Current.Request.Url.PathAndQuery);
        }
    }
}
