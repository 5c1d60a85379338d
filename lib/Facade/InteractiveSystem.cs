using System.Data;
using DataAccess;

namespace Facade
{
    /// <summary>What happens in the rooms: live statistics, gifts, comments.</summary>
    public static partial class InteractiveSystem
    {
        /// <summary>The gifts: gift_id, gift_name, price, pic_url.</summary>
        public static DataTable GetGift()
        {
            return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_Gift");
        }

        /// <summary>Tables[0]: live rooms and popularity in all (liveCount, sumPopularity); Tables[1]: the same per room category (type, ...).</summary>
        public static DataSet LiveStat()
        {
            return SqlHelper.ExecuteDataSet(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_LiveStat", null);
        }

        /// <summary>Tables[0]: the live popularity per room category (type, sumPopularity).</summary>
        public static DataSet LiveStat2()
        {
            return SqlHelper.ExecuteDataSet(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_LiveStat2", null);
        }
    }
}
