using System;
using System.Data;
using System.Data.SqlClient;
using DataAccess;

namespace Facade
{
    public static partial class OtherSystem
    {
        /// <summary>Exchanges the member's coins for the items chosen (numid, numname: their ids and names): takes totalCoin coins
        /// and records the exchange for review; gives its id, or 0 when the member has fewer coins.</summary>
        public static int MeberExchangeGift(string loginid, int userId, string address, string realname, string phone, string numid, string numname, int totalCoin, int qq)
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Insert_Exchange", new SqlParameter[] {
                SqlHelper.MakeInParam("@userid", SqlDbType.VarChar, 50, loginid),
                SqlHelper.MakeInParam("@useridx", SqlDbType.Int, 4, userId),
                SqlHelper.MakeInParam("@address", SqlDbType.NVarChar, 200, address),
                SqlHelper.MakeInParam("@realname", SqlDbType.NVarChar, 50, realname),
                SqlHelper.MakeInParam("@phone", SqlDbType.VarChar, 50, phone),
                SqlHelper.MakeInParam("@itemids", SqlDbType.VarChar, 200, numid),
                SqlHelper.MakeInParam("@itemnames", SqlDbType.NVarChar, 500, numname),
                SqlHelper.MakeInParam("@coins", SqlDbType.Int, 4, totalCoin),
                SqlHelper.MakeInParam("@qq", SqlDbType.BigInt, 8, qq) }));
        }
    }
}
