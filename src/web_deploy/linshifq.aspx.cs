/*
 * Lets a room's type be changed from a form. Every request, button postbacks included, must carry
 * a key query value equal to the linshifqkey setting, or it is redirected to the site root. The
 * save button parses the idx text box and picks type 1 when RadioButton1 is checked, 2 otherwise.
 * It then reports whether UpdateRoomType returned a positive count.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Facade;
using Common;

public partial class linshifq : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {
        string key = Request.QueryString["key"] ?? string.Empty;
        if (key != ConfigurationManager.AppSettings["linshifqkey"])
        {
            Response.Redirect("/");
            Response.End();
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        int idx;
        if (!int.TryParse(this.txtidx.Text, out idx))
        {
            Response.Write("IDX输入错误！");
            return;
        }
        int type;
        if (this.RadioButton1.Checked)
        {
            type = 1;
        }
        else
        {
            type = 2;
        }
        int res = InteractiveSystem.UpdateRoomType(idx, type);
        if (res > 0)
        {
            Response.Write("分区修改成功！");
        }
        else
        {
            Response.Write("分区修改失败！");
        }
    }

}
