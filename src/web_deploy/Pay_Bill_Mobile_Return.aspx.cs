/*
 * Handles the return request from the payment gateway. Page_Load checks login, joins the returned
 * fields with the merchant key and compares the MD5 of that text with Md5Sign. A match sets
 * isbool_ok to "1" and puts a success message in moneys. A mismatch sets isbool_ok to "2" and puts
 * the text from GetErrorInfo in failmsg.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Facade;

public partial class Pay_Bill_Mobile_Return : System.Web.UI.Page
{
    public string orderid = "";
    public string userid = "";
    public string moneys = "";
    /// <summary>
    /// "1" after a matching signature, "2" after a mismatch, and empty if the check is not reached.
    /// </summary>
    public string isbool_ok = "";
    public string failmsg = "";
    /// <summary>
    /// Replaced by the order's payment type from getPaystep; "1" selects the recharge message and
    /// any other value selects the VIP upgrade message.
    /// </summary>
    public string ptype = "1";

    protected void Page_Load(object sender, EventArgs e)
    {
        Header1.Attributes.Add("TabIndex", "4");

        userid = Common.MediaUtil.ReturnUserID();
        int memid = Common.MediaUtil.ReturnMemberId();
        if (userid != "" && memid != 0)
        {

        }
        else
        {
            Response.Redirect("/loginpage.aspx?sourceurl=" + System.Web.HttpContext.Current.Request.Url.PathAndQuery);
        }


        try
        {
        string MerchantID = Request.Params["MerchantID"];
        string TransID  = Request.Params["TransID"];
        string Result  = Request.Params["Result"];
        string resultDesc = Request.Params["resultDesc"];
        string factMoney = Request.Params["factMoney"];
        string additionalInfo= Request.Params["additionalInfo"];
        string SuccTime= Request.Params["SuccTime"];
        // Md5Sign must be present: if it is missing, ToLower throws and the catch below writes the
        // system error alert.
        string Md5Sign =Request.Params["Md5Sign"].ToLower ();
        string Md5key = "YOUR_MD5_KEY";


        // The fields are joined with no separator in this order, with the key last; any other
        // order hashes to a different value.
        string oldmd5str= MerchantID+TransID+Result+resultDesc+factMoney+additionalInfo+SuccTime+Md5key;
        orderid = additionalInfo;

        //获取充值方式
        ptype = Facade.OrderSystem.getPaystep(orderid);


        // Both digests are lowercased so the comparison ignores the hex case the gateway uses.
        if (Md5Sign.ToLower() == Facade.OrderSystem.Md5Encrypt(oldmd5str).ToLower())
        {
            //当前订单充值成功后，订单金额和支付金额。
            isbool_ok = "1";
            // factMoney is divided by 100 with integer division, so "5000" and "5050" both give
            // "50".
            moneys = (int.Parse(factMoney) / 100).ToString();

            if (ptype == "1")
            {
                moneys = "恭喜您：您已成功充值" + moneys.ToString( ) + "元，如有需要请联系客服!";
            }
            else
            {
                moneys = "恭喜您：您已成功升级VIP，如有需要请联系客服!";
            }
           
        }
        else
        {
            failmsg = GetErrorInfo(Result, resultDesc);
            isbool_ok = "2";
        }
        }
         catch
        {
            // Any exception in the block, such as a non-numeric factMoney, ends the response after
            // this alert.
            Response.Write("<script language=\"javascript\">alert(\"系统错误！\");</script>");
            Response.End();
        }
    }


    /// <summary>
    /// Returns "支付成功" whenever result is "1", whatever resultDesc holds. Otherwise it maps
    /// resultDesc to a message, so result "0" with "0019" gives "订单金额错误", and unknown codes fall to
    /// "支付失败".
    /// </summary>
    public string GetErrorInfo(string result, string resultDesc)
    {
        string failmsg = "";
        if (result != "1")
        {
            switch (resultDesc)
            {
                case ("0000"):
                    failmsg = "充值失败";//充值失败
                    break;
                case ("0001"):
                    failmsg = "系统错误";//系统错误
                    break;
                case ("0002"):
                    failmsg = "订单超时";//订单超时
                    break;
                case ("0003"):
                    failmsg = "订单状态异常";//订单状态异常
                    break;
                case ("0004"):
                    failmsg = "无效商户";
                    break;
                case ("0015"):
                    failmsg = "卡号或卡密错误";//***卡号或密码不正确***
                    break;
                case ("0016"):
                    failmsg = "不合法的IP地址";//***非法的支付请求IP***
                    break;
                case ("0018"):
                    failmsg = "卡密已被使用";//***卡已使用***
                    break;
                case ("0019"):
                    failmsg = "订单金额错误";//***非法的支付金额***
                    break;
                case ("0020"):
                    failmsg = "支付的类型错误";
                    break;
                case ("0021"):
                    failmsg = "卡类型有误";
                    break;
                case ("0022"):
                    failmsg = "卡信息不完整";
                    break;
                case ("0023"):
                    failmsg = "卡号，卡密，金额不正确";
                    break;
                case ("0024"):
                    failmsg = "不能用此卡继续做交易";//***卡类型暂不支持***
                    break;
                case ("0025"):
                    failmsg = "订单无效";//***支付返回通知无效***
                    break;

                default:
                    failmsg = "支付失败";
                    break;
            }
        }
        else
        {
            failmsg = "支付成功";
        }
        return failmsg;
    }
}
