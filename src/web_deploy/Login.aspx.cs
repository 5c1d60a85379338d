/*
 * Handles login form posts. After checking that userid and password were sent, it counts attempts
 * per user id and client IP in the cache and refuses the request once the count passes five.
 * Otherwise it hands the request to MemeberSystem.WriteLoginInfo and judges success by reading the
 * user id and member id back through MediaUtil. Results reach the browser as alert scripts that,
 * on success, reload the parent window.
 */
using System;
using System.Web;
using System.Web.Security;
using DataAccess;
using System.Web.SessionState;

using Common;
using Facade;
public partial class _Login : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (this.Page.IsPostBack || this.Request.HttpMethod == "POST")
        {
            if (null == Request.Form["userid"] || null == Request.Form["password"])
            {
                Response.Write("<script>alert('请输入用户名和密码！');</script>");
                return;
            }
            //防刷：同一用户名及IP5分钟之内尝试登陆的次数大于5次，即限制
            string userid = Request.Form["userid"];
            string ip = System.Web.HttpContext.Current.Request.UserHostAddress;
            int num = 0;
            // The counter is removed and reinserted with a fresh five-minute absolute expiry, so
            // each attempt restarts the window, and successful attempts count too. Example: a
            // sixth attempt within five minutes of the fifth gives num 6 and is refused.
            if (Cache[userid + ip] != null)
            {
                num = Convert.ToInt16(Cache[userid + ip]);
                Cache.Remove(userid + ip);
            }
            num++;
            Cache.Insert(userid + ip, num, null, DateTime.Now.AddMinutes(5), System.Web.Caching.Cache.NoSlidingExpiration);
            if (num > 5)
            {
                Response.Write("<script>alert('你的登录次过多，请稍后再试！');if(window.parent){new parent.dialog().reset();}</script>");
                return; 
            }
            MemeberSystem.WriteLoginInfo(Response, Request);
            userid = Common.MediaUtil.ReturnUserID();
            int memberid = Common.MediaUtil.ReturnMemberId();
            if (userid != "" && memberid != 0)

                Response.Write("<script>alert('登录成功！');if(window.parent){parent.window.location.reload();new parent.dialog().reset();}</script>");
            else
                Response.Write("<script>alert('用户名或密码错误！');</script>");
        }
        
    }



}
