/*
 * Login box page that shows either a login panel or a logged-in panel. Page_Load handles a posted
 * login form: it checks the fields exist, compares the captcha with the session value, counts
 * attempts per user id and address in the cache, then calls Facade.MemeberSystem.WriteLoginInfo
 * and reads the user id back. Exit_Click clears cookies and session, and IsVisibel switches the
 * panels.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class Tg_singcompition_Login2 : System.Web.UI.Page
{
    protected HtmlHead Head1;
    protected HtmlInputText userid;
    protected HtmlInputPassword password;
    protected HtmlInputText vcode;
    protected HtmlGenericControl userlog;
    protected Label lalname;
    protected Button Exit;
    protected HtmlGenericControl uerinfo;
    protected Button btnsing;
    protected HtmlForm formLog;

    protected void Page_Load(object sender, EventArgs e)
    {
        // A clicked button posts its UniqueID as a form key, so Exit and btnsing clicks skip the
        // login branch; their handlers run after Page_Load.
        if ((Page.IsPostBack || Request.HttpMethod == "POST") && Request.Form[Exit.UniqueID] == null && Request.Form[btnsing.UniqueID] == null)
        {
            IsVisibel("log");
            #region 用户登陆
            if (Request.Form["userid"] == null || Request.Form["password"] == null || Request.Form["vcode"] == null)
            {
                Response.Write("<script>alert('请输入用户名和密码！');</script>");
            }
            else
            {
                // The captcha compare ignores case; a missing session value also fails, and the
                // script sends the browser back.
                if (Session["validateNum"] == null || Request.Form["vcode"].ToLower() != Session["validateNum"].ToString().ToLower())
                {
                    Response.Write("<script language = 'javascript'>alert('验证码错误！');window.history.back(-1);</script>");
                    return;
                }
                string passport = Request.Form["userid"];

                string ip = System.Web.HttpContext.Current.Request.UserHostAddress;
                int minnum = 0;
                // Attempts are counted per user id plus client address; each try re-inserts the
                // count with a fresh 5-minute absolute expiry, so the window restarts on every
                // try. Example: a sixth try within 5 minutes of the fifth gives 6 and is refused.
                if (Cache[passport + ip] != null)
                {
                    minnum = Convert.ToInt16(Cache[passport + ip]);

                    Cache.Remove(passport + ip);
                }
                minnum = minnum + 1;
                Cache.Insert(passport + ip, minnum, null, DateTime.Now.AddMinutes(5), System.Web.Caching.Cache.NoSlidingExpiration);
                // Every attempt that passes the captcha adds to the count, successful ones
                // included.
                if (minnum > 5)
                {
                    Response.Write("<script>alert('你的登录次过多，请稍后再试！');if(window.parent){new parent.dialog().reset();}</script>");
                }
                else
                {

                    Facade.MemeberSystem.WriteLoginInfo(Response, Request);

                    // The user id shown is read back after WriteLoginInfo, not taken from the
                    // form.
                    passport = Common.MediaUtil.ReturnUserID();
                    string memberid = Common.MediaUtil.ReturnMemberId().ToString();
                   

                    if (passport != "" && memberid != "")
                    {

                        IsVisibel("info");
                        lalname.Text = passport;
                    }
                    else
                        Response.Write("<script>alert('用户名或密码错误！');</script>");
                }
            }
            #endregion

        }
        else
        {
            // Exit clicks also reach this branch, so the info panel may be shown here and then
            // switched back by Exit_Click.
            string passport = Common.MediaUtil.ReturnUserID();
            string memberid = Common.MediaUtil.ReturnMemberId().ToString();
            if(passport!="" && memberid!="")
            {
                IsVisibel("info");
                lalname.Text = passport;
            }
            else
            {
                IsVisibel("log");
            }
         
        }
    }
    protected void Exit_Click(object sender, EventArgs e)
    {
        // A past expiry makes the browser delete these cookies; clearing Request.Cookies only
        // changes what later code reads in this request.
        Response.Cookies["loginInfo"].Expires = DateTime.Now.AddDays(-1);
        Response.Cookies["L_info"].Expires = DateTime.Now.AddDays(-1);
        System.Web.HttpContext.Current.Session.Clear();
        Request.Cookies.Clear();
        IsVisibel("log");
        userid.Value = "";
        password.Value = "";
        vcode.Value = "";
            
    }

    /// <summary>
    /// "log" shows the login panel; any other value shows the info panel.
    /// </summary>
    protected void IsVisibel(string one)
    {
        if (one == "log")
        {
            uerinfo.Visible = false;
            userlog.Visible = true;
        }
        else
        {
             uerinfo.Visible = true;
            userlog.Visible = false;
        }


    }
    protected void btnsing_Click(object sender, EventArgs e)
    {
        Response.Write("<script>alert('aaaa！');</script>");
    }

    /// <summary> 返回已登录用户的信息 </summary>
    new protected global::System.Web.Profile.DefaultProfile Profile
    {
        get
        { return (global::System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }
    /// <summary> 返回包含此页的应用程序实例 </summary>
    protected global::ASP.global_asax ApplicationInstance
    {
        get
        { return (global::ASP.global_asax)this.Context.ApplicationInstance; }
    }
}
