/*
 * Serves a captcha image. It clears the session, draws four random characters from a 32-symbol
 * alphabet and stores them in the session as validateNum. The native GetPic renders them into a
 * raw 24-bit pixel buffer, which is copied into a bitmap and written to the response as JPEG. The
 * session timeout is then set to one minute.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

using System.Runtime.InteropServices;
using System.Security.Cryptography;

public partial class ValidateNum : System.Web.UI.Page
{
    /// <summary>
    /// 图片生成dll外部接口
    /// </summary>
    /// <param name="sCode">生成图片的验证码</param>
    /// <param name="pPicture">存储生成图片的byte数组句柄</param>
    /// <param name="nWidth">生成图片的宽度</param>
    /// <param name="nHeight">生成图片的高度</param>
    [DllImport("PictureGenerator.dll")]
    private static extern void GetPic(string sCode, byte[] pPicture, int nWidth, int nHeight);

    private int Width = 120;
    private int Height = 40;

    protected void Page_Load(object sender, EventArgs e)
    {
        //生成验证码
        System.Web.HttpContext.Current.Session.Clear();
        string strSource = "23456789QWERTYUPLKJHGFDSAZXCVBNM";
        string strValidCode = "";
        byte[] strRdm = new byte[4];
        using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
        {
            rng.GetBytes(strRdm);
        }
        for (int i = 0; i < 4; i++)
        {
            // Since 256 is a multiple of the 32 symbols, every symbol is equally likely; for
            // example, byte 200 gives index 8, which is 'Q'.
            strValidCode += strSource[strRdm[i] % strSource.Length];
        }
        //存储验证码以备验证
        System.Web.HttpContext.Current.Session["validateNum"] = strValidCode;

        // 120 x 40 x 3 = 14400 bytes. The single copy below assumes no row padding, which holds
        // because a 360-byte row is already a multiple of four.
        byte[] myPic = new byte[Height * Width * 3];   //3是24位位图每个像素的字节数
        GetPic(strValidCode, myPic, Width, Height);//调用外部函数
        //生成位图流文件
        Bitmap bitmap = new Bitmap(Width, Height, PixelFormat.Format24bppRgb);//实例化一个位图文件
        BitmapData bmpT = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadWrite, bitmap.PixelFormat);
        System.Runtime.InteropServices.Marshal.Copy(myPic, 0, bmpT.Scan0, myPic.Length);
        bitmap.UnlockBits(bmpT);
        //生成图片
        MemoryStream MStream2 = new MemoryStream();
        bitmap.Save(MStream2, ImageFormat.Jpeg);
        Response.Clear();
        Response.ContentType = "image/jpeg";
        Response.BinaryWrite(MStream2.ToArray());
        

        Session.Timeout = 1;
    }

}
