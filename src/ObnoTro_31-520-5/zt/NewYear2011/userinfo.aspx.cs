/*
 * Answers a request with the caller's login state. It writes 0 when the caller is not signed in or
 * has no member record. Otherwise it writes userIdx|userId|nickname|cuiziNum, built from the
 * member table and the NewYear2011 count.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
/// <summary>
/// 返回登录状态，并且返回崔子数量（如果登录的话，未登录不返回崔子数量）
/// </summary>
public partial class zt_NewYear2011_userinfo : System.Web.UI.Page
{
    NewYear2011 ny2011 = new NewYear2011();

    protected string strUserID;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Disables caching so each request reflects the current login instead of a stored earlier
        // answer.
        Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);
        strUserID = Common.MediaUtil.ReturnUserID();
        int userIdx = Common.MediaUtil.ReturnMemberId();
        if (!this.Page.IsPostBack)
        {
            try
            {
                if (strUserID != ""  && userIdx != 0)
                {
                    Response.Write(retUserLoginInfo(strUserID, userIdx));
                }
                else
                {
                    Response.Write("0");
                }

            }

            catch (Exception)
            {
                throw;
            }
        }
    }

    //返回userIdx|userId|nickname|cuiziNum
    protected string retUserLoginInfo(string userId, int userIdx)
    {
         
        string strReturn = string.Empty;
        if (userId != "" && userId.Length > 0 && userIdx != 0)
        {
            DataTable dt = Facade.MemeberSystem.MemberInfo(userIdx);
            // A signed-in ID with no member row yields 0, the same answer as a logged-out visitor.
            if (dt.Rows.Count > 0)
            {
                string nickname = dt.Rows[0]["nickName"].ToString();
                string cuiziNum = ny2011.GetCuiZi(userIdx, userId);

                // On success the line is written here directly and strReturn stays empty, so the
                // Response.Write in Page_Load adds nothing after it; on failure the returned 0 is
                // what Page_Load writes.
                Response.Write(userIdx +"|"+ userId +"|"+nickname +"|"+ cuiziNum);
            }
            else
            {
                strReturn = "0";
            }
        }
        else
        {
            strReturn = "0";
        }
        return strReturn;
    }
}
