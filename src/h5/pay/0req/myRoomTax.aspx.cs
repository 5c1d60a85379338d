/*
 * Room page that marks `TopMyCenter1` with `TabIndex` "1" and loads the signed-in member's
 * nickname for the markup, sending visitors who are not signed in to the site root.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Facade;

public partial class myRoomTax : System.Web.UI.Page
{
    protected string nickname;

    protected void Page_Load(object sender, EventArgs e)
    {
       
        TopMyCenter1.Attributes.Add("TabIndex", "1");
        GetData();
    }

    private void GetData()
    {
        string userid = Common.MediaUtil.ReturnUserID();
        int usermemberid = Common.MediaUtil.ReturnMemberId();
        if (userid != "" && usermemberid != 0)
        {
            DataTable dtm = MemeberSystem.MemberInfo(usermemberid);
            // Assumes `MemberInfo` returns a row for the member id, since row 0 is read without a
            // count check.
            nickname = dtm.Rows[0]["nickname"].ToString();
        }
        else
        {
            Response.Redirect("/");
        }
    }

}
