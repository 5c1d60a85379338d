using System.Web;

namespace Common
{
    public static partial class MediaUtil
    {
        /// <summary>Where ReadParams reads: the query string or the posted form.</summary>
        public enum meths { get, post }

        /// <summary>A request value, trimmed, "" when absent; with isNum, a value that is not a whole number gives "0".</summary>
        public static string ReadParams(meths meth, string name, bool isNum)
        {
            HttpRequest r = HttpContext.Current.Request;
            string s = ((meth == meths.get ? r.QueryString[name] : r.Form[name]) ?? "").Trim();
            long n;
            return isNum && !long.TryParse(s, out n) ? "0" : s;
        }
    }
}
