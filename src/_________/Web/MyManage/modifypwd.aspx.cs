/*
 * Marks tab 3 on the TopMyCenter1 header and sends visitors to the site root unless both a user ID
 * and a non-zero member index are found.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Common;
using System.Web.SessionState;
public partial class myModifyPWD : System.Web.UI.Page, IRequiresSessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        TopMyCenter1.Attributes.Add("TabIndex", "3");
        string userID = MediaUtil.ReturnUserID();//取出userid
        int memberId = MediaUtil.ReturnMemberId();//取出用户Idx
        if (userID != "" && memberId != 0)
        {

        }
        else
        {
            Response.Redirect("/");
        }

    }
}
