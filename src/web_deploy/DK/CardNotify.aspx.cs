/*
 * Handles the card gateway's server callback for one order. Page_Load reads the result fields from
 * the query string and has Common.SZX check their HMAC against the merchant key. When the
 * signature is valid it calls Logic, which updates the order, adds coins and upgrades the VIP
 * status. "SUCCESS" is written only after Logic returns. An invalid signature goes to HmacError,
 * and any exception is logged with no body written.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using com.yeepay.cmbn;
using Common;//测连用

/*
'------------------------------------------------------------------------------
注意：线程安全问题
以下ASP.NET Demo实例，使用到了全局变量。（全局变量是指函数的大括号之外的变量）
在windows Hosting服务器上，以及在Windows、Mac、Unix系统下（因为以下使用了mono）的Apache服务器，没有线程安全问题。
但是一些linux Hosting服务器，会在访问量增加时，出现线程安全问题。
如果出现线程安全问题，需要加线程锁，或使用局部变量代替全局变量。
'------------------------------------------------------------------------------
*/

public partial class DK_CardNotify : System.Web.UI.Page
{
	
	protected void Page_Load(object sender, EventArgs e)
	{
        Response.AddHeader("Pragma", "No-Cache");
        Response.Buffer = true;
        Response.ExpiresAbsolute = DateTime.Now.AddSeconds(-1);
        Response.Expires = 0;
        Response.CacheControl = "no-cache";

		if (!IsPostBack)
            {
                try
                {

                    //判断交易请求回调是否被篡改
                    //正式环境参数
                    String merchantCallBackURL = "https://www.yeepay.com/app-merchant-proxy/command.action";       //商户测试请求URL
                    String merchantID = "YOUR_MERCHANT_ID";                                  //商户编号
                    String merchantKey = "YOUR_MERCHANT_KEY";  //商户密钥

                    // Verification passes only when this key matches the one the gateway signs
                    // with. The raw URL is logged before any check, so rejected calls are recorded
                    // too.
                    Common.SZX sZX = new Common.SZX(merchantCallBackURL, merchantID, merchantKey);
                    sZX.logURL(Request.RawUrl);

                    //hmac验证
                    SZXCallbackResult result = sZX.VerifyCallback(
                        Common.FormatQueryString.GetQueryString("r0_Cmd"),
                        Common.FormatQueryString.GetQueryString("r1_Code"),
                        Common.FormatQueryString.GetQueryString("p1_MerId"),
                        Common.FormatQueryString.GetQueryString("p2_Order"),
                        Common.FormatQueryString.GetQueryString("p3_Amt"),
                        Common.FormatQueryString.GetQueryString("p4_FrpId"),
                        Common.FormatQueryString.GetQueryString("p5_CardNo"),
                        Common.FormatQueryString.GetQueryString("p6_confirmAmount"),
                        Common.FormatQueryString.GetQueryString("p7_realAmount"),
                        Common.FormatQueryString.GetQueryString("p8_cardStatus"),
                        Common.FormatQueryString.GetQueryString("p9_MP"),
                        Common.FormatQueryString.GetQueryString("pb_BalanceAmt"),
                        Common.FormatQueryString.GetQueryString("pc_BalanceAct"),
                        Common.FormatQueryString.GetQueryString("hmac")
                        );
                    // An empty ErrMsg means the HMAC matched.
                    if (String.IsNullOrEmpty(result.ErrMsg))
                    {
                        Logic(result);
                        // Also written when Logic takes its failure branch, since that branch
                        // returns normally; only an exception inside Logic keeps it out.
                        Response.Write("SUCCESS");
                    }
                    else
                    {
                        HmacError(result);
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from parsing and from the database calls, including those
                    // rethrown by Logic, end up here, so the response carries no SUCCESS text.
                    Common.log.logstr("Rev:Error" + ex.Message);
                }
            }
	}

    protected void Logic(SZXCallbackResult result)
    {
		//说明：只有用户付款成功($r1_Code=1)时才调用银行卡支付应答；只有交易成功才返回1，其它返回0
       //思路是：记录交易详细情况到数据库，并判断该订单，是否已经接收服务器应答并处理。
       if (result.R1_Code == "1" && result.P8_cardStatus == "0")
		{
            Common.log.logstr("<BR>非银行卡支付成功");
			Common.log.logstr("<BR>商户订单号:" + result.P2_Order);
			Common.log.logstr("<BR>实际扣款金额(商户收到该返回数据后,一定用自己数据库中存储的金额与该金额进行比较):" + result.P3_Amt);
            
            string gmmoney = "";
          
            Common.log.logstr("Suc\t" + gmmoney + "\t" + result.P2_Order + "\t" + DateTime.Now.ToString() + "\tReturn");

            try
            {  
                        bool up = Facade.OrderSystem.updateCradpay(float.Parse(result.P3_Amt), Convert.ToInt32(result.R1_Code), result.P2_Order, result.P8_cardStatus);
                        // A false result is only logged, and addCoin and the VIP update still run
                        // for this order.
                        if (!up)
                        {
                            Common.log.logstr("状态修改失败!");
                            WriteData.WriteLine(result.P2_Order + "状态修改失败");
                        }
                        string w = Facade.OrderSystem.addCoin(result.P2_Order);
                        // addCoin reports failure as "0". As with the status update, the failure
                        // is written to both logs and the VIP step still follows.
                        if (w == "0")
                        {
                            Common.log.logstr("加币失败!");
                            WriteData.WriteLine(result.P2_Order + "加币失败");
                        }
           		        Facade.VipSystem.UpWebChatDKVip(result.P2_Order);
            }
            catch (Exception ex)
            {
                WriteData.WriteLine("error:" + ex.Message + ex.StackTrace);
                // Rethrowing sends the exception to Page_Load's catch, which keeps SUCCESS out of
                // the response.
                throw;
            }
            Common.log.logstr("Suc1\t" + gmmoney + "\t" + result.P2_Order + "\t" + DateTime.Now.ToString() + "\tReturn");
		}
		else 
		{
            // float.Parse throws if the amount is not numeric, and Page_Load then logs the error.
            bool up = Facade.OrderSystem.updateCradpay(float.Parse(result.P3_Amt), Convert.ToInt32(result.R1_Code), result.P2_Order, result.P8_cardStatus);
			if (!up) 
			{
                Common.log.logstr("状态修改失败!");
			}
			Common.log.logstr("交易失败!");
		}
    }

    /// <summary>
    /// Logs the rejection and writes it to the response body, with the received HMAC HTML-encoded;
    /// the body never contains SUCCESS.
    /// </summary>
    protected void HmacError(SZXCallbackResult result)
    {
        Common.log.logstr("交易签名无效!");

        Common.log.logstr("<BR>YeePay-HMAC:" + result.Hmac);
        Common.log.logstr("<BR>LocalHost:" + result.ErrMsg);

        Response.Write("交易签名无效!");
        Response.Write("<BR>YeePay-HMAC:" + HttpUtility.HtmlEncode(result.Hmac));
        Response.Write("<BR>LocalHost:" + result.ErrMsg);
       
    }
}
