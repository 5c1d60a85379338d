/*
 * Prepares a payment request for an order owned by the logged-in member. Page_Load requires a
 * login and decodes the order reference from the query string. It confirms the order belongs to
 * the current user, optionally records the visitor's QQ, phone and IP-derived area, and then fills
 * the public fields with the bill number, amount, date and an MD5 signature over them. Back_ip
 * supplies the client address for the area lookup.
 */
namespace ASP
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Text;
    using System.Security.Cryptography;
    using Common;
    using Facade;
    
    
    public partial class preorder : System.Web.UI.Page
    {
        
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        
        public string amountstr;
        
        public string cardno;
        public string billstr = "";
        public string billno;
        public string datestr;
        public string paycontent = "";
        public int id;
        public string signmd5;
        public string userid;
        public string usersid = "";
        public string cash9158 = "";
        public string sdd = "";
        
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Both a non-empty user id and a non-zero member id are needed. Otherwise the browser
            // is sent to the login page with the current path and query URL-encoded as the return
            // address.
            string userid = MediaUtil.ReturnUserID();
            int id=MediaUtil.ReturnMemberId();
            if (userid != "" && id != 0)
            {
            }
            else { Response.Redirect("/loginpage.aspx?sourceurl=" + HttpUtility.UrlEncode(System.Web.HttpContext.Current.Request.Url.PathAndQuery)); }
            string base64String;
            try
            {
                // The first character of "a" is dropped before Base64 decoding, and the bytes are
                // read as GB2312 text. If "a" is absent, ToString throws, and the catch ends the
                // response. If "a" is empty, sdd stays "" and the field-count check below ends it.
                if (Request.QueryString["a"].ToString() != "" && Request.QueryString["a"].ToString() != null)
                {
                    base64String = Request.QueryString["a"].ToString().Trim();
                    byte[] bytes = Convert.FromBase64String(base64String.Remove(0, 1));
                    sdd = System.Text.Encoding.GetEncoding("gb2312").GetString(bytes);
                    
                }
                
            }
            catch
            {
                Response.End();
            }
            // These headers stop browsers and proxies from caching the page.
            Response.AddHeader("Pragma", "No-Cache");
            
            Response.Buffer = true;
            
            Response.ExpiresAbsolute = System.DateTime.Now.AddSeconds(- 1);
            
            Response.Expires = 0;
            
            Response.CacheControl = "no-cache";
            // The decoded text must have at least three '|' separated parts: part 0 is the card
            // number and part 1 is the numeric order id.
            if (sdd.Split('|').Length < 3) Response.End();
            this.cardno = sdd.Split('|')[0].ToString();
            this.id = Convert.ToInt32(sdd.Split('|')[1].ToString());
            // The response ends unless the order's paying user matches the logged-in user id.
            if (OrderSystem.getPayUser(this.id) != userid) Response.End();
            int amount = Convert.ToInt32(OrderSystem.returnmount(this.id));
            // The amount is formatted with fixed cents, so an amount of 50 gives "50.00".
            amountstr = amount.ToString() + ".00";
            
            string qq, tel, ip;
            int pid;
            string name;
            // The area record is written only when both qq and tel are present. The pid comes from
            // the client IP, and the name comes from the pid.
            if (Request.QueryString["qq"] != null && Request.QueryString["tel"] != null)
            {
                qq = Request.QueryString["qq"].Trim();
                tel = Request.QueryString["tel"].Trim();
                ip = Back_ip();
                pid = OrderSystem.GetThePidByID(ip);
                name = OrderSystem.GetThePidByName(pid);
                OrderSystem.Insert_UserArea(pid, name, this.id.ToString(), 15, qq, tel, ip);
            }
            
            datestr = System.DateTime.Now.ToString("yyyyMMdd");
            // Only the last six digits of the id are kept, zero-padded. For example, id 1234567
            // gives "234567" and id 42 gives "000042", each appended to the fixed prefix.
            this.billstr = (this.id % 1000000).ToString("d6");
            string ad = "015603";
            string key = "YOUR_SIGN_KEY";
            billno = ad + this.billstr;
            string ss = billno + this.amountstr + this.datestr + "RMB" + key;
            // The signature is the lowercase hex MD5 of bill number, amount, yyyyMMdd date, "RMB"
            // and the key concatenated in that order. Changing that order or any field's format
            // changes the hash.
            signmd5 = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(ss, "MD5").ToLower();
        }
        
        /// <summary>
        /// Uses UserHostAddress first. If it is empty, the code falls back to X-Forwarded-For when
        /// that is non-empty, else REMOTE_ADDR. Any exception yields "".
        /// </summary>
        private string Back_ip()
        {
            string ip="";
            try
            {
                ip = Request.UserHostAddress;
                if (ip == "")
                {
                    ip = System.Web.HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"] == null || System.Web.HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"] == string.Empty ? System.Web.HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"] : System.Web.HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
                }
            }
            catch { return ""; }
            return ip;
        }
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Typed access to the request's profile and application objects.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return ((System.Web.Profile.DefaultProfile)(this.Context.Profile)); }
        }
        protected ASP.global_asax ApplicationInstance
        {
            get { return ((ASP.global_asax)(this.Context.ApplicationInstance)); }
        }
        #endregion
    }
}
