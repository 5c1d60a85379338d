using System.Data;
using System.Data.SqlClient;
using DataAccess;

/// <summary>The site's broadcast: each message sent is kept in the broadcast table.</summary>
public static class Message
{
    public static int SendMessage(string msg)
    {
        return SqlHelper.ExecuteNonQuery(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Insert_Broadcast", new SqlParameter[] {
            SqlHelper.MakeInParam("@msg", SqlDbType.NVarChar, 500, msg) });
    }
}
