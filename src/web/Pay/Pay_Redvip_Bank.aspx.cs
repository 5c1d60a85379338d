/*
 * Guards a payment page. On every load it tags the header control. Unless both a user id and a
 * nonzero member id are found, it sends the visitor to the login page with the current path and
 * query as sourceurl, so the visitor can come back here after signing in.
 */
namespace ASP
{
    using System;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Security.Cryptography;
    using Common;
    using Facade;
    
    
    
    public partial class Pay_Redvip_Bank : System.Web.UI.Page
    {
		#region DataControls

		protected Bar_TopMyCenter Header1;

		protected System.Web.UI.HtmlControls.HtmlInputHidden moneyNum;
		protected System.Web.UI.HtmlControls.HtmlInputHidden bankid;		
		protected Bar_CopyRight copyright ;

		#endregion

        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return ((System.Web.Profile.DefaultProfile)(this.Context.Profile)); }
        }
        protected ASP.global_asax ApplicationInstance
        {
            get { return ((ASP.global_asax)(this.Context.ApplicationInstance)); }
        }

		protected void Page_Load(object sender, System.EventArgs e)
        {

				this.Header1.Attributes.Add("TabIndex", "4");
				string userid = MediaUtil.ReturnUserID();
				int id = MediaUtil.ReturnMemberId();
				
				if (userid!="" && id!=0)
				{
				}
				else
				{
					// Response.Redirect ends the response here, so nothing after it runs for an
					// anonymous visitor.
					Response.Redirect("/loginpage.aspx?sourceurl=" + System.Web.HttpContext.Current.Request.Url.PathAndQuery);
				}
				
        }
    }
}
