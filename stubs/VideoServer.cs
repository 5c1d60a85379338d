// Stands in for the video server's copy.aspx (http://<videoServer>:8080/copy.aspx?liveid=N), which the site's
// web_deploy/Ajax/SaveLive.aspx calls when a show ends: the server keeps the show's recording and answers its path.
// Here: an HttpListener on 127.0.0.1:8080 that answers "record/<liveid>.flv".
using System;
using System.Net;
using System.Text;

static class VideoServer
{
    static void Main()
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:8080/");
        listener.Start();
        while (true)
        {
            HttpListenerContext ctx = listener.GetContext();
            string liveid = ctx.Request.QueryString["liveid"];
            bool found = ctx.Request.Url.AbsolutePath == "/copy.aspx" && liveid != null;
            ctx.Response.StatusCode = found ? 200 : 404;
            byte[] body = Encoding.ASCII.GetBytes(found ? "record/" + liveid + ".flv\r\n" : "");
            ctx.Response.KeepAlive = false;
            ctx.Response.ContentLength64 = body.Length;
            ctx.Response.OutputStream.Write(body, 0, body.Length);
            ctx.Response.Close();
        }
    }
}
