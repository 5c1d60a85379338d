using System.Data;
using System.Data.SqlClient;
using DataAccess;

namespace Facade
{
    /// <summary>The fishing game.</summary>
    public static class FishingSystem
    {
        /// <summary>The player: nickname, usercoin (the member's coins), gamecoin (100 at first).</summary>
        public static DataTable FishingInit(int idx)
        {
            return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_FishingInit", new SqlParameter[] {
                SqlHelper.MakeInParam("@idx", SqlDbType.Int, 4, idx) });
        }
    }
}
