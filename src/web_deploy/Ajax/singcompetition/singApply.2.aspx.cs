/*
 * Fills the hidden useridx control with the logged-in member's index. When no user id or member
 * index is found, it writes a script that asks the user to log in first and sends the browser to
 * index.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.SessionState;

public partial class Tg_singcompition_singApply : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Common.MediaUtil.ReturnUserID() != "" && Common.MediaUtil.ReturnMemberId() != 0)
        {
            // Both the user id and a non-zero member index are required before the form gets the
            // index.
            useridx.Value = Common.MediaUtil.ReturnMemberId().ToString();
        }
        else
        {
            Response.Write("<script language = 'javascript'>alert('请先登陆！'); window.location.href='index.aspx';</script>");
        }
    }
}
