/*
 * Marks the session's payment as a recharge, with paycontent "充值" and paytype "1", and Pay02 reads
 * paycontent back as the order content. Then it sends visitors lacking a user id or member id to
 * the login page with this path as return URL.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Facade;

public partial class Pay_Bill_Mobile : System.Web.UI.Page
{
    protected string userid;
    protected void Page_Load(object sender, EventArgs e)
    {
        Header1.Attributes.Add("TabIndex", "4");


        Session["paycontent"] = "充值";
        Session["paytype"] = "1";

        userid = Common.MediaUtil.ReturnUserID();
        int memid = Common.MediaUtil.ReturnMemberId();
        if (userid != "" && memid != 0)
        {
            
        }
        else
        {
            Response.Redirect("/loginpage.aspx?sourceurl=" + System.Web.HttpContext.Current.Request.Url.PathAndQuery);
        }
    }
}
