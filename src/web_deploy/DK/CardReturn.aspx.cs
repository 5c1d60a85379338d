/*
 * Answers a status poll for one card order with plain text of the form code|message, where code 0
 * means still processing, 1 means success and 2 means failure.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Common;

public partial class DK_CardReturn : System.Web.UI.Page
{
	protected void Page_Load(object sender, EventArgs e)
	{
        Response.AddHeader("Pragma", "No-Cache");
        Response.Buffer = true;
        Response.ExpiresAbsolute = DateTime.Now.AddSeconds(-1);
        Response.Expires = 0;
        Response.CacheControl = "no-cache";
		if(!IsPostBack)
		{
			//订单号
            if (Request.QueryString["orderNum"] != null)
			{

                string status = Facade.OrderSystem.getCardStep(Request.QueryString["orderNum"].ToString());

                // Status "0" and "1" map to codes 0 and 1; any other value, null included,
                // produces code 2.
                if (status == "0")
                {
                    Response.Write("0|系统正在为您充值请稍候……<br />[请不要关闭浏览器]");
                }
                else if (status == "1")
                {
                    Response.Write("1|充值成功!");

                }
                else
                {
                    Response.Write("2|充值失败,请检查您的卡号密码是否正确以及卡面额与您提交的金额是一致。");
                }
			}
		}
	}
}
