namespace Common
{
    public static class CheckString
    {
        /// <summary>Makes user text safe to store and to write back into the site's quoted script strings.</summary>
        public static string ReplaceString(string str)
        {
            if (str == null) return "";
            return str.Replace("'", "").Replace("\"", "").Replace("<", "&lt;").Replace(">", "&gt;").Replace(";", "").Replace("--", "").Trim();
        }
    }
}
