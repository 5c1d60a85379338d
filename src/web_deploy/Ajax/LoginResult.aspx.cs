/*
 * Tells the client which identity to use. A signed-in member comes first, then a guest already
 * stored in the guestInfo cookie, and otherwise a newly created guest whose name and id are saved
 * in that cookie. The answer is a one-element array holding userid, password and useridx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;

public partial class Ajax_LoginResult : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Caching is turned off because the answer differs per caller and a call can create a new
        // guest.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
       
        string userName = Common.MediaUtil.ReturnUserID();
        int userIdx = Common.MediaUtil.ReturnMemberId();
        string userIdx_string=userIdx.ToString();
        string userPwd = Common.MediaUtil.ReturnUserPwd();
       
        if (userName == "" || userIdx_string == "0")
        {
            userName = Common.MediaUtil.ReturnGuestID();
            userIdx = Common.MediaUtil.ReturnGuestIdx();
            userIdx_string = userIdx.ToString();
            if (userName != "" && userIdx_string != "0")
            {
                // A stored guest always gets an empty password.
                userPwd = "";
            }
            else
            {
                 HttpCookie cookie = new System.Web.HttpCookie("guestInfo");

                userName = Common.MediaUtil.getVistorName(0); //随机生成名字 
                cookie.Values["userid"] = userName;

                userIdx = Facade.MemeberSystem.GetGusetIdx();  //创建临时ID
                userIdx_string = userIdx.ToString();
                cookie.Values["guestidx"] = userIdx_string;
                // The guest identity lasts seven days, after which a new guest name and id are
                // generated.
                cookie.Expires = DateTime.Now.AddDays(7);
                Response.Cookies.Add(cookie);

            }
            

        }


        StringBuilder SB = new StringBuilder();
        SB.Append("[{");
        SB.AppendFormat("'userid':'{0}',", userName);
        SB.AppendFormat("'password':'{0}',", userPwd);
        SB.AppendFormat("'useridx':'{0}'", userIdx_string);
        SB.Append("}]");
        Response.Write(SB.ToString());

    }
}
