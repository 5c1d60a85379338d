/*
 * Success page for a card payment. It requires a logged-in user and a "payid" request value, and
 * looks up that order's amount through Facade.OrderSystem.returnmount into moneys for display.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Common;

public partial class DK_succmoney : System.Web.UI.Page
{
    protected HtmlInputHidden moneyNum;
    protected Bar_CopyRight copyright;
    protected HtmlForm form1;
    public string orderid="";
    public string moneys = "";
	protected void Page_Load(object sender, EventArgs e)
	{
        string userid = MediaUtil.ReturnUserID();
        int uidx = MediaUtil.ReturnMemberId();
        if (userid == "" || uidx == 0)
        {
            Response.Redirect("/loginpage.aspx?sourceurl=/dk/cardpay.aspx");
        }


        // A missing or empty payid sends the user to the failure page. With endResponse true the
        // redirect stops execution, so the return is never reached and no amount is looked up.
        orderid=Request["payid"];
		if(orderid==null || orderid.Length==0)
		{
            Response.Redirect("/dk/fail.aspx",true);
			return;
		}

		/////// 查交易金额
		moneys=Facade.OrderSystem.returnmount(orderid);//得到单号金额
	}
}
