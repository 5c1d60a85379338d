/*
 * Runs registration in two modes. A plain GET signs out any signed-in visitor by expiring the
 * L_info cookie and clearing the session, and reads the regsource setting. A POST validates the
 * form fields and the captcha held in the session, then resolves pid and cid from the client's
 * IPv4 address. It then registers the member with an MD5-hashed password and, on success, logs
 * them in through WriteLoginInfo. Outcomes are reported as alert scripts.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using DataAccess;
using Facade;

public partial class Reg : System.Web.UI.Page
{
    protected string Regsource = "10";
    protected void Page_Load(object sender, EventArgs e)
    {
        //注册
        if (!this.IsPostBack && this.Request.HttpMethod != "POST")
        {
          
            string userid = Common.MediaUtil.ReturnUserID();
            int memberid = Common.MediaUtil.ReturnMemberId();
            if (userid != "" && memberid != 0)
            {
                Response.Cookies["L_info"].Expires = DateTime.Now.AddDays(-1);
                HttpContext.Current.Session.Clear();
                Request.Cookies.Clear();
            }
            Regsource = ConfigurationManager.AppSettings["regsource"].Trim();
        }
        else
        {
            // If any of the five required fields is missing or only whitespace, the request stops
            // before anything else is checked.
            if (string.IsNullOrWhiteSpace(Request.Form["userid"]) || string.IsNullOrWhiteSpace(Request.Form["password"]) || string.IsNullOrWhiteSpace(Request.Form["reg_name"]) || string.IsNullOrWhiteSpace(Request.Form["reg_sex"]) || string.IsNullOrWhiteSpace(Request.Form["reg_valid"]))
            {
                Response.Write("<script>alert('参数不对，请完整填写注册信息');</script>");
                return;
            }

            string userid = Request.Form["userid"].Trim();
            string password = Request.Form["password"].Trim();
            string name = Request.Form["reg_name"].Trim();
            if (name.Length < 3)
            {
                Response.Write("<script>alert('昵称不能为空，不能超过12个字符，请修改');</script>");
                return;
            }
            string sex = Request.Form["reg_sex"].Trim();
            string validcode = Request.Form["reg_valid"].Trim();

            // The comparison ignores case, so "ab3d" matches a stored "AB3D". If no code is stored
            // at all, it is reported as expired.
            if (HttpContext.Current.Session["Ajax_ValidateNum"] != null)
            {
                if (HttpContext.Current.Session["Ajax_ValidateNum"].ToString().ToLower() != validcode.ToLower())
                {
                    Response.Write("<script>alert('验证码错误');</script>");
                    return;
                }
            }
            else
            {
                Response.Write("<script>alert('验证码失效,请刷新');</script>");
                return;
            }


            string ip =  GetIP();
          
            int pid, cid;
            System.Net.IPAddress address;
            // Addresses that do not parse, or that parse as IPv6, skip the lookup and take the
            // fixed pid 11 and cid 69. A lookup with no rows gets the same values, and so does an
            // empty address from GetIP.
            if (!System.Net.IPAddress.TryParse(ip, out address) || address.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
            {
                pid = 11;
                cid = 69;
            }
            else
            {
                DataTable ipdt = MemeberSystem.GetPidCidByIP(ConvertIpToMetric(ip));
                if (ipdt != null && ipdt.Rows.Count > 0)
                {
                    pid = int.Parse(ipdt.Rows[0]["pid"].ToString());
                    cid = int.Parse(ipdt.Rows[0]["cid"].ToString());
                }
                else
                {
                    pid = 11;
                    cid = 69;
                }
            }
            // A missing reg_source falls back to 10.
            int source = Request.Form["reg_source"] == null ? 10 : int.Parse(Request.Form["reg_source"].Trim()); ;
            string cookieID = Request.Form["reg_cookie"] == null ? "" : Request.Form["reg_cookie"].Trim();
            // The password is passed as its lowercase MD5 hex digest. A Register result above zero
            // is treated as success.
            if (MemeberSystem.Register(userid, FormsAuthentication.HashPasswordForStoringInConfigFile(password, "md5").ToLower(), name, Convert.ToInt16(sex), ip, pid, cid, source, cookieID) > 0)
            {
                // Clearing the code right after success means the same captcha cannot register a
                // second account.
                HttpContext.Current.Session["Ajax_ValidateNum"] = null;
                //自动登录

                MemeberSystem.WriteLoginInfo(Response, Request);
                //注册统计
                Response.Write("<script type=\"text/javascript\" src=\"http://stats.example/jk/v2.asp?id=2414\" ></script>");
                Response.Write("<script>alert('注册成功');if(window.parent){parent.window.location.href=parent.window.location.href;}   </script>");

            }
            else
                Response.Write("<script>alert('注册失败');</script>");
        }


       

    }

    #region IP转化
    /// <summary>
    /// Prefers the connection's own address. Only if that is empty does it use X-Forwarded-For,
    /// when present and non-empty, and otherwise REMOTE_ADDR. Any exception yields an empty string.
    /// </summary>
    private string GetIP()
    {
        string ip = "";
        try
        {
            ip = Request.UserHostAddress;
            if (ip == "")
                ip = System.Web.HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"] != null && System.Web.HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"] != string.Empty ? System.Web.HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"] : System.Web.HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"];
        }
        catch
        {
            return "";
        }
        return ip;
    }
    /* 
       * arrary[0]*256*256*256+arrary[1]*256*256+arrary[2]*256+arrary[3] 不经转换直接转换为10000000000级以内的数字时会溢出，
       * 溢出后再做计算。会出现一定的错误 
    */
    private static long ConvertIpToMetric(string Ip)
    {
        string[] IpAddArray = Ip.Split(".".ToCharArray());

        string i = "";
        foreach (string s in IpAddArray)
        {
            i += Convert.ToInt16(s).ToString("x2");
        }
        return long.Parse(i, System.Globalization.NumberStyles.HexNumber);
    }
    #endregion
}
