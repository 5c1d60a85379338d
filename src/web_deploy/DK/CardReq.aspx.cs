/*
 * Receives the card-payment form fields posted from another page, after checking that the user is
 * logged in. It then submits them through Common.SZX.AnnulCard to the gateway URL set in
 * configuration. The gateway reports back to /DK/CardNotify.aspx, built from the "cardnotify"
 * setting. When the post also carries "qqnum" and "tel", the client's IP is resolved to a server
 * id and name, and these are stored with the order through Facade.OrderSystem. The submission
 * outcome is only logged.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using com.yeepay.cmbn;
using Common;//点卡用
/*
'------------------------------------------------------------------------------
注意：线程安全问题
以下ASP.NET Demo实例，使用到了全局变量。（全局变量是指函数的大括号之外的变量）
在windows Hosting服务器上，以及在Windows、Mac、Unix系统下（因为以下使用了mono）的Apache服务器，没有线程安全问题。
但是一些linux Hosting服务器，会在访问量增加时，出现线程安全问题。
如果出现线程安全问题，需要加线程锁，或使用局部变量代替全局变量。
'------------------------------------------------------------------------------
*/

public partial class DK_CardReq : System.Web.UI.Page
{
    protected HtmlInputHidden moneyNum;
    protected Bar_CopyRight copyright;
	protected string m_payid = "";
    protected string m_cardNo = "";
    public string cash9158 = "";
    public string userid;
	protected void Page_Load(object sender, EventArgs e)
	{


        userid = MediaUtil.ReturnUserID();
        int uidx = MediaUtil.ReturnMemberId();
        // Sends unauthenticated users to login with the current path and query as sourceurl, so
        // they return here. Response.Redirect ends the response, so nothing below runs.
        if (userid == "" || uidx == 0)
        {
            Response.Redirect("/loginpage.aspx?sourceurl="+HttpContext.Current.Request.Url.PathAndQuery);
        }

        // The gateway exchange expects GB2312, so the page output is encoded to match.
        Response.ContentEncoding = Encoding.GetEncoding("gb2312");
        
		// Every field below is read from Request.Form on the first request, so the page expects to
		// be reached by a form post from another page, not by its own postback.
		if (!IsPostBack)
		{
            String merchantCallBackURL = "http://" + System.Configuration.ConfigurationManager.AppSettings["cardnotify"].Trim() + "/DK/CardNotify.aspx";
            String merchantCallBackURL2 = merchantCallBackURL;  //商户通知地址(目前与merchnatBackUrl同值)
            //正式环境参数
            String merchantCallBackURL1 = System.Configuration.ConfigurationManager.AppSettings["yeepayurl"];       //商户测试请求URL
            String merchantID = "YOUR_MERCHANT_ID";                                  //商户编号
            String merchantKey = "YOUR_MERCHANT_KEY";  //商户密钥
            //交易参数
            String requestID = Request.Form["p1_Idx"];      //商品代号
            String orderID = Request.Form["p2_Order"];     //商户订单号
            String transAmount = Request.Form["p3_Amt"];   //交易金额
            String verifyAmt = Request.Form["p4_verifyAmt"];    //防钓鱼校验
            String productName = Request.Form["p5_Pid"];    //商品名称
            String productCat = Request.Form["p6_Pcat"];    //商品类别
            String productDesp = Request.Form["p7_Pdesc"];  //商品描述
            String merchnatBackUrl = merchantCallBackURL2;      //商品通知地址
            String mp = Request.Form["pa_MP"];              //商户拓展信息
            String cardPayTrans = Request.Form["pa7_cardAmt"];  //卡支付金额
            String cardNumber = Request.Form["pa8_cardNo"]; //卡号
            String cardPasswd = Request.Form["pa9_cardPwd"];//卡密码
            String chanelCode = Request.Form["pd_FrpId"];   //通道编码
            String needReponsUrl = Request.Form["pr_NeedResponse"]; //应答机制
            String userIdentify = Request.Form["pz_userId"];        //帐户标识
            String userRegTime = Request.Form["pz1_userRegTime"];   //帐户时间

            // Exposed to the page so it can use the order id and card number after submission.
            m_payid = orderID;    //赋值给后台变量用于检测支付结果状态
            m_cardNo = cardNumber;
            // The user-area record is written only when both fields were posted. Either one alone
            // skips it.
            if (Request.Form["qqnum"] != null && Request.Form["tel"] != null)
            {
                //QQ、电话
                string qqNum = Request.Form["qqnum"].Trim();
                string qqTel = Request.Form["tel"].Trim();
                //IP
                string IP = Back_ip();
                //获得FWQID
                int serverIDTemp = Facade.OrderSystem.GetThePidByID(IP);
                //通过FWQID 得到地址
                string serverName = Facade.OrderSystem.GetThePidByName(serverIDTemp);
                //插Table
                Facade.OrderSystem.Insert_UserArea(serverIDTemp, serverName, requestID, 17, qqNum, qqTel, IP);

            }
            
            // This sits outside the try block below, so a missing "chatserv" setting throws here
            // and is not caught.
            Common.log.logstr("充值网络线路:" + System.Configuration.ConfigurationSettings.AppSettings["chatserv"].ToString());

			try
			{
                Common.SZX sZX = new Common.SZX(merchantCallBackURL1, merchantID, merchantKey);    //Request
                SZXResult result = sZX.AnnulCard(orderID, transAmount, verifyAmt, productName, productCat, productDesp, merchnatBackUrl, mp, cardPayTrans, cardNumber, cardPasswd, chanelCode, needReponsUrl, userIdentify, userRegTime);
                // An R1_Code of "1" means the gateway accepted the request. Any other code is
                // logged along with Rq_ReturnMsg. Neither outcome is shown to the user or changes
                // the page.
                if (result.R1_Code == "1")
				{
                    Common.log.logstr("非银行卡支付请求提交成功");
					Common.log.logstr("<br>商户订单号:" + result.R6_Order);
					Common.log.logstr("<br><br>" + result.ReqResult);
				}
				else
				{
                    Common.log.logstr("非银行卡支付请求提交失败 [" + result.R1_Code + "]" + result.Rq_ReturnMsg);

				}
			}
			catch (Exception exp)
			{
                Common.log.logstr(exp.ToString());
			}
		}

	}

    private string Back_ip()
    {
        string userIP = "";
        try
        {
            

            userIP = Request.UserHostAddress;

			if(userIP == "" )
			{
				userIP = System.Web.HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"] == null || System.Web.HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"] == string.Empty
									? System.Web.HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"] : System.Web.HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
			}
        }
        catch
        {
            return "";
        }

        return userIP;
    }
}
