using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using DataAccess;

namespace Facade
{
    /// <summary>Members: register, log in, and the member's own data.</summary>
    public static partial class MemeberSystem
    {
        /// <summary>
        /// Read once per app domain. Every sign made or checked here depends on it, so changing it
        /// ends all current L_info logins.
        /// </summary>
        private static readonly string SignKey = ConfigurationManager.AppSettings["loginsignkey"];

        /// <summary>The site's signature of a userid and member idx (LoginEx's sign, and the L_info cookie's).</summary>
        public static string Sign(string userid, string idx)
        {
            // Lowercase hex md5 of "userid|idx|key". Both the cookie and the cross-site check
            // compare this exact text, so the separator and the lowercasing must stay as they are.
            return FormsAuthentication.HashPasswordForStoringInConfigFile(userid + "|" + idx + "|" + SignKey, "md5").ToLower();
        }

        /// <summary>Logs in the posted userid and password, when they match a member.</summary>
        public static void WriteLoginInfo(HttpResponse response, HttpRequest request)
        {
            // Missing fields become "". The userid is trimmed but the password is not, so spaces
            // in a password count.
            string userid = (request.Form["userid"] ?? "").Trim();
            string password = request.Form["password"] ?? "";
            // The procedure gets the lowercase md5 of the password, the same form both Register
            // overloads store.
            DataTable dt = SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Member_Login", new SqlParameter[] {
                SqlHelper.MakeInParam("@userid", SqlDbType.VarChar, 50, userid),
                SqlHelper.MakeInParam("@password", SqlDbType.VarChar, 32, FormsAuthentication.HashPasswordForStoringInConfigFile(password, "md5").ToLower()) });
            // No row means no match; nothing is written and the caller is not told.
            if (dt.Rows.Count > 0)
                WriteCookie(response, dt.Rows[0]["userid"].ToString(), Convert.ToInt32(dt.Rows[0]["idx"]), dt.Rows[0]["password"].ToString());
        }

        /// <summary>Logs in a member signed by another site of ours.</summary>
        public static void WriteLoginInfo(HttpResponse response, string userid, int idx, string sign)
        {
            // A plain string compare, so a sign in uppercase hex is refused.
            if (sign != Sign(userid, idx.ToString())) return;
            DataTable dt = MemberInfo(idx);
            // The signed userid must also equal the member row's userid for that idx, with the
            // same case.
            if (dt.Rows.Count > 0 && dt.Rows[0]["userid"].ToString() == userid)
                WriteCookie(response, userid, idx, dt.Rows[0]["password"].ToString());
        }

        /// <summary>
        /// L_info has no expiry, so it lasts for the browser session. It holds userid, idx, the
        /// member row's password column and the sign.
        /// </summary>
        private static void WriteCookie(HttpResponse response, string userid, int idx, string pwd)
        {
            HttpCookie c = new HttpCookie("L_info");
            c.Values["userid"] = userid;
            c.Values["idx"] = idx.ToString();
            c.Values["pwd"] = pwd;
            c.Values["sign"] = Sign(userid, idx.ToString());
            // Script on the page cannot read this cookie.
            c.HttpOnly = true;
            response.Cookies.Set(c);
            // Also set on the current request, so code later in the same request already sees the
            // login. Needs HttpContext.Current, so this only works inside a web request.
            HttpContext.Current.Request.Cookies.Set(c);
        }

        /// <summary>Registers a member with the md5 of the password; gives the new idx, or 0.</summary>
        public static int Register(string userid, string md5Password, string nickname, short sex, string ip, int pid, int cid, int regsource, string cookie)
        {
            // pid and cid go in as text and Insert parses them back. Birthday, email and
            // introducer are left empty.
            return Insert(userid, nickname, md5Password, sex, "", "", "", pid.ToString(), cid.ToString(), ip, regsource, cookie);
        }

        /// <summary>Registers a member with the password as typed; gives the new idx, or 0.</summary>
        public static int Register(string userid, string nickname, string password, short sex, string birthday, string email, string introducer, string pro, string city, string ip, int regsource, string cookie)
        {
            // Hashed here so Insert always gets the 32-character lowercase md5.
            return Insert(userid, nickname, FormsAuthentication.HashPasswordForStoringInConfigFile(password, "md5").ToLower(), sex, birthday, email, introducer, pro, city, ip, regsource, cookie);
        }

        /// <summary>
        /// md5 must already be the lowercase hex hash; it goes to a 32-character column.
        /// </summary>
        private static int Insert(string userid, string nickname, string md5, short sex, string birthday, string email, string introducer, string pro, string city, string ip, int regsource, string cookie)
        {
            // Province or city text that is not an integer, such as "", is stored as 0.
            int p, c;
            DataTable dt = SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Member_Register", new SqlParameter[] {
                SqlHelper.MakeInParam("@userid", SqlDbType.VarChar, 50, userid),
                SqlHelper.MakeInParam("@password", SqlDbType.VarChar, 32, md5),
                SqlHelper.MakeInParam("@nickname", SqlDbType.NVarChar, 50, nickname),
                SqlHelper.MakeInParam("@sex", SqlDbType.SmallInt, 2, sex),
                SqlHelper.MakeInParam("@birthday", SqlDbType.VarChar, 20, birthday),
                SqlHelper.MakeInParam("@email", SqlDbType.VarChar, 100, email),
                SqlHelper.MakeInParam("@introducer", SqlDbType.VarChar, 50, introducer),
                SqlHelper.MakeInParam("@province", SqlDbType.Int, 4, int.TryParse(pro, out p) ? p : 0),
                SqlHelper.MakeInParam("@city", SqlDbType.Int, 4, int.TryParse(city, out c) ? c : 0),
                SqlHelper.MakeInParam("@ip", SqlDbType.VarChar, 50, ip),
                SqlHelper.MakeInParam("@regsource", SqlDbType.Int, 4, regsource),
                SqlHelper.MakeInParam("@cookie", SqlDbType.VarChar, 100, cookie) });
            // The new idx is the first cell. A result with no rows throws here instead of giving
            // 0.
            return Convert.ToInt32(dt.Rows[0][0]);
        }

        /// <summary>1 when the userid is free to register, else 0.</summary>
        public static int CheckUserid(string userid)
        {
            // Throws when the procedure returns no row.
            return Convert.ToInt32(SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Member_CheckUserid", new SqlParameter[] {
                SqlHelper.MakeInParam("@userid", SqlDbType.VarChar, 50, userid) }).Rows[0][0]);
        }

        /// <summary>pid and cid of the area an IP number belongs to.</summary>
        public static DataTable GetPidCidByIP(long ip)
        {
            return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_PidCidByIP", new SqlParameter[] {
                SqlHelper.MakeInParam("@ip", SqlDbType.BigInt, 8, ip) });
        }

        /// <summary>
        /// All provinces.
        /// </summary>
        public static DataTable ProvinceList()
        {
            return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_ProvinceList");
        }

        /// <summary>
        /// The cities of one province.
        /// </summary>
        public static DataTable GetCityListbyproid(int pid)
        {
            return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_CityList", new SqlParameter[] {
                SqlHelper.MakeInParam("@pid", SqlDbType.Int, 4, pid) });
        }

        /// <summary>Every city: id, pid, cityname, provincename.</summary>
        public static DataTable CityList()
        {
            return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_AllCity");
        }

        /// <summary>A new guest idx, a new one each call.</summary>
        public static int GetGusetIdx()
        {
            // Every call inserts a row, so call it once per guest and keep the idx.
            return Convert.ToInt32(SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Insert_Guest").Rows[0][0]);
        }

        /// <summary>The member's row: idx, userid, password, nickname, sex, level, ownbill, picurl and the rest of the member table.</summary>
        public static DataTable MemberInfo(int idx)
        {
            return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_MemberInfo", new SqlParameter[] {
                SqlHelper.MakeInParam("@idx", SqlDbType.Int, 4, idx) });
        }
    }
}
