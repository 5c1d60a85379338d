// Test helper, run under Mono: reads the code in a captcha image by drawing each candidate the way the site draws it
// and keeping the closest.  CaptchaReader.exe ajax|pic FILE
using System;
using System.Drawing;
using System.Runtime.InteropServices;

static class CaptchaReader
{
    [DllImport("PictureGenerator.dll")]
    static extern void GetPic(string sCode, byte[] pPicture, int nWidth, int nHeight);

    static Bitmap Ajax(string code)   // as src/web_deploy/Ajax/ValidateNum.aspx.cs draws it
    {
        Bitmap image = new Bitmap((int)Math.Ceiling(4 * 14.5), 22);
        using (Graphics g = Graphics.FromImage(image))
        {
            g.Clear(Color.White);
            Font font = new Font("Arial", 12, FontStyle.Italic | FontStyle.Bold);
            g.DrawString(code, font, new SolidBrush(Color.OrangeRed), 1, 1);
            g.DrawRectangle(new Pen(Color.Silver), 0, 0, image.Width - 1, image.Height - 1);
        }
        return image;
    }

    static Bitmap Pic(string code)   // as src/web_deploy/ValidateNum.aspx.cs draws it
    {
        byte[] buf = new byte[120 * 40 * 3];
        GetPic(code, buf, 120, 40);
        Bitmap b = new Bitmap(120, 40, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
        var d = b.LockBits(new Rectangle(0, 0, 120, 40), System.Drawing.Imaging.ImageLockMode.WriteOnly, b.PixelFormat);
        Marshal.Copy(buf, 0, d.Scan0, buf.Length);
        b.UnlockBits(d);
        return b;
    }

    static double Diff(Bitmap a, Bitmap b, int x0, int x1)
    {
        double s = 0;
        for (int x = Math.Max(0, x0); x < Math.Min(x1, Math.Min(a.Width, b.Width)); x++)
            for (int y = 0; y < Math.Min(a.Height, b.Height); y++)
            {
                Color p = a.GetPixel(x, y), q = b.GetPixel(x, y);
                s += Math.Abs(p.R - q.R) + Math.Abs(p.G - q.G) + Math.Abs(p.B - q.B);
            }
        return s;
    }

    static void Main(string[] args)
    {
        bool ajax = args[0] == "ajax";
        string letters = ajax ? "QWERTYUIOPLKJHGFDSAZXCVBNM" : "23456789QWERTYUPLKJHGFDSAZXCVBNM";
        Bitmap seen = new Bitmap(args[1]);
        // a beam of the closest prefixes, since a letter drawn italic leans into its neighbour
        var beam = new System.Collections.Generic.List<string> { "" };
        for (int i = 0; i < 4; i++)
        {
            var next = new System.Collections.Generic.List<Tuple<double, string>>();
            foreach (string prefix in beam)
                foreach (char c in letters)
                {
                    string guess = prefix + c;
                    Bitmap drawn = ajax ? Ajax(guess) : Pic(guess.PadRight(4, ' '));
                    next.Add(Tuple.Create(ajax ? Diff(seen, drawn, 0, seen.Width) : Diff(seen, drawn, 6 + i * 27, 6 + (i + 1) * 27), guess));
                }
            next.Sort((a, b) => a.Item1.CompareTo(b.Item1));
            beam = next.GetRange(0, ajax ? 4 : 1).ConvertAll(t => t.Item2);
        }
        string code = beam[0];
        Console.Write(code);
    }
}
