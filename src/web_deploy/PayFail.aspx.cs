/*
 * Shows the payment failure page to a logged-in user. It first sends visitors without a user id
 * and member id to the login page. It then clears the session order flag and turns the numeric id
 * in the query string into a message that the page renders through the public fields.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Security.Cryptography;
using DataAccess;

public partial class PayFail : System.Web.UI.Page
{
    public string userid = "";
    public string orderid = "";
    public string failmsg = "";
    public string proid = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        Header1.Attributes.Add("TabIndex", "4");
        //是不是已经登陆
        userid = Common.MediaUtil.ReturnUserID();
        int memberid = Common.MediaUtil.ReturnMemberId();
        if (userid != "" && memberid != 0)
        {
        }
        else
        {
            // The current path and query are passed along so that the login page can return the
            // user here.
            Response.Redirect("/loginpage.aspx?sourceurl=" + HttpContext.Current.Request.Url.PathAndQuery);
        }
        Session["orderflag"] = "";

        try
        {
            // When bid is absent the indexer returns null and ToString throws, so the catch stores
            // an empty string instead.
            proid = Request["bid"].ToString();
        }
        catch
        {
            proid = "";
        }


        try
        {
            orderid = Request["id"].ToString();
        }
        catch
        {
            // A missing id falls back to "5", which selects the illegal-operation message.
            orderid = "5";
        }

        switch (orderid)
        {
            case "1":
                failmsg = "错误信息：由于定单校验信息错误,造成支付失败，请重试或与客服联系！";
                break;

            case "2":
                failmsg = "错误信息：由于网银支付失败,造成支付失败，请重试或与客服联系！";
                break;

            case "3":
                failmsg = "错误信息：由于定单数据不正确,造成支付失败，请与客服联系！";
                break;

            case "4":
                failmsg = "错误信息：由于网络原因,造成支付失败，请重试或与客服联系！";
                break;

            case "5":
                failmsg = "错误信息：非法操作！";
                break;

            // Any id outside 1 to 5 leaves failmsg empty.
            default:
                break;
        }

    }
}
