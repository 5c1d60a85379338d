using System;
using System.Data;
using System.Data.SqlClient;
using DataAccess;

namespace Facade
{
    /// <summary>VIP and levels: the level a member's spending earns.</summary>
    public static partial class VipSystem
    {
        /// <summary>Raises the member to the level the spending earns (rule in Valvizo_Update_UserLevelUp); the new level, or 0.</summary>
        public static int UserLevelUp(string userid)
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Update_UserLevelUp", new SqlParameter[] {
                SqlHelper.MakeInParam("@userid", SqlDbType.VarChar, 50, userid) }));
        }

        /// <summary>The member's spending: the coins of the gifts the member sent.</summary>
        public static int LastConsumer(string userid)
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_LastConsumer", new SqlParameter[] {
                SqlHelper.MakeInParam("@userid", SqlDbType.VarChar, 50, userid) }));
        }
    }
}
