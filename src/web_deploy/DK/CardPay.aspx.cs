/*
 * Shows the card recharge entry page. It sets the member-centre header's TabIndex attribute to 4
 * and sends a visitor who is not signed in to the login page, passing the current path and query
 * as sourceurl.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Common;

public partial class DK_CardPay : System.Web.UI.Page
{
    protected Bar_TopMyCenter Header1;
    protected Bar_CopyRight copyright;
	protected string userid;
	protected void Page_Load(object sender, EventArgs e)
	{

        Header1.Attributes.Add("TabIndex", "4");
        userid = MediaUtil.ReturnUserID();
        int uidx = MediaUtil.ReturnMemberId();
        if (userid == "" || uidx == 0)
        {
            Response.Redirect("/loginpage.aspx?sourceurl="+HttpUtility.UrlEncode(HttpContext.Current.Request.Url.PathAndQuery));
        }
	}
}
