/*
 * Deletes one tracked member for the logged-in user when called over Ajax, taking the target from
 * the memberidx query value and writing a short Chinese status message as the whole response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class Ajax_Track_DelTrack : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string userid = Common.MediaUtil.ReturnUserID();
        int memberid = Common.MediaUtil.ReturnMemberId();

        // Both ids must be set: an empty user id or a zero member id counts as not logged in.
        if (userid != "" && memberid != 0)
        {
            string memberidx = "";
            int result = 0;
            // Without memberidx the page writes nothing at all, and Convert.ToInt32 throws on a
            // non-numeric value instead of writing the failure message.
            if (Request.QueryString["memberidx"] != null)
            {
                memberidx = Request.QueryString["memberidx"];
                result = Facade.MemeberSystem.DelTrack(memberid, Convert.ToInt32(memberidx));
                // The facade result is read as a count, so any positive value reports success and
                // zero or below reports failure.
                if (result > 0)
                    Response.Write("成功删除！");
                else
                    Response.Write("没有成功删除！");

            }
        }
        else
            Response.Write("未登录，不能删除！");

    }
    /// <summary> 返回已登录用户的信息 </summary>
    new protected global::System.Web.Profile.DefaultProfile Profile
    {
        // The cast throws if the context profile is not a DefaultProfile.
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
