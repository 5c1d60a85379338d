using System.Data;
using System.Data.SqlClient;
using DataAccess;

namespace Facade
{
    /// <summary>Members in the live rooms: tracks, the rooms' hosts, lists and search.</summary>
    public static partial class MemeberSystem
    {
        /// <summary>Notes in the member's track that the member opened the room.</summary>
        public static int InsertRoomTrack(int memberidx, int roomidx)
        {
            return SqlHelper.ExecuteNonQuery(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Insert_RoomTrack", new SqlParameter[] {
                SqlHelper.MakeInParam("@memberidx", SqlDbType.Int, 4, memberidx),
                SqlHelper.MakeInParam("@roomidx", SqlDbType.Int, 4, roomidx) });
        }

        /// <summary>The host's notices in the room: id, content, addtime.</summary>
        public static DataTable AdvanceByIdx(int roomidx)
        {
            return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_AdvanceByIdx", new SqlParameter[] {
                SqlHelper.MakeInParam("@roomidx", SqlDbType.Int, 4, roomidx) });
        }

        /// <summary>The room's recorded shows: liveid, liveTitle, livePicurl, starttime, live_url.</summary>
        public static DataTable RecordByIdx(int roomidx)
        {
            return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_RecordByIdx", new SqlParameter[] {
                SqlHelper.MakeInParam("@roomidx", SqlDbType.Int, 4, roomidx) });
        }

        /// <summary>The rooms of a category (0: all) with their latest show: idx, roomidx, is_state, onlinenum, maxNum, nickname, livetitle, livePicurl, insertTime.</summary>
        public static DataTable LiveList(int type)
        {
            return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_LiveList", new SqlParameter[] {
                SqlHelper.MakeInParam("@type", SqlDbType.Int, 4, type) });
        }

        /// <summary>The rooms whose host's nickname or room name holds the keyword, or whose userid or idx it is; columns as LiveList.</summary>
        public static DataTable Search(string keyword)
        {
            return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_Search", new SqlParameter[] {
                SqlHelper.MakeInParam("@keyword", SqlDbType.NVarChar, 50, keyword) });
        }

        /// <summary>The room's givers by coins (type 0: the top of this week, else of all time): picurl, userid, nickname, sumdounum.</summary>
        public static DataTable FansRank(int roomid, int type)
        {
            return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_FansRank", new SqlParameter[] {
                SqlHelper.MakeInParam("@roomidx", SqlDbType.Int, 4, roomid),
                SqlHelper.MakeInParam("@type", SqlDbType.Int, 4, type) });
        }
    }
}
