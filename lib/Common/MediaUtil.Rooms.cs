using System.Text;

namespace Common
{
    public static partial class MediaUtil
    {
        /// <summary>The text as the browser's escape() gives it: %XX below 256, %uXXXX above.</summary>
        public static string escape(string str)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in str ?? "")
            {
                if (c < 128 && (char.IsLetterOrDigit(c) || "@*_+-./".IndexOf(c) >= 0)) sb.Append(c);
                else if (c < 256) sb.AppendFormat("%{0:X2}", (int)c);
                else sb.AppendFormat("%u{0:X4}", (int)c);
            }
            return sb.ToString();
        }
    }
}
