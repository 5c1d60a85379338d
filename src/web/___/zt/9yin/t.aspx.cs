using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class zt_9yin_t : System.Web.UI.Page
{
    protected string url;
    protected void Page_Load(object sender, EventArgs e)
    {
        url = Request.QueryString["url"];
    }
}
