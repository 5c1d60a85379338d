using System.Data;
using DataAccess;

namespace Facade
{
    /// <summary>What coins can be exchanged for (anchor centre), and the exchanges asked for.</summary>
    public static partial class ExchangeSystem
    {
        /// <summary>The latest 20 exchanges of all members: id, memberidx, nickname, itemnames, coins, state, applytime.</summary>
        public static DataTable GetExchangeItemLog()
        {
            return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_ExchangeLog");
        }

        /// <summary>The items: id, name, coins, picurl.</summary>
        public static DataTable GetExchangeItemsList()
        {
            return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_ExchangeItems");
        }
    }
}
