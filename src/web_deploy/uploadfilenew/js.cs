/*
 * Helpers for Web Forms pages. Most of them write small script blocks straight into the current
 * response through HttpContext.Current, so they need an active request and their tags land
 * wherever the response output currently is. ShowMsg2 instead registers its script with the page.
 * The class also has an MD5 hash helper and a method that downloads an image and saves a resized
 * JPEG copy.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Net;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

/// <summary>
/// JS 的摘要说明
/// </summary>
public class js
{

    public js()
    {
       
    }
    /// <summary>
    /// 关闭window
    /// </summary>
	public static void CloseWindow()
	{
		HttpContext.Current.Response.Write("<script>self.close()</script>");
	}
        /// <summary>
    /// JS弹出信息
    /// </summary>
    /// <param name="msg">信息内容</param>
	public static void ShowMsg(string msg)
	{
		// Backslashes are escaped before apostrophes so that the backslash added for each
		// apostrophe is not doubled; for example, it's becomes it\'s inside the single-quoted
		// alert.
		HttpContext.Current.Response.Write("<script>alert('"+msg.Replace("\\","\\\\").Replace("'","\\'")+"')</script>");
	}
    public static void ShowMsg2(System.Web.UI.Page pp,string msg)
    {
        // Because the key "begin" is fixed, a second call on the same page in one request adds
        // nothing, since ClientScript keeps the first script registered for a type and key.
        pp.ClientScript.RegisterStartupScript(pp.GetType(), "begin", "  <script>  alert('"+msg.Replace("\\", "\\\\").Replace("'", "\\'") +"')  </script>  ");
    }
    /// <summary>
     /// 枚举QueryString值
     /// </summary>
     /// <param name="param"></param>
     /// <returns></returns>
	public static object GetQuertString(string param)
	{
		if(HttpContext.Current.Request.QueryString[param]!=null)
		{
			return HttpContext.Current.Request.QueryString[param];
		}
		else
			return null;
	}
	
	/// <summary>
	/// 位置转向
	/// </summary>
	/// <param name="location">网址</param>
	public static void ChangeLocation(string location)
	{
		HttpContext.Current.Response.Write("<script>self.location='"+location+"'</script>");
	}
	/// <summary>
	/// MD5加密
	/// </summary>
	/// <param name="str">被加密的字符</param>
	/// <returns></returns>
	public static string MakeMd5String(string str)
	{
	  // Returns the MD5 hash as an uppercase hexadecimal string through the Forms authentication
	  // helper.
	  return FormsAuthentication.HashPasswordForStoringInConfigFile(str,"MD5");

	}

    /// <summary>
    /// 前台调用此方法，执行客户端框架事件。
    /// </summary>
    /// <param name="script"></param>
    public static void ExecuteScript(string script)
    {
        HttpContext.Current.Response.Write("<script>" + script + "</script>");
    }

    public static void Redirct(string url)
    {
        HttpContext.Current.Response.Write("<script>location.href='" + url + "';</script>");
    }


    /// <summary>
    /// 刷新打开源窗口
    /// </summary>
    public static void RefreshOpener()
    {
        // Sets the opener's href to its own value, which reloads the window that opened this one.
        ExecuteScript("self.opener.location.href=self.opener.location.href");
    }
    /// <summary>
    /// 执行客户端后退操作
    /// </summary>
    public static void goBack() {
        // Moves back two history entries, not one.
        ExecuteScript("self.history.go(-2)");
    }

    public static void SavePhotoImage(string fid,string url,string filePrefix)
    {
        HttpWebRequest objReq = null;
        Stream stm = null;
        Image imgFrom = null;
        Bitmap imgTo = null;

        // One target size of 320 by 320. dimensionsLength below is Length 2 divided by Rank 2,
        // giving one pass, which holds only while each row has exactly two entries.
        int[,] dimensions = new int[1, 2] { 
            { 320,320}
        };

        // The path is the app root plus the fire2Dir setting plus filePrefix as {1}; fid fills a
        // {0} only if one appears in the setting or the app path.
        string strFilePath = string.Format(HttpRuntime.AppDomainAppPath + System.Configuration.ConfigurationManager.AppSettings["fire2Dir"] + "{1}", fid, filePrefix);

        // An existing file is left alone, so each path is downloaded and resized at most once.
        if (System.IO.File.Exists(strFilePath))
        {
            return;
        }

        try
        {
            objReq = (HttpWebRequest)WebRequest.Create(url); //初始化HttpWebRequest类的一个新实例。
            stm = objReq.GetResponse().GetResponseStream();//返回用于读取来自Internet资源的响应的数据流。

            imgFrom = Image.FromStream(stm);

            int iOriginalWidth = imgFrom.Width;
            int iOriginalHeight = imgFrom.Height;

            int dimensionsLength = (dimensions.Length / dimensions.Rank);//参数值的维度
            for (int i = 0; i < dimensionsLength; i++)
            {
                int iWidth = dimensions[i, 0];
                int iHeight = dimensions[i, 1];
                // Both branches fix the width at 320 and keep the aspect ratio; for example,
                // 400x800 becomes 320x640 and 800x400 becomes 320x160.
                if (iOriginalHeight > iOriginalWidth)
                {
                    iWidth = 320;
                    iHeight = ((iOriginalHeight * 320) / iOriginalWidth); ;
                }
                else
                {
                    iHeight = ((iWidth * iOriginalHeight) / iOriginalWidth);
                }

                    // The target folder is created if needed before the save.
                    System.IO.FileInfo imgFile = new System.IO.FileInfo(strFilePath);//创建文件
                    if (!imgFile.Directory.Exists)
                    {//判断是否有该目录。
                        imgFile.Directory.Create();
                    }

                imgTo = new Bitmap(iWidth, iHeight);

                Graphics g = Graphics.FromImage(imgTo);
                g.InterpolationMode = InterpolationMode.High;
                g.SmoothingMode = SmoothingMode.HighQuality;
                // The white fill shows through any transparent areas, since the result is saved as
                // JPEG.
                g.Clear(Color.White);
                g.DrawImage(imgFrom, new Rectangle(0, 0, imgTo.Width, imgTo.Height),
                    new Rectangle(0, 0, imgFrom.Width, imgFrom.Height), GraphicsUnit.Pixel);

                imgTo.Save(strFilePath, ImageFormat.Jpeg);
                g.Dispose();
            }
        }
        catch (Exception ex)
        {
            // Any failure is rethrown as a plain Exception carrying only the original message, and
            // the finally block still closes the stream and disposes both images.
            throw new Exception(ex.Message);
        }
        finally
        {
            if (null != stm) stm.Close();
            if (null != imgFrom) imgFrom.Dispose();
            if (null != imgTo) imgTo.Dispose();
        }
    }
}
