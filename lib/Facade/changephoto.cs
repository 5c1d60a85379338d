using System.Data;
using System.Data.SqlClient;
using DataAccess;

namespace Facade
{
    /// <summary>The home page's top picture.</summary>
    public static class changephoto
    {
        /// <summary>img_info (the link), img_path (the picture).</summary>
        public static DataTable TopPhotoUrl()
        {
            return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_TopPhotoUrl");
        }
    }
}
