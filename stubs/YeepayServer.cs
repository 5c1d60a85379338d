// Stands in for Yeepay's card payment gateway (https://www.yeepay.com/app-merchant-proxy/command.action, Web.config "yeepayurl"),
// on 127.0.0.1:8090. It takes each card payment request (r1_Code=1: received) and never pays: it sends no notice, so the order
// stays unpaid until someone posts Yeepay's signed notice to DK/CardNotify.aspx.
// It also takes the forms the browser posts to the bank gateway (/ips, Web.config "bankgateway") and to the mobile card
// gateway (/shengpay, "szxgateway"), and answers them unpaid: the payment comes only by the return sent to the site.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

class YeepayServer
{
    static void Main()
    {
        HttpListener l = new HttpListener();
        l.Prefixes.Add("http://127.0.0.1:8090/");
        l.Start();
        while (true)
        {
            HttpListenerContext c = l.GetContext();
            string body = new StreamReader(c.Request.InputStream).ReadToEnd();
            string order = HttpUtility.ParseQueryString(body)["p2_Order"] ?? "";
            byte[] b = Encoding.UTF8.GetBytes(c.Request.Url.AbsolutePath.EndsWith("command.action")
                ? "r0_Cmd=ChargeCardDirect\nr1_Code=1\nr6_Order=" + order + "\nrq_ReturnMsg=received\n" : "unpaid");
            c.Response.OutputStream.Write(b, 0, b.Length);
            c.Response.Close();
        }
    }
}
