using System.Data;
using DataAccess;

namespace Facade
{
    public static partial class InteractiveSystem
    {
        /// <summary>The live rooms, most popular first: idx, nickName, livePicurl, liveTitle, liveMinutes, onlineNum, popularity.</summary>
        public static DataTable NavigationPic()
        {
            return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_NavigationPic");
        }
    }
}
