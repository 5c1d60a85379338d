using System.Data;
using System.Data.SqlClient;
using DataAccess;

/// <summary>Feedback: its kinds (Sys_id, Type_Name) and what members and guests write.</summary>
public class Advise
{
    public DataTable SelectAdviseType()
    {
        return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_AdviseType");
    }

    /// <summary>Stores a piece of feedback; gives the rows written.</summary>
    public int InsertAdviseContent(int type, int memberIdx, string nickname, string content, string qq, string tel, string email, string picurl)
    {
        return SqlHelper.ExecuteNonQuery(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Insert_AdviseContent", new SqlParameter[] {
            SqlHelper.MakeInParam("@type", SqlDbType.Int, 4, type),
            SqlHelper.MakeInParam("@memberidx", SqlDbType.Int, 4, memberIdx),
            SqlHelper.MakeInParam("@nickname", SqlDbType.NVarChar, 50, nickname),
            SqlHelper.MakeInParam("@content", SqlDbType.NText, 0, content),
            SqlHelper.MakeInParam("@qq", SqlDbType.VarChar, 20, qq),
            SqlHelper.MakeInParam("@tel", SqlDbType.VarChar, 30, tel),
            SqlHelper.MakeInParam("@email", SqlDbType.VarChar, 100, email),
            SqlHelper.MakeInParam("@picurl", SqlDbType.VarChar, 255, picurl) });
    }
}
