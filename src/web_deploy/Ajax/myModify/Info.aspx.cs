/*
 * Updates the signed-in member's profile from query-string values and answers with a short status
 * text. Callers who are not signed in are redirected to the site root.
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
using Common;

public partial class Ajax_myModify_Info : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string userID = Common.MediaUtil.ReturnUserID();
        int memberID = Common.MediaUtil.ReturnMemberId();
        if ((userID != "") && (memberID != 0))
        {
            //修改后删除缓存数据
            if (System.Web.HttpContext.Current.Cache["memberinfo_" + memberID] != null)
                System.Web.HttpContext.Current.Cache.Remove("memberinfo_" + memberID);

            // The nickname and intro values must be present, since Trim is called on them
            // directly. The cached member info has already been removed, even if the update is
            // rejected below.
            String strNickname = CheckString.ReplaceString( Request.QueryString["nickname"].Trim());
            // Nicknames shorter than three characters after cleaning are rejected before any
            // update.
            if (strNickname.Length < 3)
            {
                Response.Write("昵称不能为空，不能超过12个字符，请修改");
                return;
            }
            // A missing sex value converts to 0.
            int strSex = Convert.ToInt16(Request.QueryString["sex"]);
            string strBirthday = Request.QueryString["birthday"];
            string strPro = Request.QueryString["pro"];
            string strCity = Request.QueryString["city"];
            string strIntro = CheckString.ReplaceString(Request.QueryString["intro"].Trim());
            // A result from UpdateInfo greater than zero counts as success.
            if (MemeberSystem.UpdateInfo(memberID, strNickname, strSex, strBirthday, strPro, strCity, strIntro) > 0)
                Response.Write("成功修改");
            else
                Response.Write("未成功修改");
        }
        else
            Response.Redirect("/");
    }
}
