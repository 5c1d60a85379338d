/*
 * Asks the video server of a live show, over HTTP, for the recording's location and stores that
 * value against the show. MoveLiveFile returns "-1" when no server is known or nothing is read.
 * Page_Load saves only a non-empty value other than "-1" and echoes the result either way.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Facade;

public partial class Ajax_SaveLive : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Response.End stops the request here, so everything below can rely on liveid being
        // present.
        if (Request.QueryString["liveid"] == null) Response.End();

        string liveid = Request.QueryString["liveid"];

        string recordVideoSrc = MoveLiveFile();
        if (recordVideoSrc != null && recordVideoSrc.Length > 0 && recordVideoSrc != "-1")
            RoomSystem.SaveLive(liveid, recordVideoSrc);

        Response.Write(recordVideoSrc);
        Response.End();
    }


    private string MoveLiveFile()
    {
        string result = null;

        string liveid = Request.QueryString["liveid"];
        string server = RoomSystem.GetVideoServerByLiveId(liveid);

        if (server != null && server.Length > 0)
        {
            string url = "http://" + server + ":8080/copy.aspx?liveid=" + liveid;

            System.Net.WebRequest req = System.Net.WebRequest.Create(url);
            System.Net.WebResponse resp = req.GetResponse();
            System.IO.Stream stream = resp.GetResponseStream();

            System.Text.Encoding encode = System.Text.Encoding.GetEncoding("GB2312");
            System.IO.StreamReader objReader = new System.IO.StreamReader(stream, encode);

            char[] cData = new char[256];
            // The reply is read in 256-character chunks, keeping the text before the first
            // carriage return and stopping at the first non-empty piece. A reply of abc\r\nxyz
            // gives abc, and a first line longer than 256 characters is cut to 256.
            int readSize = objReader.Read(cData, 0, 256);
            while (readSize > 0)
            {
                string tmpString = new string(cData, 0, readSize);
                tmpString = tmpString.Split('\r')[0];
                result += tmpString;
                if (result.Length > 0)
                {
                    break;
                }
                readSize = objReader.Read(cData, 0, 256);
            }
            resp.Close();

            if (result == null)
                result = "-1";
        }
        else
        {
            result = "-1";
        }
        return result;
    }
}
