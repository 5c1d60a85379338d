/*
 * Decodes a pipe-separated order from query parameter a, picks goods and service codes from its
 * amount, and sends them to an SMS gateway. Page_Load decodes and splits the text, fills the
 * public fields, maps the amount and calls AddUserMoney. AddUserMoney builds the gateway URL from
 * the appSettings entry smsgateway and reads back a plain-text status. It may ask the gateway
 * twice per call and turns every failure into 0.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Net;
using System.IO;
using System.Text;



public class Mob_PostInfo : System.Web.UI.Page
{
    public string cardno;
    public string sdd;


    public int amount;
    public string amountstr;


    public int id;

    
    protected void Page_Load(object sender, EventArgs e)
    {
        string userid = "testuser01";
        int memberid = 56815768;
        if (memberid == 0 && userid == string.Empty)
        {
            Response.Redirect("/loginpage.aspx?sourceurl=/Mob/MobPay.aspx", true);
        }

        try
        {
            // A missing a parameter makes ToString throw, which lands in the catch below.
            if (Request.QueryString["a"].ToString() != "" && Request.QueryString["a"].ToString() != null)
            {
                string j_Info = Request.QueryString["a"].ToString().Trim();
                // The first character is dropped before Base64 decoding, and the bytes are read as
                // GB2312 text; malformed input throws and is caught.
                byte[] m_YYInfo = Convert.FromBase64String(j_Info.Remove(0, 1));
                sdd = Encoding.GetEncoding("gb2312").GetString(m_YYInfo);
            }
        }
        catch
        {
            // Response.End stops the page here, so no field parsing or gateway call happens for
            // unreadable input.
            Response.End();
        }
        // These headers keep browsers and proxies from caching the page, whose output depends on
        // the query string.
        Response.AddHeader("Pragma", "No-Cache");
        Response.Buffer = true;
        Response.ExpiresAbsolute = DateTime.Now.AddSeconds(-1);
        Response.Expires = 0;
        Response.CacheControl = "no-cache";

        
     
        
                
                // Fields are split as card number|id|amount; for "X|57|20" cardno is X, id is 57,
                // the amount is 20 and amountstr becomes "20.00".
                cardno = sdd.Split('|')[0].ToString();               

                int amount = Convert.ToInt32(sdd.Split('|')[2].ToString());
                amountstr = amount.ToString() + ".00";

                id = Convert.ToInt32(sdd.Split('|')[1].ToString());
             


        string goodsid = "102";
        string serviceid = "0";
        string stype = "0";


        // Amounts 10, 20, 30 and 99 each pick their own codes; any other amount keeps the defaults
        // above, which are the same as for 10. For 20 the call gets goodsid 202 and serviceid
        // 100001.
        if (amount == 10)
        {
            goodsid = "102";
            serviceid="0";
            stype = "0"; 
        }
        if (amount == 20)
        {
            goodsid = "202";
            serviceid = "100001";
            stype = "0";
        }
        if (amount == 30)
        {
            goodsid = "302";
            serviceid = "100002";
            stype = "0";
        }
        if (amount == 99)
        {
            goodsid = "550012";
            serviceid = "0";
            stype = "1";
        }
        // cardno goes to the gateway as the mobile parameter and id as the order id.
        AddUserMoney(goodsid, cardno, id.ToString(), serviceid, stype);
                    



    }


    public int AddUserMoney(string goodsid, string mobile, string sidx, string servers, string stype)
    {
        string  key = "YOUR_SIGN_KEY";          
        string v_strvar = mobile + sidx + key;
        // HashPasswordForStoringInConfigFile returns uppercase hex, so this is the lowercase hex
        // MD5 of mobile, order id and key joined.
        string md5 = FormsAuthentication.HashPasswordForStoringInConfigFile(v_strvar, "md5").ToLower();
        try
        {

            HttpWebRequest wr = (HttpWebRequest)HttpWebRequest.Create(System.Configuration.ConfigurationManager.AppSettings["smsgateway"] + "?SPID=YOUR_SPID&goodsid=" + goodsid + "&mobile=" + mobile + "&ORDERID="+sidx+"&IS_SUB=" + stype + "&serviceid=" + servers + "");
            // GetResponse throws on error status codes, so those reach the catch and return 0.
            HttpWebResponse httpResponse = (HttpWebResponse)wr.GetResponse();

            Stream receiveStream = httpResponse.GetResponseStream();
            StreamReader readStream = new StreamReader(receiveStream, Encoding.Default);
            // All spaces are removed before comparing, so a reply of "10 00" still matches.
            string postrsms = readStream.ReadToEnd().Replace(" ", "").Trim();
            httpResponse.Close();
            readStream.Close();
            readStream.Dispose();
            receiveStream.Close();
            receiveStream.Dispose();


            


            // "1000" from the first request counts as success; otherwise the same URL is requested
            // again and only a reply of "1" succeeds.
            if (postrsms == "1000")
            {
               return 1;
            }
            wr = (HttpWebRequest)HttpWebRequest.Create(System.Configuration.ConfigurationManager.AppSettings["smsgateway"] + "?SPID=YOUR_SPID&goodsid=" + goodsid + "&mobile=" + mobile + "&ORDERID=" + sidx + "&IS_SUB=" + stype + "&serviceid=" + servers + "");
            httpResponse = (HttpWebResponse)wr.GetResponse();

            receiveStream = httpResponse.GetResponseStream();
            readStream = new StreamReader(receiveStream, Encoding.Default);
            string postrsms2 = readStream.ReadToEnd().Replace(" ", "").Trim();
            httpResponse.Close();
            readStream.Close();
            readStream.Dispose();
            receiveStream.Close();
            receiveStream.Dispose();

            if (postrsms2 == "1")
            {
                return 1;
            }

            return 0;
        }
        catch
        {
            return 0;
        }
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
