// Stands in for the payment gateways this site reaches; each answers unpaid and sends no notice, so an order stays unpaid
// until someone sends the site the signed return or notice the real gateway would send.
//  - 127.0.0.1:8090/app-merchant-proxy/command.action: Yeepay's card gateway that DK/CardReq.aspx calls (Web.config "yeepayurl");
//    it takes each card request (r1_Code=1: received).
//  - 127.0.0.1:8090/ips and /shengpay: the bank and mobile card gateways' pay pages the browser posts to ("bankgateway", "szxgateway").
//  - 127.0.0.1:8091/um/umpre_nocard_n.php: the SMS billing gateway that Mob/PostInfo.aspx calls ("smsgateway"); 1000: received.
using System.IO;
using System.Net;
using System.Text;
using System.Web;

class PayGatewayServer
{
    static void Main()
    {
        HttpListener l = new HttpListener();
        l.Prefixes.Add("http://127.0.0.1:8090/");
        l.Prefixes.Add("http://127.0.0.1:8091/");
        l.Start();
        while (true)
        {
            HttpListenerContext c = l.GetContext();
            string path = c.Request.Url.AbsolutePath, answer = "unpaid";
            if (path.EndsWith("command.action"))
                answer = "r0_Cmd=ChargeCardDirect\nr1_Code=1\nr6_Order=" + HttpUtility.ParseQueryString(new StreamReader(c.Request.InputStream).ReadToEnd())["p2_Order"] + "\nrq_ReturnMsg=received\n";
            else if (path.EndsWith("umpre_nocard_n.php"))
                answer = "1000";
            byte[] b = Encoding.UTF8.GetBytes(answer);
            c.Response.OutputStream.Write(b, 0, b.Length);
            c.Response.Close();
        }
    }
}
