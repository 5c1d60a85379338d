/*
 * Creates a bank payment order for a signed-in user. It reads the bank type, user id, amount and
 * return URL from the post, and an amount under 30 gets an alert that sends the browser back to
 * `Pay_Redvip_Bank.aspx`. After that it writes the order and a client IP log entry and records the
 * order in session. It then builds `g_Info`, one random letter followed by the Base64 of
 * "bank|order id|amount" in GB2312, for the page to render.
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

public partial class Pay_Redvip_Bank02 : System.Web.UI.Page
{
    public string amountstr;
    public string billno;
    public string cardno;
    public string datestr;
    public int id;
    public string signmd5;
    public string userid;
    public int amount;

    public string billstr = "";
    public string paycontent = "";
    public string usersid = "";
    public string urls = "";
    public string g_Info = "";

    private static char[] constant = { 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z' };

    protected void Page_Load(object sender, EventArgs e)
    {

        Header1.Attributes.Add("TabIndex", "4");
        userid = Common.MediaUtil.ReturnUserID();
        int userMemberid = Common.MediaUtil.ReturnMemberId();
        if (userid != "" && userMemberid != 0)
        {

        }
        else
            Response.Redirect("/loginpage.aspx?sourceurl=" + HttpContext.Current.Request.Url.PathAndQuery);

        Response.AddHeader("Pragma",   "No-Cache");   
        Response.Buffer   =   true;   
        Response.ExpiresAbsolute   =   System.DateTime.Now.AddSeconds(-1);   
        Response.Expires   =   0;   

        Response.CacheControl   =   "no-cache";   

        cardno = Request.Form["cardno"]; //获取银行类型
        usersid  = Request.Form["u_id"];//获取id

        paycontent = Session["paycontent"].ToString();

        amount  = Convert.ToInt32(Request.Form["smon"]); //获取金额
        // A missing amount converts to 0 and lands here too. The `return` only leaves `Page_Load`,
        // so the page still renders with its fields empty.
        if( amount < 30 )
        {
            Response.Write("<script language=\"javascript\">alert(\"您选择的金额有误，请重新选择！\");window.location.href=\"Pay_Redvip_Bank.aspx\";</script>");
            return;
        }
        urls = Request.Form["surl"];

        // Formats the amount with two decimals, for example 50 becomes "50.00".
        amountstr = amount.ToString() + ".00";
        id = OrderSystem.CreateOrder(usersid,amount,paycontent,"3"); //订单表 写入数据

        // `orderflag` and `orderid` in session let later requests find the order just created.
        Session["orderflag"] = "done";
        Session["orderid"] = id;
        
        

        
        
            string ll_ip_m = Back_ip();  //获取IP          
            OrderSystem.CreateUserIp(id.ToString(), ll_ip_m, 1);    //写入IP日志表      

        g_Info = cardno + "|" + id.ToString() + "|" + amount.ToString();         
        // For bank type X, order 123 and amount 50, the text "X|123|50" is encoded and one letter
        // from `GenerateRandom` is placed in front of it.
        g_Info = GenerateRandom(1) + Convert.ToBase64String(System.Text.Encoding.GetEncoding("gb2312").GetBytes(g_Info));       ;//Base64编码
        
        

    }


    /// <summary>
    /// Builds a string of `Length` letters taken from `constant` at indexes chosen by a new
    /// `Random`.
    /// </summary>
    public static string GenerateRandom(int Length)     //生成随机数
    {
        System.Text.StringBuilder newRandom = new System.Text.StringBuilder(constant.Length);
        Random rd = new Random();
        for (int i = 0; i < Length; i++)
        {
            newRandom.Append(constant[rd.Next(constant.Length - 1)]);
        }
       return newRandom.ToString();
    }

    /// <summary>
    /// Prefers `UserHostAddress`. Only when that is empty does it fall back to `X-Forwarded-For`,
    /// then to `REMOTE_ADDR`, and any exception yields an empty string.
    /// </summary>
    public string Back_ip()     //获取客户端IP
    {
        string ip = "";
        try
        {
            ip = Request.UserHostAddress;
            if (ip == "")
            {
                string forwarded = HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
                if (forwarded != null && forwarded != string.Empty)
                    ip = forwarded;
                else
                    ip = HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"];
            }
        }
        catch
        {
            return "";
        }
        return ip;
    }
}
