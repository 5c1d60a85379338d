/*
 * Prepares a mobile payment request for a signed-in user. It checks the posted member id, picks an
 * offer text from the posted amount and the session's `paycontent`, creates an order, and fills
 * the protected fields the page renders as the gateway request, including an MD5 signature over
 * them. Visitors who are not signed in are redirected to the login page with this URL as
 * `sourceurl`. Each error ends the response with a script alert that goes back one page.
 * `Session["paycontent"]` and `Session["paytype"]` must be set before this page loads.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Facade;
/// <summary>
/// 移动支付   9158币
/// </summary>
public partial class Pay_Bill_Mobile01 : System.Web.UI.Page
{
    /// <summary>
    /// `amount`, `duration` and `bussinessid` are filled only by `szxordermoney`.
    /// </summary>
    public int[] amount;
    public string bussinessid;
    public int[] duration;
    public int id;
    public int idx;
    public string MD5Str;
    public string memberid;
    public string Payid;
    public int szx;

    protected string strMerchantID;
    protected string strPayID;
    protected string strTradeDate;
    protected string strTransID;
    protected string strOrderMoney;
    protected string strProductName;
    protected string strAmount;
    protected string strProductLogo = "";
    protected string strUsername;
    protected string strEmail;
    protected string strMobile;
    protected string strAdditionalInfo;
    protected string strMerchant_url;
    protected string strReturn_url;

    protected string strMd5Sign;
    protected string strNoticeType;
    public string spvip = "";
    public string usersid = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        Header1.Attributes.Add("TabIndex", "4");
        string userid = Common.MediaUtil.ReturnUserID();
        int usermemberid = Common.MediaUtil.ReturnMemberId();
        if (userid != "" && usermemberid != 0)
        {

        }
        else
            Response.Redirect("/loginpage.aspx?sourceurl=" + HttpContext.Current.Request.Url.PathAndQuery);
        
        // These headers plus an expiry in the past keep this response out of caches, so every load
        // runs the order creation below.
        Response.AddHeader("Pragma", "No-Cache");
        Response.Buffer   =   true;   
        Response.ExpiresAbsolute   =   System.DateTime.Now.AddSeconds(-1);   
        Response.Expires   =   0;   
        Response.CacheControl   =   "no-cache";
        try
        {
            // A missing `u_id` makes `ToString` throw and leaves `memberid` empty. The
            // `Response.End` call throws `ThreadAbortException`; the catch sees it, but the
            // runtime rethrows it, so the page still stops.
            memberid = Request.Form["u_id"].ToString();
            if (!VipSystem.IsUser(memberid))
            {
                Response.Write("<script language=\"javascript\">alert(\"用户名不存在！请重新输入！\");window.history.go(-1);</script>");
                Response.End();
            }
        }
        catch
        {
            memberid = "";
        }
        // A missing `paycontent` session value throws here, because no null check is made.
        string paycontent = Session["paycontent"].ToString();

        try
        {
            // `Convert.ToInt32` turns a missing value into 0, and a non-numeric value throws,
            // which the catch also turns into 0.
            szx = Convert.ToInt32(Request.Form["moneyNum"]);//money
            // Only amounts 30, 50, 100 and 300 under "充值", and 50, 100 and 300 under "vip升级", get
            // an offer text. Any other non-zero amount leaves `spvip` empty but still creates an
            // order.
            if (paycontent != "")
            {
                if (paycontent == "充值")
                {
                    if (szx == 30)
                    {
                        spvip = "<font color='#ff6600'>2.4</font>万个9158币+<font color='#ff6600'>送</font>1个月VIP （原价<font color='#ff6600'>50</font>元）";
                    }
                    if (szx == 50)
                    {
                        spvip = "<font color='#ff6600'>40000</font>个9158币+<font color='#ff6600'>送</font>半年VIP （原价<font color='#ff6600'>110</font>元）";

                    }
                    if (szx == 100)
                    {
                        spvip = "<font color='#ff6600'>80000</font>个9158币+<font color='#ff6600'>送</font>1年VIP （原价<font color='#ff6600'>220</font>元）";
                    }
                    if (szx == 300)
                    {
                        spvip = "<font color='#ff6600'>240000</font>个9158币+<font color='#ff6600'>送</font>终身终身VIP （原价<font color='#ff6600'>720</font>元）";
                    }
                }
                if (paycontent == "vip升级")
                {
                    if (szx == 50)
                    {
                        spvip = "<font color='#ff6600'>半年</font>VIP+<font color='#ff6600'>送</font>4万个9158币 （原价<font color='#ff6600'>110</font>元）";

                    }
                    if (szx == 100)
                    {
                        spvip = "<font color='#ff6600'>1年</font>VIP+<font color='#ff6600'>送</font>8万个9158币 （原价<font color='#ff6600'>110</font>元）";
                    }
                    if (szx == 300)
                    {
                        spvip = "<font color='#ff6600'>终身</font>VIP+<font color='#ff6600'>送</font>24万个9158币 （原价<font color='#ff6600'>110</font>元）";
                    }
                }
            }
        }
        catch
        {
            szx = 0;
        }

        // Both a missing member id and a zero or unreadable amount stop the page before any order
        // is written.
        if (memberid.Length == 0 || szx == 0)
        {
            Response.Write("<script language=\"javascript\">alert(\"出错了，请重试！\");window.history.go(-1);</script>");
            Response.End();
        }

        id = OrderSystem.CreateSZXOrder(memberid, szx, paycontent, Session["paytype"].ToString());//收入表中先插入记录

        // An order id of 0 is taken as a failed insert.
        if (id == 0)
        {
            Response.Write("<script language=\"javascript\">alert(\"建立定单出错，请梢后重试！\");window.history.go(-1);</script>");
            Response.End();
        }

        // Pads the order id to ten digits, for example 4321 becomes "0000004321". Appended to the
        // merchant id, this gives the transaction id.
        Payid = id.ToString("d10");
        //信息参考盛付通描述
        //商戶ID
        strMerchantID = "YOUR_MERCHANT_ID";
        //支付方式
        strPayID = "1";
        //交易时间
        strTradeDate = DateTime.Now.ToString("yyyyMMddHHmmss");
        strTransID = strMerchantID + Payid;
        //币种只支持“1”（人民币） 订单金额 Interger（12） 以分为单位
        strOrderMoney = (szx * 100).ToString();

        //商品名称
        strProductName = paycontent;
        //1为普通商品
        strAmount = "1";

        //用户名
        strUsername = memberid;
        //用户邮箱：不得为空
        strEmail = "payer@mail.example";
        //不得为空
        strMobile = "12344445555";
        // The unpadded order id travels as additional info.
        strAdditionalInfo = id.ToString();
        //商户URL地址
        strMerchant_url = "http://" + HttpContext.Current.Request.Url.Authority + "/web_deploy/Pay_Bill_Mobile_Return.aspx";
        strReturn_url = "http://" + HttpContext.Current.Request.Url.Authority + "/web/PayCenter/Pay_Bill_Mobile_Back.aspx";
        //取值“1”：该商戶下任何支付模式的成功交易均支持后台通知
        strNoticeType = "1";

        //支付的md5，获得验签
        string Md5Key = "YOUR_MD5_KEY";

        //取得签名
        strMd5Sign = GetMd5Sign(strMerchantID, strPayID, strTradeDate, strTransID, strOrderMoney, strMerchant_url, strReturn_url, strNoticeType, Md5Key);

        // Hidden fields and the stored contact details are set only on the first load, so values
        // on a postback are not overwritten.
        if (!Page.IsPostBack)
        {
            pIdx.Value = id.ToString();
            pType.Value = "16";
            Select_UserInfoqqtel();
        }

    }

    /// <summary>
    /// Joins the fields with no separators, in the order `MerchantID`, `PayID`, `TradeDate`,
    /// `TransID`, `OrderMoney`, `Merchant_url`, `Return_url`, `NoticeType`, then the key. It hashes
    /// the result with `OrderSystem.Md5Encrypt`.
    /// </summary>
    private string GetMd5Sign(string _MerchantID, string _PayID, string _TradeDate, string _TransID, string _OrderMoney,
        string _Merchant_url, string _Return_url, string _NoticeType, string _Md5Key)
    {
        string md5Text = _MerchantID
            + _PayID + _TradeDate + _TransID + _OrderMoney
            + _Merchant_url + _Return_url + _NoticeType + _Md5Key;
        return OrderSystem.Md5Encrypt(md5Text);
    }

    /// <summary>
    /// Copies `qq` and `tell` into the form only when a row exists and both columns are non-null;
    /// otherwise the fields keep their markup values.
    /// </summary>
    public void Select_UserInfoqqtel()
    {
        DataTable dt = OrderSystem.Select_UserInfo_qqtel(memberid);
        if (dt.Rows.Count != 0)
        {
            if (dt.Rows[0]["qq"] != System.DBNull.Value && dt.Rows[0]["tell"] != System.DBNull.Value)
            {
                
                qqnum.Value = dt.Rows[0]["qq"].ToString();
                
                tel.Value = dt.Rows[0]["tell"].ToString();
                
            }
        }
    }
    /// <summary>
    /// Sets the amount and duration tables and the business id as parallel arrays, where index 1
    /// pairs 100 with 12 and index 2 pairs 50 with 6.
    /// </summary>
    public  void szxordermoney() {
        int[] _amount = { 0, 100, 50 };
        amount = _amount;
        int[] _duration = { 0, 12, 6 };
        duration = _duration;
        bussinessid = "YOUR_BUSINESS_ID";
    }
}
