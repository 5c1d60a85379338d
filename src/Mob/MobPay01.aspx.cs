/*
 * Prepares an SMS top-up from a posted form: phone number, account id, amount and return URL. It
 * creates an order through the facade and marks it in session with orderflag "done" and orderid.
 * It then packs phone, order id and amount into g_Info. An amount of 99 is handled as a monthly
 * subscription order recorded at 30. Results are left in public fields.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;


public class Mob_MobPay01 : System.Web.UI.Page
{
    public string billstr = "";
    public string amountstr;


    public string billno;
    public string cardno;


    public string usersid;
    public string paycontent;
    public int amount;


    public string urls;
    public int id;

    public string g_Info;
    public string StrAmount;

    public string cash9158 = "";
    public string userid;

    protected Bar_Header Header1;
    protected Bar_CopyRight copyright;

    /// <summary> 大写字母表 </summary>
    private static char[] constant =
    {
      'A','B','C','D','E','F','G',
      'H','I','J','K','L','M','N',
      'O','P','Q','R','S','T','U',
      'V','W','X','Y','Z' };
    protected void Page_Load(object sender, EventArgs e)
    {
        userid = "testuser01";
        int memberid = 56815768;
        if (memberid == 0 && userid == string.Empty)
        {
            Response.Redirect("/loginpage.aspx?sourceurl=/Mob/MobPay.aspx", true);
        }

        Response.AddHeader("Pragma", "No-Cache");
        Response.Buffer = true;
        Response.ExpiresAbsolute = DateTime.Now.AddSeconds(-1);
        Response.Expires = 0;
        Response.CacheControl = "no-cache";

        cardno = Request.Form["u_tell"];
        usersid = Request.Form["u_id"];
        paycontent = "短信充值";
        // A missing nmoney field converts to 0 and then fails the minimum check below; non-numeric
        // text throws.
        amount = Convert.ToInt32(Request.Form["nmoney"]);
        // Amounts under 10 go back to the selection page with an alert, and the return keeps any
        // order from being created.
        if (amount < 10)
        {
            Response.Write("<script language=\"javascript\">alert(\"您选择的金额有误，请重新选择！\");window.location.href=\"/Mob/MobPay.aspx\";</script>");
            return;
        }
        urls = Request.Form["surl"];
        // For example, 50 becomes "50.00".
        amountstr = amount.ToString() + ".00";
        // For 99, StrAmount is "30", matching the 30 stored for the subscription order below; for
        // any other amount StrAmount stays null.
        if (amount == 99)
        {
            StrAmount = "30";
        }


        if (amount != 99)
        {
            id = Facade.MobileSystem.CreateOrderMob(usersid, amount, paycontent, cardno, 0);

            Session["orderflag"] = "done";
            Session["orderid"] = id;
        }
        else
        {
            // The final argument 1 marks a subscription order. An id of 0 brings an alert saying
            // the number is already bound, yet the lines after it still run, so session and g_Info
            // receive id 0.
            id = Facade.MobileSystem.CreateOrderMob(usersid, 30, paycontent, cardno, 1);
            if (id == 0)
            {
                Response.Write("<script language=\"javascript\">alert(\"该手机号已绑定了VIP包月业务.一个手机号只能给一个帐号包月.\");window.location.href=\"/Mob/MobPay.aspx\";</script>");
            }
            Session["orderflag"] = "done";
            Session["orderid"] = id;

        }
        // For example, order 17 and amount 50 give "phone|17|50".
        string g_YYInfo = cardno + "|" + id.ToString() + "|" + amount.ToString() + "";
       
        // One random capital letter is put before the Base64 of the GB2312 bytes, so a reader must
        // drop the first character before decoding.
        g_Info = GenerateRandom(1) + Convert.ToBase64String(Encoding.GetEncoding("gb2312").GetBytes(g_YYInfo));
       


    }
    /// <summary>
    /// Builds a string of Length letters picked at random from constant; the builder capacity is
    /// only a starting size, so any Length works.
    /// </summary>
    public static string GenerateRandom(int Length)
    {
        StringBuilder newRandom = new StringBuilder(constant.Length);
        Random rd = new Random();
        for (int i = 0; i < Length; i++)
        {
            newRandom.Append(constant[rd.Next(constant.Length - 1)]);
        }
        return newRandom.ToString();
    }
    /// <summary> 返回已登录用户的信息 </summary>
    new protected global::System.Web.Profile.DefaultProfile Profile
    {
        get
        { return (global::System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }
    /// <summary> 返回包含此页的应用程序实例 </summary>
    protected global::ASP.global_asax ApplicationInstance
    {
        get
        { return (global::ASP.global_asax)this.Context.ApplicationInstance; }
    }
}
