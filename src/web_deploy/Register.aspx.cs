/*
 * Prepares the registration page. A visitor who is already logged in is signed out first: the
 * login cookies are expired and the session is cleared. The optional introducer is then read, and
 * the configured registration source is stored in a hidden field.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.UI;

public partial class Register : System.Web.UI.Page
{
    protected string Introducer = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        string userid = Common.MediaUtil.ReturnUserID();
        int memberid = Common.MediaUtil.ReturnMemberId();
        if (userid != "" && memberid != 0)
        {
            Response.Cookies["loginInfo"].Expires = DateTime.Now.AddDays(-1);
            Response.Cookies["L_info"].Expires = DateTime.Now.AddDays(-1);
            HttpContext.Current.Session.Clear();
            Request.Cookies.Clear();
        }
        if (Request["introducer"] != null)
        {
            Introducer = Request["introducer"].Trim();
        }
        // This throws if the regsource app setting is missing or is not an integer.
        int regsource = int.Parse(ConfigurationManager.AppSettings["regsource"].Trim());
        Hid.Value = regsource.ToString();
    }
}
