using System;
using System.Data;
using System.Data.SqlClient;
using DataAccess;

namespace Facade
{
    /// <summary>The member centre: payments, gifts received, live time, favourite rooms, viewing track, recordings.</summary>
    public static partial class MemeberSystem
    {
        /// <summary>Runs a procedure whose last parameter is an Int output (a count of all rows); gives its rows and the count.</summary>
        internal static DataTable Paged(string proc, string countName, out int count, params SqlParameter[] parms)
        {
            SqlParameter c = SqlHelper.MakeOutParam(countName, SqlDbType.Int, 4);
            SqlParameter[] all = new SqlParameter[parms.Length + 1];
            parms.CopyTo(all, 0);
            all[parms.Length] = c;
            DataTable dt = SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, proc, all);
            count = c.Value == null || c.Value == DBNull.Value ? 0 : Convert.ToInt32(c.Value);
            return dt;
        }

        private static SqlParameter Idx(int idx)
        {
            return SqlHelper.MakeInParam("@useridx", SqlDbType.Int, 4, idx);
        }

        /// <summary>The member's paid orders (orderid, amount, coins, paytype, paytime), of all time.</summary>
        public static DataTable MyPayAll(string userid) { return MyPay(userid, "all"); }
        public static DataTable MyPayToday(string userid) { return MyPay(userid, "today"); }
        /// <summary>This week's, from Monday.</summary>
        public static DataTable MyPayWeek(string userid) { return MyPay(userid, "week"); }
        public static DataTable MyPayMonth(string userid) { return MyPay(userid, "month"); }

        private static DataTable MyPay(string userid, string period)
        {
            return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_MyPay", new SqlParameter[] {
                SqlHelper.MakeInParam("@userid", SqlDbType.VarChar, 50, userid),
                SqlHelper.MakeInParam("@period", SqlDbType.VarChar, 10, period) });
        }

        /// <summary>The gifts the member received between two times, per gift: gift_name, pic_url, gift_num, total_pic (coins).</summary>
        public static DataTable getUserGiftInfo(int userToIdx, string from, string to)
        {
            return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_UserGiftInfo", new SqlParameter[] {
                Idx(userToIdx),
                SqlHelper.MakeInParam("@fromtime", SqlDbType.VarChar, 30, from),
                SqlHelper.MakeInParam("@totime", SqlDbType.VarChar, 30, to) });
        }

        /// <summary>The member's (userid: the member idx) minutes live per day: liveday, LiveMinute.</summary>
        public static DataTable MyLivingOn(string from, string to, string userid)
        {
            return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_MyLivingOn", new SqlParameter[] {
                SqlHelper.MakeInParam("@fromtime", SqlDbType.VarChar, 30, from),
                SqlHelper.MakeInParam("@totime", SqlDbType.VarChar, 30, to),
                Idx(Convert.ToInt32(userid)) });
        }

        /// <summary>The member's (userid: the member idx) shows, a page (from 1) at a time: liveid, roomidx, liveTitle, starttime, endtime,
        /// LiveMinute; ExtendedProperties["OutCount"]: the number of shows.</summary>
        public static DataTable MyLivingOnDetail(string fromtime, string totime, string userid, int page, int pageSize)
        {
            int count;
            DataTable dt = Paged("Valvizo_Select_MyLivingOnDetail", "@outcount", out count, SqlHelper.MakeInParam("@fromtime", SqlDbType.VarChar, 30, fromtime),
                SqlHelper.MakeInParam("@totime", SqlDbType.VarChar, 30, totime), Idx(Convert.ToInt32(userid)),
                SqlHelper.MakeInParam("@page", SqlDbType.Int, 4, page), SqlHelper.MakeInParam("@pagesize", SqlDbType.Int, 4, pageSize));
            dt.ExtendedProperties["OutCount"] = count;
            return dt;
        }

        /// <summary>The member's favourite rooms, a page (from 0) at a time: roomidx, roomname, memberidx, nickname, is_state, onlinenum, addtime.</summary>
        public static DataTable RoomFavoriteList(int memberIdx, int pageIndex, int pageSize, out int recordCount)
        {
            return Paged("Valvizo_Select_RoomFavorite", "@recordcount", out recordCount, Idx(memberIdx),
                SqlHelper.MakeInParam("@pageindex", SqlDbType.Int, 4, pageIndex), SqlHelper.MakeInParam("@pagesize", SqlDbType.Int, 4, pageSize));
        }

        /// <summary>1 when the room is added to the member's favourites, 0 when there is no such room or it is one already.</summary>
        public static int AddRoomFavorite(int userIdx, int roomId)
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Insert_RoomFavorite", new SqlParameter[] {
                Idx(userIdx),
                SqlHelper.MakeInParam("@roomidx", SqlDbType.Int, 4, roomId) }));
        }

        /// <summary>Takes a room (favoriteIdx: the room idx) out of the member's favourites; gives the rows taken.</summary>
        public static int DelFavorite(int memberIdx, int favoriteIdx)
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Delete_RoomFavorite", new SqlParameter[] {
                Idx(memberIdx),
                SqlHelper.MakeInParam("@roomidx", SqlDbType.Int, 4, favoriteIdx) }));
        }

        /// <summary>The rooms the member has watched: roomidx, roomname, memberidx (the host), nickname, is_state, onlinenum, tracktime.</summary>
        public static DataTable RoomTrackList(int memberIdx)
        {
            return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_RoomTrack", new SqlParameter[] {
                Idx(memberIdx) });
        }

        /// <summary>Takes the rooms of a host (memberidx: the host's idx) out of the member's track; gives the rows taken.</summary>
        public static int DelTrack(int memberid, int memberidx)
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Delete_RoomTrack", new SqlParameter[] {
                Idx(memberid),
                SqlHelper.MakeInParam("@hostidx", SqlDbType.Int, 4, memberidx) }));
        }

        /// <summary>The member's recordings per property (1 public, 2 private, 3 fee): property, propertyCount.</summary>
        public static DataTable RecordPropertyStat(int memberIdx)
        {
            return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_RecordPropertyStat", new SqlParameter[] {
                Idx(memberIdx) });
        }

        /// <summary>The member's recordings of a type (1 public, 2 private, 3 fee).</summary>
        public static DataTable RecordList(int memberIdx, int type)
        {
            return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_RecordList", new SqlParameter[] {
                Idx(memberIdx),
                SqlHelper.MakeInParam("@type", SqlDbType.Int, 4, type) });
        }
    }
}
