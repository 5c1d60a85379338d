/*
 * On the first load only, one womensday2011 instance feeds Repeater1 with GetDeng(1) and Repeater2
 * with GetDeng(2); postbacks skip the binding.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class zt_womensday2011_Default : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            womensday2011 wrt = new womensday2011();
            this.Repeater1.DataSource = wrt.GetDeng(1);
            this.Repeater1.DataBind();

            this.Repeater2.DataSource = wrt.GetDeng(2);
            this.Repeater2.DataBind();
        }
    }
}
