/*
 * Records a picture for a room, but only when the roomidx value matches the current member.
 * Page_Load ends the response unless roomidx is a nonzero id other than -1, -2 or -3 that equals
 * MediaUtil's member id. It then passes the fileurl query value to RoomSystem.CreatPic through
 * saveImgAtServer. saveImg instead decodes an image from a stream and saves it as a JPEG under a
 * directory built by MediaUtil. It then registers the flashpic-relative path through CreatPic in
 * the same way.
 */
using System;
using System.Configuration;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Drawing;
using System.Drawing.Imaging;
using Facade;
using Common;

public partial class Ajax_SaveImage : System.Web.UI.Page
{
    /// <summary>
    /// Starts at -1, one of the rejected values, so a request without roomidx is ended in
    /// Page_Load.
    /// </summary>
    public string strUserIdx = "-1";
    public int albumId;
    public int frompage;
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (Request["roomidx"] != null)
            strUserIdx = Request["roomidx"].Trim();
        if (strUserIdx.Length == 0 || strUserIdx.Equals("0") || strUserIdx.Equals("-1") || strUserIdx.Equals("-2") || strUserIdx.Equals("-3") || strUserIdx != MediaUtil.ReturnMemberId().ToString())
            Response.End();
        saveImgAtServer();
    }

    private void saveImgAtServer()
    {
        if (Request.QueryString["fileurl"] != null)
        {
            string fileurl = Request.QueryString["fileurl"];
            int userid = Convert.ToInt32(strUserIdx);
            RoomSystem.CreatPic(userid, fileurl);
        }
    }

    private void saveImg(Stream bs)
    {
        byte[] img = new byte[bs.Length];
        MemoryStream ms = new MemoryStream(img);
        bs.Read(img, 0, img.Length);
        ms.Write(img, 0, img.Length);

        System.Drawing.Image i = System.Drawing.Image.FromStream(ms, true);
        string configFilePath = ConfigurationManager.AppSettings["fileDir"];
        DateTime dt = DateTime.Now;
        // hh is the 12-hour clock and ff is hundredths of a second, so two saves in the same
        // hundredth share a name.
        string filename = dt.ToString("hhmmssff") + ".jpg";

        string upDir = MediaUtil.CreatePhotoUpDir();
        string path = MediaUtil.CreatePhotoPath(upDir, filename);
        string filename1 = "flashpic" + path;
        upDir = @"d:/webchat/flashpic/" + upDir;

        if (!Directory.Exists(upDir))
            Directory.CreateDirectory(upDir); ;
        path = "d:/webchat/flashpic" + path;
        i.Save(path, ImageFormat.Jpeg);
        i.Dispose();
        int userid = Convert.ToInt32(strUserIdx);


        RoomSystem.CreatPic(userid, filename1);
    }
}
