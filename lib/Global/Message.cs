using System.Data;
using System.Data.SqlClient;
using DataAccess;

/// <summary>The site's broadcast: a message sent becomes the system message (Ajax/GetSysMessage.aspx shows the newest).</summary>
public static class Message
{
    public static int SendMessage(string msg)
    {
        return SqlHelper.ExecuteNonQuery(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Insert_SysMessage", new SqlParameter[] {
            SqlHelper.MakeInParam("@msg", SqlDbType.NVarChar, 1000, msg) });
    }
}
