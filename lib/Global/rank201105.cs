using System.Data;
using System.Data.SqlClient;
using DataAccess;

/// <summary>The May-2011 ranking page's boards.</summary>
public static partial class rank201105
{
    /// <summary>A board of the period ("up": the previous ten-day period, "now": the current one), its first top rows numbered in id:
    /// "giftRank" receivers, "roomRank" rooms, "consumeRank" senders; "" the top receiver of each gift of the list giftIds, at most n gifts.</summary>
    public static DataTable giftRank(string period, string board, int top, string giftIds, int n)
    {
        return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_PeriodRank", new SqlParameter[] {
            SqlHelper.MakeInParam("@period", SqlDbType.VarChar, 10, period),
            SqlHelper.MakeInParam("@board", SqlDbType.VarChar, 20, board),
            SqlHelper.MakeInParam("@top", SqlDbType.Int, 4, top),
            SqlHelper.MakeInParam("@gift_id", SqlDbType.VarChar, 2000, giftIds),
            SqlHelper.MakeInParam("@n", SqlDbType.Int, 4, n) });
    }
}
