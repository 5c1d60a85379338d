/*
 * Submits an activity application for the current member and writes a message chosen by the result
 * code from singcompetition.activityApplyResult. When idx is missing or does not match MediaUtil's
 * member id, the request is redirected to singapply.aspx instead.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.SessionState;
using Facade;

public partial class Tg_singcompition_addsingapply : System.Web.UI.Page
{
    private singcompetition singer = new singcompetition();
    protected void Page_Load(object sender, EventArgs e)
    {
        long useridx = 0;
        string realname = "";
        string mobile_phone = "";
        string email = "";
        int activity_id = 0;
        string card_id = "";
        string nettype = "";
        string pic = "";
        if (Request["idx"] != null && Request["idx"] == Common.MediaUtil.ReturnMemberId().ToString())
        {
            useridx = Convert.ToInt64(Request["idx"]);
            realname = Request["realname"].ToString();
            mobile_phone = Request["phone"].ToString();
            // The QQ value is passed in the email slot of activityApplyResult.
            email = Request["QQ"].ToString();
            nettype = Request["nettype"].ToString();
            card_id = Request["Card"].ToString();
            // Convert.ToInt16 limits activity_id to the Int16 range; a value above 32767 throws
            // OverflowException.
            activity_id = Convert.ToInt16(Request["activity_id"].ToString());
            pic = Request["txt_pic_url"].ToString();
            // Empty strings fill the argument slots this page has no values for.
            string result = singer.activityApplyResult(useridx, realname, mobile_phone, "", email, "", activity_id, card_id, nettype, "", pic);
            // Codes 1 to 4, -1 and a single space map to fixed messages; any other result is
            // written unchanged.
            if (result == "1")
                result = "活动不存在或者本次活动已经停止报名";
            else
                if (result == "2")
                    result = "您已经参加过此活动";
                else
                    if (result == "3")
                        result = "报名失败,请稍候再试";
                    else
                        if (result == "4")
                            result = "恭喜您，报名成功！";
                        else
                            if (result == "-1")
                                result = "服务器忙，请稍候再试";
                            else
                                if (result == " ")
                                    result = "报名失败";
            Response.Write(result);
        }
        else
        {
            Response.Redirect("singapply.aspx");
        }
    }
}
