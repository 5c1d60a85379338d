/*
 * Serves a four-letter image code. The letters are picked with a cryptographic random source,
 * stored in the session under Ajax_ValidateNum for later comparison, and drawn as a JPEG.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Ajax_ValidateNum : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Random ran = new Random();
        string btnCode = "";
        string Letter = "QWERTYUIOPLKJHGFDSAZXCVBNM";
        for (int i = 0; i < 4; i++)
        {
            btnCode += Letter[NextSecureIndex(Letter.Length)];
        }
        System.Web.HttpContext.Current.Session["Ajax_ValidateNum"] = btnCode;
        // Width is 14.5 pixels per letter rounded up, so four letters give a 58 by 22 image.
        System.Drawing.Bitmap image = new System.Drawing.Bitmap((int)Math.Ceiling((btnCode.Length * 14.5)), 22);
        System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(image);

        try
        {
            g.Clear(System.Drawing.Color.White);
            System.Drawing.Font font = new System.Drawing.Font("Arial", 12, (System.Drawing.FontStyle.Italic | System.Drawing.FontStyle.Bold));
            System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(new System.Drawing.Rectangle(0, 0, image.Width, image.Height), System.Drawing.Color.OrangeRed, System.Drawing.Color.OrangeRed, 1.2f, true);
            // Random.Next(1) always returns 0, so the text is drawn at offset 1,1.
            g.DrawString(btnCode, font, brush, ran.Next(1) + 1, ran.Next(1) + 1);
            // The minus one keeps the silver border inside the bitmap edge.
            g.DrawRectangle(new System.Drawing.Pen(System.Drawing.Color.Silver), 0, 0, image.Width - 1, image.Height - 1);
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            image.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);

            // Clear drops any buffered page output, so the response holds only the JPEG bytes.
            Response.Clear();
            Response.ContentType = "image/jpeg";
            Response.BinaryWrite(ms.ToArray());   
        }
        finally
        {
            g.Dispose();
            image.Dispose();
        }
    }

    /// <summary>
    /// Returns an index from 0 to maxValue minus one. It reads four random bytes as an unsigned
    /// integer and takes it modulo maxValue; with 26 letters, a draw of 30 maps to 4.
    /// </summary>
    private static int NextSecureIndex(int maxValue)
    {
        byte[] buffer = new byte[4];
        using (System.Security.Cryptography.RNGCryptoServiceProvider rng = new System.Security.Cryptography.RNGCryptoServiceProvider())
        {
            rng.GetBytes(buffer);
        }
        return (int)(BitConverter.ToUInt32(buffer, 0) % (uint)maxValue);
    }
}
