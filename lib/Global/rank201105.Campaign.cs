using System;
using System.Data;
using System.Data.SqlClient;
using DataAccess;

public static partial class rank201105
{
    /// <summary>The top 10 senders ("send") or receivers ("get") of the gift of that name, from 2011-05-25 to 2011-06-10.</summary>
    public static DataTable giftgetAndsend(string giftName, string mode)
    {
        return GiftBoard.Top(giftName, "2011-05-25", "2011-06-11", 10, mode == "get" ? 1 : 0, 0);
    }

    /// <summary>The members' payments in [sdate, edate), most first: rowindex, idx, nickname, amount; topN 0 for all.
    /// Mode "raking": only the member's row, with ExtendedProperties num (the rank) and cha (the money behind the one before).</summary>
    public static DataTable pay20110524(int userIdx, string sdate, string edate, int topN, string mode)
    {
        DataTable dt = SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Tg_Select_PayRank", new SqlParameter[] {
            SqlHelper.MakeInParam("@sdate", SqlDbType.VarChar, 20, sdate),
            SqlHelper.MakeInParam("@edate", SqlDbType.VarChar, 20, edate),
            SqlHelper.MakeInParam("@topN", SqlDbType.Int, 4, topN) });
        if (mode != "raking") return dt;
        DataTable me = dt.Clone();
        for (int i = 0; i < dt.Rows.Count; i++)
            if (Convert.ToInt32(dt.Rows[i]["idx"]) == userIdx)
            {
                me.ImportRow(dt.Rows[i]);
                me.ExtendedProperties["num"] = dt.Rows[i]["rowindex"];
                me.ExtendedProperties["cha"] = i == 0 ? 0 : Convert.ToInt64(dt.Rows[i - 1]["amount"]) - Convert.ToInt64(dt.Rows[i]["amount"]);
            }
        return me;
    }
}
