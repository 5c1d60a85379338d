using System.Data;
using System.Data.SqlClient;
using DataAccess;

namespace com.bizconfig
{
    public static class AjaxClass
    {
        /// <summary>Counts a click on a promotion page: its kind, source and other id.</summary>
        public static int Click_update(int type, int ProID, int OtherID)
        {
            return SqlHelper.ExecuteNonQuery(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Update_ClickStat", new SqlParameter[] {
                SqlHelper.MakeInParam("@type", SqlDbType.Int, 4, type),
                SqlHelper.MakeInParam("@ProID", SqlDbType.Int, 4, ProID),
                SqlHelper.MakeInParam("@OtherID", SqlDbType.Int, 4, OtherID) });
        }
    }
}
