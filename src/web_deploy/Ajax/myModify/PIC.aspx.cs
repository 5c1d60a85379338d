/*
 * Saves the first uploaded file into the headpic folder under this page's path, keeping the file
 * name sent by the client. It saves only when the extension is one of five image types. Any other
 * file is ignored with no response.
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
using System.IO;

public partial class Ajax_myModify_PIC : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

        saveImage();

    }

    private void saveImage()
    {
        HttpFileCollection uploadFiles = Request.Files;
        // Only the first file is used. Indexing throws when the request carries no files.
        HttpPostedFile file = uploadFiles[0]; //默认为选中

        string myFileName = Path.GetFileName(file.FileName);

        //文件扩展名
        string extName = Path.GetExtension(myFileName);
        // ToLower makes the check case-insensitive, so photo.JPG passes. A name with no extension
        // gives an empty string and is rejected.
        if (Array.IndexOf(new string[] { ".jpg", ".jpeg", ".gif", ".png", ".bmp" }, extName.ToLower()) < 0)
            return;

        //获取保存目录的物理路径
          String savePath = HttpContext.Current.Request.MapPath("headpic/");

        // SaveAs replaces any existing file with the same name.
        file.SaveAs(savePath + myFileName);   //自动按源图大小保存

    }

}
