using System.Data;
using System.Data.SqlClient;
using DataAccess;

/// <summary>The campaigns' gift boards: rowNum, idx, nickName, gif_num, coins of the senders (tofrom 0) or receivers (tofrom 1)
/// of the gifts listed by id or name ("" = every gift) in [sdate, edate), of one registration source unless platform is 0.</summary>
public static class GiftBoard
{
    public static DataTable Top(string gifts, string sdate, string edate, int topN, int tofrom, int platform)
    {
        return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_ZT_Select_GiftBoard", new SqlParameter[] {
            SqlHelper.MakeInParam("@gifts", SqlDbType.VarChar, 200, gifts),
            SqlHelper.MakeInParam("@sdate", SqlDbType.VarChar, 20, sdate),
            SqlHelper.MakeInParam("@edate", SqlDbType.VarChar, 20, edate),
            SqlHelper.MakeInParam("@topN", SqlDbType.Int, 4, topN),
            SqlHelper.MakeInParam("@tofrom", SqlDbType.Int, 4, tofrom),
            SqlHelper.MakeInParam("@platform", SqlDbType.Int, 4, platform) });
    }

    /// <summary>How many of the gift the member sent in [sdate, edate): Rows[0][0].</summary>
    public static DataTable UserSent(int giftId, string sdate, string edate, int useridx)
    {
        return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_ZT_Select_UserGiftSum", new SqlParameter[] {
            SqlHelper.MakeInParam("@gift_id", SqlDbType.Int, 4, giftId),
            SqlHelper.MakeInParam("@sdate", SqlDbType.VarChar, 20, sdate),
            SqlHelper.MakeInParam("@edate", SqlDbType.VarChar, 20, edate),
            SqlHelper.MakeInParam("@useridx", SqlDbType.Int, 4, useridx) });
    }
}
