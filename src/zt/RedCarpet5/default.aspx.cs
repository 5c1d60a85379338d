/*
 * On the first load only, one RedCarpet5 instance supplies the received and sent lists, bound to
 * RepeaterReceive and RepeaterSend; postbacks skip the binding.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Common;

public partial class zt_RedCarpet5_Default : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if(!Page.IsPostBack)
        {
            RedCarpet5 red = new RedCarpet5();
            this.RepeaterReceive.DataSource = red.GetReceive();
            this.RepeaterReceive.DataBind();

            this.RepeaterSend.DataSource = red.GetSend();
            this.RepeaterSend.DataBind();
        }
    }
}
