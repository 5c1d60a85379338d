using System;
using System.Data;
using System.Data.SqlClient;
using DataAccess;

namespace Facade
{
    /// <summary>The member's own profile: the system message, editing the profile, the password and the picture.</summary>
    public static partial class MemeberSystem
    {
        /// <summary>The newest message of the site to its members (Content).</summary>
        public static DataTable SysMessage()
        {
            return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_SysMessage");
        }

        /// <summary>Stores the profile; pro and city are names. >0 when the member was found.</summary>
        public static int UpdateInfo(int memberID, string nickname, int sex, string birthday, string pro, string city, string intro)
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Update_MemberInfo", new SqlParameter[] {
                SqlHelper.MakeInParam("@idx", SqlDbType.Int, 4, memberID),
                SqlHelper.MakeInParam("@nickname", SqlDbType.NVarChar, 50, nickname),
                SqlHelper.MakeInParam("@sex", SqlDbType.SmallInt, 2, sex),
                SqlHelper.MakeInParam("@birthday", SqlDbType.VarChar, 20, birthday),
                SqlHelper.MakeInParam("@pro", SqlDbType.NVarChar, 20, pro),
                SqlHelper.MakeInParam("@city", SqlDbType.NVarChar, 20, city),
                SqlHelper.MakeInParam("@intro", SqlDbType.NVarChar, 500, intro) }));
        }

        /// <summary>Changes the password (md5s): 0 changed, 1 no such member, 2 the old password is wrong.</summary>
        public static int UpdatePWD(int memberID, string oldPassword, string newPassword, string ip)
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Update_MemberPWD", new SqlParameter[] {
                SqlHelper.MakeInParam("@idx", SqlDbType.Int, 4, memberID),
                SqlHelper.MakeInParam("@oldpassword", SqlDbType.VarChar, 32, oldPassword),
                SqlHelper.MakeInParam("@newpassword", SqlDbType.VarChar, 32, newPassword),
                SqlHelper.MakeInParam("@ip", SqlDbType.VarChar, 50, ip) }));
        }

        /// <summary>Stores the member's head picture; >0 when the member idx and userid match.</summary>
        public static int UpdatePic(int memberIdx, string userid, string picurl)
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Update_MemberPic", new SqlParameter[] {
                SqlHelper.MakeInParam("@idx", SqlDbType.Int, 4, memberIdx),
                SqlHelper.MakeInParam("@userid", SqlDbType.VarChar, 50, userid),
                SqlHelper.MakeInParam("@picurl", SqlDbType.VarChar, 255, picurl) }));
        }
    }
}
