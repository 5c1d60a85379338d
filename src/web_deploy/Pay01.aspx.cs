/*
 * Prepares the bank payment step of a top-up. A visitor without both a user id and a member id is
 * redirected to the login page, with the current path and query as sourceurl. Otherwise the user
 * id goes into the u_id field and the posted bankid and moneyNum are read. ShowCardNO then maps
 * the one-based bank id to a bank logo URL and to the card-type options of the cardno list.
 * Finally the session's paycontent is set to 充值.
 */
using System;
using System.Web;
using DataAccess;
using Facade;

public partial class Pay01 : System.Web.UI.Page
{
    public string userid = "";
    /// <summary>
    /// Bank names in the same order as the ShowCardNO cases, so bankname[i] names case i; the 19
    /// entries match cases 0 to 18.
    /// </summary>
    public string[] bankname = { "中国工商银行", "中国建设银行", "中国银行", "交通银行", "中国农业银行", "招商银行", "广东发展银行", "民生银行","深圳发展银行","华夏银行","兴业银行","中国光大银行","邮政储蓄","中信实业银行","浦东发展银行","广州市商业银行","广州市农村信用社","深圳市农村信用合作联社","上海农村信用合作社"};
    /// <summary>
    /// Default logo path; ShowCardNO replaces it only for a known bank, so it remains when bankid
    /// is missing or out of range.
    /// </summary>
    public string urls = "common/images/bank/gongshang.gif";
    public int bank;
    public int money = 0;
    protected void Page_Load(object sender, EventArgs e)
    {
        Header1.Attributes.Add("TabIndex", "4");
        userid = Common.MediaUtil.ReturnUserID();
        int memberid = Common.MediaUtil.ReturnMemberId();
        if (userid != "" && memberid != 0)
        {
        }
        else
        {
            // Redirect ends the response, so the rest of Page_Load runs only for a logged-in user.
            Response.Redirect("/loginpage.aspx?sourceurl=" + HttpUtility.UrlEncode(HttpContext.Current.Request.Url.PathAndQuery));
        }
        u_id.Value = userid;
        // A missing field converts to 0, while non-numeric text throws and is swallowed, leaving
        // the previous 0. If bankid parses but moneyNum fails, bank is already set.
        try
        {
            bank = System.Convert.ToInt32(Request.Form["bankid"]);
            money = System.Convert.ToInt32(Request.Form["moneyNum"]);
        }
        catch
        {
        }

        // bankid is one-based: bankid 1 gives case 0, the first bank. bankid 0 or a failed parse
        // gives -1, which falls to default and adds no options.
        ShowCardNO(bank - 1);
        Session["paycontent"] = "充值";
    }

    /// <summary>
    /// Sets urls to the chosen bank's logo and appends that bank's payment options to cardno, each
    /// item's value being a five-digit channel code. Items are added without clearing, so the list
    /// keeps whatever it already held.
    /// </summary>
    public void ShowCardNO(int bankno)
    {
        switch (bankno)
        {
            case 0:        //                  中国工商银行
                urls = "http://img.example/images/bank/gongshang.gif";
                cardno.Items.Add(new System.Web.UI.WebControls.ListItem("网上银行签约客户(全国范围)", "00004"));
                cardno.Items.Add(new System.Web.UI.WebControls.ListItem("工行手机支付(仅限工行手机签约客户)", "00026"));
                break;
            case 1:        //                  中国建设银行
                urls = "http://img.example/images/bank/jianshe.gif";
                cardno.Items.Add(new System.Web.UI.WebControls.ListItem("网上银行签约客户(全国范围)", "00003"));
                break;
            case 2:        //                  中国银行
                urls = "http://img.example/images/bank/cbank.gif";
                cardno.Items.Add(new System.Web.UI.WebControls.ListItem("中国银行信用卡用户(全国范围)", "00083"));
                break;
            case 3:        //                  交通银行
                urls = "http://img.example/images/bank/jiaotong.gif";
                cardno.Items.Add(new System.Web.UI.WebControls.ListItem("太平洋卡用户(全国范围)", "00005"));
                break;
            case 4:        //                  中国农业银行
                urls = "http://img.example/images/bank/nongye.gif";
                cardno.Items.Add(new System.Web.UI.WebControls.ListItem("网上银行签约客户(全国范围)", "00017"));
                break;
            case 5:        //                  招商银行
                urls = "http://img.example/images/bank/zhaoshang.gif";
                cardno.Items.Add(new System.Web.UI.WebControls.ListItem("银行卡支付(全国范围)", "00021"));
                break;
            case 6:        //                  广东发展银行
                urls = "http://img.example/images/bank/guangfa.gif";
                cardno.Items.Add(new System.Web.UI.WebControls.ListItem("银行卡支付(全国范围)", "00052"));
                break;
            case 7:        //                  民生银行
                urls = "http://img.example/images/bank/minsheng.gif";
                cardno.Items.Add(new System.Web.UI.WebControls.ListItem("民生卡(全国范围)", "00013"));
                break;
            case 8:        //                  深圳发展银行
                urls = "http://img.example/images/bank/shenfa.gif";
                cardno.Items.Add(new System.Web.UI.WebControls.ListItem("发展卡支付(全国范围)", "00023"));
                break;
            case 9:        //                  华夏银行
                urls = "http://img.example/images/bank/huaxia.gif";
                cardno.Items.Add(new System.Web.UI.WebControls.ListItem("华夏借记卡(全国范围)", "00041"));
                break;
            case 10:       //                  兴业银行
                urls = "http://img.example/images/bank/xingye.gif";
                cardno.Items.Add(new System.Web.UI.WebControls.ListItem("在线兴业(全国范围)", "00016"));
                break;
            case 11:        //                  中国光大银行
                urls = "http://img.example/images/bank/guangda.gif";
                cardno.Items.Add(new System.Web.UI.WebControls.ListItem("银行卡支付(全国范围)", "00057"));
                break;
            case 12:        //                  中国邮政储蓄
                urls = "http://img.example/images/bank/zhongguoyouzheng.gif";
                cardno.Items.Add(new System.Web.UI.WebControls.ListItem("银联网上支付签约客户(全国范围)", "00051"));
                break;
            case 13:       //                  中信实业银行
                urls = "http://img.example/images/bank/zhongxin.gif";
                cardno.Items.Add(new System.Web.UI.WebControls.ListItem("中信银行卡用户(全国范围)", "00054"));
                break;
            case 14:        //                  浦东发展银行
                urls = "http://img.example/images/bank/pufa.gif";
                cardno.Items.Add(new System.Web.UI.WebControls.ListItem("东方卡(全国范围)", "00032"));
                break;
            // This case and the next two regional cases share the value 00011, so the selected
            // value alone does not tell them apart.
            case 15:        //                  广东省广州商业银行
                urls = "http://img.example/images/bank/guangzhoushagnye.gif";
                cardno.Items.Add(new System.Web.UI.WebControls.ListItem("羊城借记卡用户(广州地区)", "00011"));
                break;
            case 16:        //                  广东省广州市农村信用社
                urls = "http://img.example/images/bank/guagnzhounongcun.gif";
                cardno.Items.Add(new System.Web.UI.WebControls.ListItem("储蓄卡(广州地区)", "00011"));
                break;
            case 17:        //                  广东省深圳市合作银行|农村信用合作社
                urls = "http://img.example/images/bank/shenzhennongcun.gif";
                cardno.Items.Add(new System.Web.UI.WebControls.ListItem("借记卡(深圳地区)", "00011"));
                break;
            case 18:        //                  上海农村信用合作社
                urls = "http://img.example/images/bank/shanghainongcun.gif";
                cardno.Items.Add(new System.Web.UI.WebControls.ListItem("如意借记卡(上海地区)", "00030"));
                break;
            default:
                break;
        }
    }
}
