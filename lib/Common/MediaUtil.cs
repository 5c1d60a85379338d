using System;
using System.Web;

namespace Common
{
    /// <summary>Who is on the page: the member of the L_info login cookie, or the guest of the guestInfo cookie.</summary>
    public static partial class MediaUtil
    {
        private static string LoginValue(string name)
        {
            HttpCookie c = HttpContext.Current.Request.Cookies["L_info"];
            if (c == null || c.Values["userid"] == null || c.Values["idx"] == null) return "";
            if (c.Values["sign"] != Facade.MemeberSystem.Sign(c.Values["userid"], c.Values["idx"])) return "";
            return c.Values[name] ?? "";
        }

        public static string ReturnUserID()
        {
            return LoginValue("userid");
        }

        public static int ReturnMemberId()
        {
            int idx;
            return int.TryParse(LoginValue("idx"), out idx) ? idx : 0;
        }

        public static string ReturnUserPwd()
        {
            return LoginValue("pwd");
        }

        public static string ReturnGuestID()
        {
            HttpCookie c = HttpContext.Current.Request.Cookies["guestInfo"];
            return c == null ? "" : c.Values["userid"] ?? "";
        }

        public static int ReturnGuestIdx()
        {
            HttpCookie c = HttpContext.Current.Request.Cookies["guestInfo"];
            int idx;
            return c != null && int.TryParse(c.Values["guestidx"], out idx) ? idx : 0;
        }

        /// <summary>A visitor's display name: 游客 and the given number, or a random one for 0.</summary>
        public static string getVistorName(int num)
        {
            return "游客" + (num == 0 ? new Random().Next(100000, 999999) : num);
        }
    }
}
