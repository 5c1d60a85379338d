/*
 * Copies the url query value into a protected field for the markup to use; it stays null when the
 * parameter is absent.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class zt_huanleba_t : System.Web.UI.Page
{
    protected string url = null;
    protected void Page_Load(object sender, EventArgs e)
    {
        url = Request.QueryString["url"];
    }
}
