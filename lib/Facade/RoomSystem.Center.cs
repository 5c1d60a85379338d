using System;
using System.Data;
using System.Data.SqlClient;
using DataAccess;

namespace Facade
{
    /// <summary>Rooms, in the member centre: applying for a room, deleting a recording.</summary>
    public static partial class RoomSystem
    {
        /// <summary>Records a member's application for a room; gives its id, 0 when there is no such member.</summary>
        public static int RoomApply(int useridx, string realname, string roomname, string phone, long qq, int netType)
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Insert_RoomApply", new SqlParameter[] {
                SqlHelper.MakeInParam("@useridx", SqlDbType.Int, 4, useridx),
                SqlHelper.MakeInParam("@realname", SqlDbType.NVarChar, 50, realname),
                SqlHelper.MakeInParam("@roomname", SqlDbType.NVarChar, 100, roomname),
                SqlHelper.MakeInParam("@phone", SqlDbType.VarChar, 50, phone),
                SqlHelper.MakeInParam("@qq", SqlDbType.BigInt, 8, qq),
                SqlHelper.MakeInParam("@nettype", SqlDbType.Int, 4, netType) }));
        }

        /// <summary>Deletes the recording of one of the member's shows (the show stays); gives the rows changed.</summary>
        public static int DelRecord(int memberIdx, string liveid)
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Delete_Record", new SqlParameter[] {
                SqlHelper.MakeInParam("@useridx", SqlDbType.Int, 4, memberIdx),
                SqlHelper.MakeInParam("@liveid", SqlDbType.VarChar, 20, liveid) }));
        }
    }
}
