/*
 * Guards the pay page: Page_Load sets the header control's TabIndex attribute to 4, and if the
 * login id is empty or the member id is 0 it redirects to the login page, passing the current path
 * and query as sourceurl.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Common;
using System.Security.Cryptography;
using Facade;

public partial class Pay : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {
        Header1.Attributes.Add("TabIndex", "4");
        string loginid = MediaUtil.ReturnUserID();
        int UserId = MediaUtil.ReturnMemberId();

        if (loginid != "" && UserId != 0)
        {
        }
        else
        {
            Response.Redirect("/loginpage.aspx?sourceurl=" + System.Web.HttpContext.Current.Request.Url.PathAndQuery);            
        }
    }

}
