/*
 * On first load only, shows the logged-in panel with the member's nickname, or the unlogged panel
 * for visitors lacking a user ID or member number.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Common;//添加名称空间
using Facade;
public partial class zt_NewYear2011_Default : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            string userid = Common.MediaUtil.ReturnUserID();
            int userIdx = Common.MediaUtil.ReturnMemberId();

            if (userid != "" && userIdx != 0)
            {
                DataTable dt = Facade.MemeberSystem.MemberInfo(userIdx);
                // A signed-in ID with no member row changes neither panel, so both keep the
                // visibility set in the markup.
                if (dt.Rows.Count > 0)
                {
                    Label1.Text = dt.Rows[0]["nickName"].ToString();
                    this.Panel_unlogin.Visible = false;
                    this.Pane_login.Visible = true;
                }
            }
            else
            {
                this.Pane_login.Visible = false;
                this.Panel_unlogin.Visible = true;
            }
        }
    }
}
