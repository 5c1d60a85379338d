/*
 * Fills two list controls from the same gift ranking query for one gift name, the first bound with
 * "send" and the second with "get".
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DataAccess;
using Common;

public partial class Tg_duanwu_index : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        fuhaoggift.DataSource = rank201105.giftgetAndsend("粽子", "send");
        fuhaoggift.DataBind();
        liyingift.DataSource = rank201105.giftgetAndsend("粽子", "get");
        liyingift.DataBind();

    }
}
