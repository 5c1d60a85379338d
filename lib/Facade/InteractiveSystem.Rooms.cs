using System;
using System.Data;
using System.Data.SqlClient;
using DataAccess;

namespace Facade
{
    /// <summary>What happens in the rooms: the home page's news, gift ranks, recommended shows, comments on recorded shows.</summary>
    public static partial class InteractiveSystem
    {
        /// <summary>The latest bulletins: id, title, url, addtime.</summary>
        public static DataTable TopBulletin()
        {
            return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_TopBulletin");
        }

        /// <summary>The latest shows begun (toIdx empty) and gifts sent: roomIdx, toIdx, nickName, fromIdx, fromName, gift_name, gif_num, gift_picurl, inserttime.</summary>
        public static DataTable LiveDynamic()
        {
            return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_LiveDynamic");
        }

        /// <summary>The gifts the room received this week: gift_id, num.</summary>
        public static DataTable WeeklyRankByIdx(int roomidx)
        {
            return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_WeeklyRankByIdx", new SqlParameter[] {
                SqlHelper.MakeInParam("@roomidx", SqlDbType.Int, 4, roomidx) });
        }

        /// <summary>This week, per gift, each receiver's place: gift_id, toidx, rank.</summary>
        public static DataTable GiftWeekRank()
        {
            return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_GiftWeekRank");
        }

        /// <summary>Today's top receivers of gift coins: toidx, nickname, picurl, coins.</summary>
        public static DataTable GiftDailyRank()
        {
            return GiftRank(0);
        }

        /// <summary>This week's top receivers of gift coins: toidx, nickname, picurl, coins.</summary>
        public static DataTable GiftWeeklyRank()
        {
            return GiftRank(1);
        }

        private static DataTable GiftRank(int week)
        {
            return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_GiftRank", new SqlParameter[] {
                SqlHelper.MakeInParam("@week", SqlDbType.Int, 4, week) });
        }

        /// <summary>A room to go to: the room itself when live and show is false, else another live room at random, else the room itself.</summary>
        public static int LiveRandom(int roomIdx, bool show)
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_LiveRandom", new SqlParameter[] {
                SqlHelper.MakeInParam("@roomidx", SqlDbType.Int, 4, roomIdx),
                SqlHelper.MakeInParam("@show", SqlDbType.Int, 4, show ? 1 : 0) }));
        }

        /// <summary>The recommended shows, live ones first: idx, livetitle, livepicurl, nickname, onlinenum, starttime, live_stat.</summary>
        public static DataTable CommendLive()
        {
            return CommendLive(10);
        }

        internal static DataTable CommendLive(int topnum)
        {
            return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_CommendLive", new SqlParameter[] {
                SqlHelper.MakeInParam("@topnum", SqlDbType.Int, 4, topnum) });
        }

        /// <summary>Moves the room to another category; 1 when moved.</summary>
        public static int UpdateRoomType(int idx, int type)
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Update_RoomType", new SqlParameter[] {
                SqlHelper.MakeInParam("@idx", SqlDbType.Int, 4, idx),
                SqlHelper.MakeInParam("@type", SqlDbType.Int, 4, type) }));
        }

        /// <summary>A recorded show's comments, newest first: rowNo (from 0), nickname, userid, comcontext, inserttime.</summary>
        public static DataTable CommentList(string liveid)
        {
            return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_CommentList", new SqlParameter[] {
                SqlHelper.MakeInParam("@liveid", SqlDbType.VarChar, 20, liveid) });
        }

        /// <summary>Adds the member's comment to a show; 1 when added.</summary>
        public static int InsertComment(string liveid, string commentContext, int memberidx)
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Insert_Comment", new SqlParameter[] {
                SqlHelper.MakeInParam("@liveid", SqlDbType.VarChar, 20, liveid),
                SqlHelper.MakeInParam("@comcontext", SqlDbType.NVarChar, 500, commentContext),
                SqlHelper.MakeInParam("@memberidx", SqlDbType.Int, 4, memberidx) }));
        }

        /// <summary>The gifts sent during a show, newest first: rowNo (from 0), nickname, userid, gift_name, pic_url, gif_num.</summary>
        public static DataTable RecordVideoGift(string liveid)
        {
            return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_RecordVideoGift", new SqlParameter[] {
                SqlHelper.MakeInParam("@liveid", SqlDbType.VarChar, 20, liveid) });
        }
    }
}
