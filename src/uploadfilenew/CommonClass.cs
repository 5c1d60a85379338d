/*
 * Wraps one ranking query: GetBang sends a date range, gift id, row count and direction flag to a
 * stored procedure and returns its DataTable, using a connection string read from Conn.VConns when
 * each instance is built.
 */
using System.Data;
using System.Data.SqlClient;
using DataAccess;

/// <summary>
/// Summary description for CommonClass
/// </summary>
public class CommonClass
{
    string sqlCon = string.Empty;

    public CommonClass()
    {
            sqlCon = Conn.VConns;
    }

    /// <summary>
    /// 获取榜
    /// </summary>
    /// <param name="SDate">开始时间</param>
    /// <param name="EDate">结束时间</param>
    /// <param name="Gift_Id">礼物ID</param>
    /// <param name="topN">排行Top</param>
    /// <param name="ToOrFrome">0： 男赠送女礼物排行 1 ：女收礼物排行</param>
    /// <returns></returns>
    public DataTable GetBang(string SDate,string EDate,int Gift_Id,int topN, int ToOrFrome)
    {
        // Dates go as text of up to 20 characters, and ToOrFrome is passed through unchecked, so
        // values other than the 0 and 1 in the summary reach the procedure as they are.
        SqlParameter[] param ={
			SqlHelper.MakeInParam("@SDate",System.Data.SqlDbType.VarChar,20,SDate),
            SqlHelper.MakeInParam("@EDate",System.Data.SqlDbType.VarChar,20,EDate),
            SqlHelper.MakeInParam("@Gift_Id",System.Data.SqlDbType.Int,4,Gift_Id),
			
			SqlHelper.MakeInParam("@topN",System.Data.SqlDbType.Int,4,topN),
			SqlHelper.MakeInParam("@ToOrFrome",System.Data.SqlDbType.Int,4,ToOrFrome)
			
		};
        return SqlHelper.ExecuteDataTable(sqlCon, CommandType.StoredProcedure, "[Valvizo_ZT_GetBangByAll]", param);
    }
}
