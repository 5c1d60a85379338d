/*
 * Handles the payment gateway's return for an order. It checks, in order, for missing fields, a
 * wrong signature, a mismatched bill number, a failed payment and a wrong amount. Each failure
 * redirects to PayFail.aspx with its failure id. Only when all checks pass does
 * OrderSystem.OrderPay record the payment, and then the user goes to PaySucc.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using DataAccess;
using System.Web.SessionState;
using Common;
using Facade;

public partial class vipup : System.Web.UI.Page
{
    public string type;
    public DateTime date; 
    public string userid;    
    protected void Page_Load(object sender, EventArgs e)
   {
        Response.AddHeader("Pragma", "No-Cache");
        Response.Buffer = true;
        Response.ExpiresAbsolute = DateTime.Now.AddSeconds(-1);
        Response.Expires = 0;
        //HTTP 1.1 NO-CACHE
        Response.CacheControl = "no-cache";
        Session["orderflag"] = "";
        string P2_orderid = Request["mercode"];
        string P3_cardno = Request["billno"];
        string P4_amount = Request["amount"];
        string P5_date = Request["date"];
        string P6_trxid = Request["ipsbillno"];
        string P7_succ = Request["succ"];
        string P8_retEncodeType = Request["retEncodeType"];
        string P9_msg = Request["msg"];
        string P10_ctname = Request["currency_type"];
        string P11_attach = Request["attach"];
        string P12_signMD5 = Request["signature"];
      

        if (P3_cardno == null || P4_amount == null || P5_date == null || P6_trxid == null || P7_succ == null || P8_retEncodeType == null || P10_ctname == null  || P12_signMD5 == null)
        {
            Response.Redirect("PayFail.aspx?id=3" + "&userid=" + userid, true);
            return;
        }
        else
        {
            // The attach field carries the order id. Convert.ToInt32 gives 0 for a null value and
            // throws on non-numeric text.
            int orderid = Convert.ToInt32(P11_attach);
            userid = OrderSystem.getPayUser(orderid); 
            string key = "YOUR_MERCHANT_KEY";
            // The expected signature is the lowercase MD5 hex of billno, amount, date, succ,
            // ipsbillno and currency_type joined with the merchant key, compared case-sensitively.
            if (FormsAuthentication.HashPasswordForStoringInConfigFile(P3_cardno + P4_amount + P5_date + P7_succ + P6_trxid + P10_ctname + key, "MD5").ToLower() != P12_signMD5)
            {
                Response.Redirect("PayFail.aspx?id=1" + "&userid=" + userid, true);
                return;
            }
            else
            {
                string str1 = "015603";
                // The expected bill number is the fixed prefix plus the last six digits of the
                // order id, zero-padded. For example, order 1234567 gives 234567 and order 42
                // gives 000042.
                int id = orderid % 1000000;
                string str2 = id.ToString("d6");
                if (P3_cardno != str1 + str2 )
                {
                    Response.Redirect("PayFail.aspx?id=5" + "&userid=" + userid, true);
                    return;
                }
                else
                {
                    // Only "N", after trimming and ignoring case, counts as a failed payment.
                    if (P7_succ.Trim().ToUpper() == "N")
                    {
                        Response.Redirect("PayFail.aspx?id=2" + "&userid=" + userid, true);
                        return;
                    }
                    else
                    {

                        // ".00" is appended to the stored amount, so an amount of 100 must arrive
                        // exactly as "100.00".
                        string p = OrderSystem.returnmount(orderid) + ".00";
                        if (P4_amount.ToString() != p)
                        {
                            Response.Redirect("PayFail.aspx?id=5" + "&userid=" + userid, true);
                        }
                        else
                        {
                            // A false return from OrderPay sends the user to failure id 4.
                            if (OrderSystem.OrderPay(orderid, P7_succ, P9_msg,P6_trxid))
                            {
                                // Both branches redirect to the same success page.
                                if (OrderSystem.returncontent(orderid).ToString() == "vip升级")
                                {
                                    Response.Redirect("/SHOW_CS/web_deploy/PaySucc.aspx?id="+orderid);
                                }
                                else
                                {
                                    Response.Redirect("/SHOW_CS/web_deploy/PaySucc.aspx?id=" + orderid);
                                }
                            }


                            else
                            {
                                Response.Redirect("PayFail.aspx?id=4" + "&userid=" + userid, true);
                            }
                    }

                    }
                }
            }
        }
    }
    
}
