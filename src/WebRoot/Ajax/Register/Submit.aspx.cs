/*
 * Handles the registration post by reading the form fields, checking the submitted verification
 * code against the one held in session, and only then calling Facade.MemeberSystem.Register. A
 * positive return counts as success. The session code is then cleared and the login info is
 * written, and the response body is a plain status text for the calling script.
 */
using System;
using Common;

public class Ajax_Register_Submit : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string userid = "", nickname = "", introducer = "", pro = "", city = "", birthday = "", password = "", email = "", sex = "", vali = "", ipaddress = "127.0.0.1";
        int referad = 10;
        string cookie = "";

        userid = Request.Form["userid"].ToString();
        nickname = CheckString.ReplaceString(Request.Form["nickname"].Trim());
        introducer = Request.Form["introducer"].Trim();
        pro = Request.Form["pro"].ToString();
        city = Request.Form["city"].ToString();
        birthday = Request.Form["birthday"].ToString();
        password = Request.Form["password"].ToString();
        email = Request.Form["email"].ToString();
        sex = Request.Form["sex"].ToString();
        vali = Request.Form["vali"].ToString();

        ipaddress = Request.UserHostAddress;
        referad = int.Parse(Request.Form["rs"].ToString());
        if (!string.IsNullOrEmpty(Request.Form["scookie"].ToString()))
            cookie = Request.Form["scookie"].Trim();

        // Case is ignored on both sides, and a missing session code counts as a mismatch, so a
        // code must have been issued earlier in the same session.
        if (System.Web.HttpContext.Current.Session["Ajax_ValidateNum"] == null || System.Web.HttpContext.Current.Session["Ajax_ValidateNum"].ToString().ToLower() != vali.ToLower())//先检测验证码
        {
            Response.Write("验证码错误");
            Response.End();
        }
        else
        {
            //执行注册
            if (Facade.MemeberSystem.Register(userid, nickname, password, Convert.ToInt16(sex), birthday, email, introducer, pro, city, ipaddress, referad, cookie) > 0)
            {
                // Clearing the code lets each issued code register only once, so a retry needs a
                // new code.
                System.Web.HttpContext.Current.Session["Ajax_ValidateNum"] = null;
                //写cookie
                Facade.MemeberSystem.WriteLoginInfo(Response, Request);
                Response.Write("注册成功");
            }
            else
                Response.Write("注册失败");
        }
    }
}
