/*
 * Shows the amount of a completed payment order: Page_Load requires a logged-in member, reads the
 * order id from the id request value, and fills moneys from OrderSystem.returnmount.
 */
namespace SHOW_CS
{
    using Common;
    using Facade;
    using System;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;

    public class PaySucc : Page, IRequiresSessionState
    {
        public string moneys = "";
        public string orderid = "";
        public string userid = "";
        protected Bar_TopMyCenter Header1;
        protected Bar_CopyRight copyright;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Header1.Attributes.Add("TabIndex", "4");
            this.userid = MediaUtil.ReturnUserID();
            int idx = MediaUtil.ReturnMemberId();
            if ((this.userid == "") || (idx == 0))
            {
                // Response.Redirect ends the request, passing the current path and query to the
                // login page as sourceurl.
                base.Response.Redirect("/loginpage.aspx?sourceurl=" + HttpContext.Current.Request.Url.PathAndQuery);
            }
            this.orderid = base.Request["id"];
            if ((this.orderid == null) || (this.orderid.Length == 0))
            {
                base.Response.Redirect("PayFail.aspx");
            }
            // Convert.ToInt32 throws on a non-numeric id.
            this.moneys = OrderSystem.returnmount(System.Convert.ToInt32(this.orderid));
        }
    }
}
