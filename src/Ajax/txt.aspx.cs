/*
 * Saves one posted image from the Filedata field under a base folder read from app settings, using
 * the key given in the configName request value, in a month and day subfolder. The plain-text
 * reply is the saved path relative to that folder on success, "0" when no file was posted, or
 * "-1@" and the exception message on any failure, including a rejected extension.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Security.Cryptography;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class uploadFile : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.ContentType = "text/plain";
        Response.ContentEncoding = System.Text.Encoding.UTF8;
        Response.Charset = "UTF-8";
        HttpPostedFile file = Request.Files["Filedata"];
        String filename = string.Empty;
        
        // An unknown or missing key gives a null path, so no folder is created and the save path
        // starts with "/".
        string path = System.Configuration.ConfigurationSettings.AppSettings[string.Format("{0}",Request["configName"])];
        if (file != null) //判断流是否为空
        {
            try
            {
                DateTime dt = DateTime.Now;
                 //存放文件路径，按年月日建立文件夹
                 string filePath = dt.ToString("yyyyMM'/'dd'/'");
                
                if (path != null)
                 {
                     if (path != string.Empty)
                     {
                         path = path+"/"; 
                         if (!(System.IO.Directory.Exists(path + filePath)))
                         {//没有文件夹则生成文件夹
                             System.IO.Directory.CreateDirectory(path + filePath);
                         }
                     }
                 }
                 //新文件名用时分秒+4位随机数+图片格式后缀，以尽量避免服务器已存在相同路径和文件名
                 dt = DateTime.Now;
                 string extName = System.IO.Path.GetExtension(file.FileName);
                 // The check ignores case and accepts five image extensions, and a name with no
                 // extension gives an empty string and is rejected.
                 if (Array.IndexOf(new string[] { ".jpg", ".jpeg", ".gif", ".png", ".bmp" }, extName.ToLower()) < 0)
                     throw new Exception("只能上传图片");
                 // "hhmmss" uses the 12-hour hour, and Next(1001, 9999) yields 1001 to 9998, so a
                 // name looks like 0230154821.png.
                 string newFileName = dt.ToString("hhmmss") + new Random().Next(1001, 9999) + extName;
                 //保存图片到服务器路径，返回客户端
                 file.SaveAs(path +"/"+ filePath + newFileName);
                 // The client gets only the dated subpath and new name, never the base folder.
                 filename = filePath + newFileName;
            }
            catch (Exception err)
            {
                filename = "-1@"+err.Message;
            }
        }
        else
            filename = "0";
        Response.Write(filename);
        // Response.End stops the page right after the path or error code is written.
        Response.End();
    }
}
