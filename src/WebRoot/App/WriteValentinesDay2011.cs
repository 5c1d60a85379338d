/*
 * Wraps two stored procedures on the Conn.VConns database. GetDeng picks which one fills the
 * DataTable returned through SqlHelper.ExecuteDataTable.
 */
using System.Data;
using System.Data.SqlClient;
using DataAccess;

public class writeValentinesDay2011
{
    //数据库链接字符串
    private string sqlCon = string.Empty;

    /// <summary>
    /// 构造函数
    /// </summary>
    public writeValentinesDay2011()
    {
        sqlCon = Conn.VConns;
    }

    /// <summary>
    /// 取得短信留言和语音留言
    /// </summary>
    public DataTable GetDeng(int i)
    {
        // Only 1 selects the _1 procedure; any other value, including 0, runs _2.
        if (i == 1)
        {
            return SqlHelper.ExecuteDataTable(sqlCon, CommandType.StoredProcedure, "Valvizo_ZT_writeValentinesDay2011_1");
        }
        else
        {
            return SqlHelper.ExecuteDataTable(sqlCon, CommandType.StoredProcedure, "Valvizo_ZT_writeValentinesDay2011_2");
        }
    }
}
