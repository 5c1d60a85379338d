// Stands in for the SMS billing gateway (http://203.0.113.10/um/umpre_nocard_n.php, Web.config "smsgateway"), on 127.0.0.1:8091.
// It takes each billing request (1000: received) and never bills: it sends no notice, so the order stays unpaid until someone
// sends the gateway's signed notice to Mob/MobBack.aspx.
using System;
using System.Net;
using System.Text;

class SmsGatewayServer
{
    static void Main()
    {
        HttpListener l = new HttpListener();
        l.Prefixes.Add("http://127.0.0.1:8091/");
        l.Start();
        while (true)
        {
            HttpListenerContext c = l.GetContext();
            byte[] b = Encoding.ASCII.GetBytes("1000");
            c.Response.OutputStream.Write(b, 0, b.Length);
            c.Response.Close();
        }
    }
}
