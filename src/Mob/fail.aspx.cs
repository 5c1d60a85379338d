/*
 * Shows the failure page after a mobile payment. It clears the session order flag and reads the
 * product id and an error code from the request. Known codes become a Chinese message in failmsg.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class Mob_fail : System.Web.UI.Page
{
    protected Bar_Header Header1;
    protected Bar_CopyRight copyright;

    public string orderid = "";
    public string failmsg = "";
    public string proid = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        // Clearing orderflag replaces the "done" mark stored when the order was created.
        Session["orderflag"] = "";
        // Request returns null for a missing key, so ToString throws and the catch supplies the
        // default.
        try
        {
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
            // The fallback "5" matches no case, so failmsg stays empty. Codes must match with
            // leading zeros, so "5" and "0005" differ.
            orderid = "5";
        }
        // Any code other than these five leaves failmsg as the empty string.
        switch (orderid)
        {

            case "0001":
                failmsg = "错误信息：由于手机号码段受限！手机号码或者手机号段（前7位）在黑名单中！";
                break;
            case "0003":
                failmsg = "错误信息：由于手机号码不正确，请重试或与客服联系！";
                break;
            case "0004":
                failmsg = "错误信息：由于商品号错误，请重试或与客服联系！";
                break;
            case "0005":
                failmsg = "错误信息：由于手机号码受限或超出当日最大使用次数，请重试或与客服联系！";
                break;
            case "0002":
                failmsg = "错误信息：非法操作！";
                break;



        }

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
