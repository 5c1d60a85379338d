/*
 * Changes the signed-in member's password from the oldPWD and newPWD query values. Both are
 * MD5-hashed and lower-cased, then passed with the client IP to MemeberSystem.UpdatePWD. The
 * numeric result is written back as a status message. The cached member info is removed before the
 * update. The memcached login entry is deleted only when the change succeeds. Requests without
 * both identifiers are redirected to the site root.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Facade;

public partial class Ajax_myModify_PWD : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        int result = 0;
        string str_ip = System.Web.HttpContext.Current.Request.UserHostAddress;

        string userID = Common.MediaUtil.ReturnUserID();
        int memberID = Common.MediaUtil.ReturnMemberId();
        // An empty user id or a zero member id counts as not signed in.
        if ((userID != "") && (memberID != 0))
        {
            //修改后删除缓存数据
            if (System.Web.HttpContext.Current.Cache["memberinfo_" + memberID] != null)
                System.Web.HttpContext.Current.Cache.Remove("memberinfo_" + memberID);

            string strOldPWD = Request.QueryString["oldPWD"];
            string strNewPWD = Request.QueryString["newPWD"];
            // HashPasswordForStoringInConfigFile returns uppercase hex, so the ToLower calls below
            // make UpdatePWD receive lowercase hex digests.
            strOldPWD = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(strOldPWD, "md5");
            strNewPWD = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(strNewPWD, "md5");
            strOldPWD = strOldPWD.ToLower();
            strNewPWD = strNewPWD.ToLower();
            result = MemeberSystem.UpdatePWD(memberID, strOldPWD, strNewPWD, str_ip);
            // The codes map as follows: 0 is success, 1 is user not found, 2 is wrong old
            // password, 4 is password too simple, and 5 is account flagged by the security center.
            // Code 3 and any other value fall to the unknown-error text.
            switch (result)
            {
                case 0:
                    Response.Write("成功修改");
                    // Runs only on success and removes the login data keyed by the current user
                    // id.
                    Common.MemcahedHelper.Delete("dtLoginInfo_"+Common.MediaUtil.ReturnUserID());//20100418添加
                    break;
                case 1:
                    Response.Write("用户不存在");
                    break;
                case 2:
                    Response.Write("旧密码错误");
                    break;
                case 4:
                    Response.Write("密码太简单");
                    break;
                case 5:
                    Response.Write("安全中心发现您的账号存在异常");
                    break;
                default:
                    Response.Write("未知的错误");
                    break;
            }
        }
        else
            Response.Redirect("/");


    }
}
