/*
 * Builds a prepaid game card payment form for the signed-in member. On first load it reads the
 * amount, user id and card type from the posted form. bindData then creates an order through
 * Facade.OrderSystem and writes the order number, amount and channel code into hidden inputs.
 * Select_UserInfoqqtel fills the QQ and phone boxes from the member's record. Input that is bad or
 * does not match the login sends the browser back to cardPay.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Common;

//注意点卡参数
//注意：线程安全问题
//以下ASP.NET Demo实例，使用到了全局变量。（全局变量是指函数的大括号之外的变量）
//在windows Hosting服务器上，以及在Windows、Mac、Unix系统下（因为以下使用了mono）的Apache服务器，没有线程安全问题。
//但是一些linux Hosting服务器，会在访问量增加时，出现线程安全问题。
//如果出现线程安全问题，需要加线程锁，或使用局部变量代替全局变量。

public partial class DK_CarPay2 : System.Web.UI.Page
{
    protected HtmlInputText qqnum;
    protected HtmlInputText tel;

    protected HtmlInputHidden p1_Idx;
    protected HtmlInputHidden p2_Order;
    protected HtmlInputHidden p3_Amt;
    protected HtmlInputHidden p4_verifyAmt;
    protected HtmlInputHidden p5_Pid;
    protected HtmlInputHidden p6_Pcat;
    protected HtmlInputHidden p7_Pdesc;
    protected HtmlInputHidden pa_MP;
    protected HtmlInputHidden pa7_cardAmt;
    protected HtmlInputHidden pd_FrpId;
    protected HtmlInputHidden pr_NeedResponse;
    protected HtmlInputHidden pz_userId;
    protected HtmlInputHidden pz1_userRegTime;
    protected HtmlInputHidden moneyNum;
    protected Bar_CopyRight copyright;
	protected string uid="";
	protected string m_payid = "";
	protected string PayName="";
    protected int idx = 0;

	protected long gmoney=0;
	protected string strVip="";
	protected int vip=0;
	protected float paymoney=0;
	protected DateTime endvip;
	protected string upvip="";
	
	protected string PP="";
    public string userid = "";
    public string cash9158 = "";
    public int ntype = 0; //交易类型(1为爱心守护，其他为0)
    public string continfo = ""; //备注
	protected void Page_Load(object sender, EventArgs e)
	{
        userid = MediaUtil.ReturnUserID();
        int uidx = MediaUtil.ReturnMemberId();
        // Response.Redirect with one argument ends the request, so nothing below runs for a
        // visitor who is not signed in.
        if (userid == "" || uidx == 0)
        {
            Response.Redirect("/loginpage.aspx?sourceurl="+HttpUtility.UrlEncode(HttpContext.Current.Request.Url.PathAndQuery));
        }

        // An expiry in the past plus no-cache headers keep this page, and the order number it
        // carries, out of browser and proxy caches.
        Response.AddHeader("Pragma", "No-Cache");
        Response.Buffer = true;
        Response.ExpiresAbsolute = DateTime.Now.AddSeconds(-1);
        Response.Expires = 0;
        Response.CacheControl = "no-cache";

		if (!this.Page.IsPostBack)
		{
            //交易参数
            string[] name = new string[] { "盛大一卡通", "征途卡", "搜狐一卡通", "久游一卡通", "腾讯Q币卡", "骏网一卡通", "完美一卡通", "网易一卡通" };


            // Runs parallel to name, so entry i in both arrays is the same card. s_pc_id is a
            // 1-based index into both arrays, so s_pc_id 5 gives "QQCARD".
            string[] selecter = new string[] { "SNDACARD", "ZHENGTU", "SOHU", "JIUYOU", "QQCARD", "JUNNET", "WANMEI", "NETEASE" };
            string pn_Unit = "";
				// A missing field, a non-numeric value or an s_pc_id outside 1..8 throws here, and
				// the catch redirects.
				try
				{
                        paymoney = Convert.ToSingle(Request.Form["s_amount"]);
                        uid = Request.Form["uid"].ToString();
                        int selectindex = Convert.ToInt32(Request.Form["s_pc_id"].ToString());
                        PayName = name[selectindex - 1];
                        pn_Unit = selecter[selectindex - 1];
				}
				catch(Exception)
				{
					Response.Redirect("cardPay.aspx");
				}
                // An order is created only when the posted uid equals the signed-in user.
                if (uid != userid) Response.Redirect("cardPay.aspx");
				bindData(uid,paymoney,pn_Unit,PayName,ntype,continfo);	
            Select_UserInfoqqtel();
        }  
	}

	
	/// <summary>
	/// Page_Load passes the ntype and continfo fields, which stay at 0 and empty in this page. The
	/// card channel code becomes pd_FrpId.
	/// </summary>
	private void bindData(string m_uid,float m_paymoney,string chanelCode,string payName,int m_ntype,string m_continfo)
	{
		
		DateTime time=DateTime.Now;
		string dtime=time.ToString("MMddHHmmss");
		// CreateOrderNum returns "001" on failure and the order number otherwise, and it puts the
		// record's numeric id in idx for p1_Idx.
		string id=Facade.OrderSystem.CreateOrderNum(dtime,4,m_uid,m_paymoney,payName,m_ntype,m_continfo,out idx);
		if(id=="001")
			Response.Write("<script>alert('对不起！系统出现错误，请重试。');location='/Dk/cardpay.aspx';</script>");
		else
		{
        m_payid=id;
        p1_Idx.Value = idx.ToString();
        p2_Order.Value=id;
        p3_Amt.Value	=	m_paymoney.ToString();
		// The verify and response flags are fixed values, and pa7_cardAmt repeats the order amount
		// from p3_Amt.
		p4_verifyAmt.Value	=	"true";
        p5_Pid.Value =	"";
        p6_Pcat.Value = "";
        p7_Pdesc.Value =	"";
		pa_MP.Value  = "";
		pa7_cardAmt.Value	=	m_paymoney.ToString();
        pd_FrpId.Value =	chanelCode;
		pr_NeedResponse.Value	=	"1";
		pz_userId.Value	=	m_uid;
        pz1_userRegTime.Value = DateTime.Now.ToString("yyyy-MM-dd");	   //YYYY-MM-DD
		}
		}

    public void Select_UserInfoqqtel()
    {
       // Looks up the record by the uid read from the form, which has already been checked against
       // the login.
       DataTable dtable= Facade.OrderSystem.Select_UserInfo_qqtel(uid);
       if (dtable != null && dtable.Rows.Count > 0)
       {
           // Both QQ and phone must be non-null to be copied; if either one is null, both boxes
           // keep their rendered values.
           if (dtable.Rows[0]["qq"] != DBNull.Value && dtable.Rows[0]["tell"] != DBNull.Value)
           {
               qqnum.Value = dtable.Rows[0]["qq"].ToString();
               tel.Value = dtable.Rows[0]["tell"].ToString();
           }
       }
    }
}
