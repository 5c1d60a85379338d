using System.Data;
using System.Data.SqlClient;
using DataAccess;

namespace com.bizconfig
{
    /// <summary>The activity centre.</summary>
    public class ActionCenter
    {
        /// <summary>Tables[0]: a page (from 1, 10 a page) of the activities ongoing on the date (status 1) or ended before it (0);
        /// Tables[1]: PageCount, RecordCount.</summary>
        public DataSet SelectActionCenter(int pageIndex, int status, string date)
        {
            return SqlHelper.ExecuteDataSet(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_ActionCenter", new SqlParameter[] {
                SqlHelper.MakeInParam("@pageIndex", SqlDbType.Int, 4, pageIndex),
                SqlHelper.MakeInParam("@status", SqlDbType.Int, 4, status),
                SqlHelper.MakeInParam("@date", SqlDbType.VarChar, 20, date) });
        }
    }
}
