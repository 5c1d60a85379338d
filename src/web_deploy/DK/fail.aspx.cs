/*
 * Shows a failure message for a card payment after checking that the user is logged in. It reads
 * the order id from the "bid" request value and asks OrderSystem.getFailidx for the status code
 * stored for it. That code is then mapped to a fixed message in failmsg. Unreadable input or a
 * failed lookup falls back to the code "5".
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Common;
using Facade;

public partial class DK_fail : System.Web.UI.Page
{
    protected HtmlInputHidden moneyNum;

    protected Bar_CopyRight copyright;
    protected HtmlForm form1;

    public string failmsg = "";
    public string proid = "";
    public string orderid = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        string userid = MediaUtil.ReturnUserID();
        int uidx = MediaUtil.ReturnMemberId();
        if (userid == "" || uidx == 0)
        {
            Response.Redirect("/loginpage.aspx?sourceurl=/dk/cardpay.aspx");
        }

        // Clears the session order flag each time a failure page is shown.
        Session["orderflag"] = "";
        try
        {
            // When "bid" is absent, Request["bid"] is null and ToString throws. The catch then
            // leaves proid empty, and that empty value is still passed to getFailidx.
            proid = Request["bid"].ToString();
        }
        catch
        {
            proid = "";
        }
        
        try
        {
            orderid = OrderSystem.getFailidx(proid);////支付平台返回给后台的状态
        }
        catch
        {
            // A failed lookup is treated as code "5", which maps to the illegal-operation message.
            orderid = "5";
        }

        // Each known code selects its own message. For example, "1007" gives the
        // insufficient-card-balance text, and "1006" the card-locked-for-7-days text. Case "5" and
        // every unknown code give the same illegal-operation message.
        switch (orderid)
        {
            case "7":
                failmsg = "错误信息：卡面额与卡号卡密不一致,如果您的密码输错三次卡号将被锁定！";
                break;
            case "1002":
                failmsg = "错误信息：本张卡密您提交过于频繁，请您稍后再试！";
                break;
            case "1003":
                failmsg = "错误信息：不支持的卡类型（比如电信地方卡）！";
                break;
            case "1006":
                failmsg = "错误信息：您的卡号卡密因为输错三次，已被锁定，7天后解锁！";
                break;
            case "1007":
                failmsg = "错误信息：卡内余额不足！";
                break;
            case "1010":
                failmsg = "此卡正在处理中！";
                break;
            case "10000":
                failmsg = "错误信息：未知错误！";
                break;
            case "2005":
                failmsg = "错误信息：此卡已使用！";
                break;
            case "2006":
                failmsg = "错误信息：卡密在系统处理中！";
                break;
            case "2007":
                failmsg = "错误信息：该卡为假卡！";
                break;
            case "2008":
                failmsg = "错误信息：该卡种正在维护！";
                break;
            case "2009":
                failmsg = "错误信息：浙江省移动维护！";
                break;
            case "2010":
                failmsg = "错误信息：江苏省移动维护！";
                break;
            case "2011":
                failmsg = "错误信息：福建省移动维护！";
                break;
            case "2012":
                failmsg = "错误信息：辽宁省移动维护！";
                break;
            case "5":
                failmsg = "错误信息：非法操作！";
                break;
            default:
                
                failmsg = "错误信息：非法操作！";
                break;
        }
       

    }
    
}
