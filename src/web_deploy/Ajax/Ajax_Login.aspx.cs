/*
 * Handles an AJAX login: it counts attempts per user id and client IP, checks the session captcha,
 * then lets MemeberSystem write the login and reads it back. Responses are "-1" when throttled,
 * "-3" for a wrong or missing captcha, "1" when a login is found afterwards and "0" otherwise.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Web.SessionState;
using Facade;

public partial class Ajax_Login : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string userId = Request.Form["userId"].ToString();
        string userHost = HttpContext.Current.Request.UserHostAddress;
        int loginFailedTimes = 0;
        // The key is user id followed by IP; the count rises on every attempt, successful ones
        // included.
        if (Cache[userId +  userHost] != null)//用userid和IP两个变量的组合做为判断，记录5分钟内的登陆次数。
        {
            loginFailedTimes = Convert.ToInt16(Cache[userId + userHost]);
            Cache.Remove(userId + userHost);
        }
        loginFailedTimes++;
        // Re-inserting gives a fresh absolute five-minute expiry, so each attempt restarts the
        // window; the sixth attempt within it gives 6 > 5 and is refused.
        Cache.Insert(userId + userHost, loginFailedTimes, null, DateTime.Now.AddMinutes(5), System.Web.Caching.Cache.NoSlidingExpiration);
        if (loginFailedTimes > 5)//超过5次登陆，系统就不允许登陆了。
        {
            Response.Write("-1");
        }
        else
        {
            string validateCode = Request.Form["validcode"].Trim();//从返回的form表单验证码

            if (HttpContext.Current.Session["validateNum"] == null || HttpContext.Current.Session["validateNum"].ToString().ToLower() != validateCode.ToLower())//如果Session为空或验证码不正确
            {
                    Response.Write("-3");
            }
            else
            {
               // Clearing the stored code makes each captcha usable once, so a retry needs a new
               // image.
               System.Web.HttpContext.Current.Session["validateNum"] = null;
                MemeberSystem.WriteLoginInfo(Response,Request);
                // Reads the user id and member index again so the reply shows whether
                // WriteLoginInfo produced a login.
                userId = Common.MediaUtil.ReturnUserID();
                int idx = Common.MediaUtil.ReturnMemberId();
                if (userId != "" && idx != 0)
                    Response.Write("1");
                else
                    Response.Write("0");
            }
        }
       
    }
}
