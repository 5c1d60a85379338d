/*
 * Raises the logged-in member's level and writes the numeric result from VipSystem; writes "-3"
 * when no user id or member index is found.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Web.SessionState;
using Facade;
using Common;

public partial class Ajax_DoLevelUp : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string userid = MediaUtil.ReturnUserID();
        int idx = MediaUtil.ReturnMemberId();
        if (userid == "" || idx == 0)
        {
            Response.Write("-3");
        }
        else
        {
            // Drops this member's cached info before the upgrade so the next read loads the new
            // level.
            if (Cache["memberinfo_" + idx] != null)
                Cache.Remove("memberinfo_" + idx);
            Response.Write(VipSystem.UserLevelUp(userid).ToString());
        }
    }
}
