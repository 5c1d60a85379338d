/*
 * Creates a recharge order for a logged-in member and prepares the values the page shows for the
 * payment step. Page_Load checks login, turns off caching, reads card number, user id, amount and
 * return URL from the form, rejects amounts below 30, then creates the order and keeps its id and
 * a done flag in session. GenerateRandom supplies the one-letter prefix of g_Info, and
 * Select_UserInfoqqtel prefills the contact inputs on first load.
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

public partial class Pay02 : System.Web.UI.Page
{
    private static char[] constant ={ 
      'A','B','C','D','E','F','G','H','I','J','K','L','M','N','O','P','Q','R','S','T','U','V','W','X','Y','Z', 
    };
	
	   public string billstr="";
    public string paycontent="";
    public string userid;
    public string usersid = "";
    public string urls = "";
    public string amountstr;
    public string datestr;
    public int amount=0;
    public int id = 0;
    public string billno;
    public string signmd5;
    public string cardno;
    public string g_Info = "";
    public static string GenerateRandom(int Length)
    {
      System.Text.StringBuilder newRandom = new System.Text.StringBuilder(constant.Length);
        Random rd = new Random();
        for (int i = 0; i < Length; i++)
        {
            newRandom.Append(constant[rd.Next(constant.Length - 1)]);  
        }
       return newRandom.ToString();
    } 
	
    protected void Page_Load(object sender, EventArgs e)
    {
        Header1.Attributes.Add("TabIndex", "4");

        userid = Common.MediaUtil.ReturnUserID();
        int memid = Common.MediaUtil.ReturnMemberId();
        if (userid != "" && memid != 0)
        {

        }
        else
            Response.Redirect("/loginpage.aspx?sourceurl=" + System.Web.HttpContext.Current.Request.Url.PathAndQuery);

        Response.AddHeader("Pragma", "No-Cache");
        Response.Buffer = true;
        Response.ExpiresAbsolute = System.DateTime.Now.AddSeconds(-1);
        Response.Expires = 0;
        Response.CacheControl = "no-cache";

        cardno = Request.Form["cardno"];
        usersid = Request.Form["u_id"];
        paycontent = Session["paycontent"].ToString();
        // A missing smon field converts to 0 and so fails the 30 check below; non-numeric text
        // throws instead.
        amount = Convert.ToInt32(Request.Form["smon"]);

        if (amount < 30)
        {
            Response.Write("<script language=\"javascript\">alert(\"您选择的金额有误，请重新选择！\");window.location.href=\"Pay.aspx\";</script>"); 
            return;
        }

        urls = Request.Form["surl"];

        // The whole amount gets two fixed decimals, so 50 becomes "50.00".
        amountstr = amount.ToString()+".00";

        //生成订单
        id = Facade.OrderSystem.CreateOrder(usersid, amount, paycontent, "1");
        Session["orderflag"] = "done";
        Session["orderid"] = id;

        //返回消息         
        string g_TextInfo = cardno + "|" + id.ToString() + "|" + amount.ToString();

        // One random letter precedes the Base64 of the GB2312 bytes of card|order|amount; card
        // 123, order 7 and amount 50 encode the text "123|7|50".
        g_Info = GenerateRandom(1) + Convert.ToBase64String(System.Text.Encoding.GetEncoding("gb2312").GetBytes(g_TextInfo));

        // Skipped on postback so the values typed into qqnum and tel are kept.
        if (!this.Page.IsPostBack)
        {
            Select_UserInfoqqtel();
        }
    }

    protected Bar_TopMyCenter Header1;
    protected HtmlInputText qqnum;
    protected HtmlInputText tel;



    /// <summary>
    /// Fills both inputs from the first row only when qq and tell are both non-null; an empty
    /// result leaves them unchanged.
    /// </summary>
    public void Select_UserInfoqqtel()
    {
        DataTable dt = new DataTable();

        dt = Facade.OrderSystem.Select_UserInfo_qqtel(userid);
        if (dt.Rows.Count != 0)
        {
            if (dt.Rows[0]["qq"] != DBNull.Value && dt.Rows[0]["tell"] != DBNull.Value)
            {
                qqnum.Value = dt.Rows[0]["qq"].ToString();
                tel.Value = dt.Rows[0]["tell"].ToString();
            }
        }
    }
}
