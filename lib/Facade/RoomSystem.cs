using System;
using System.Data;
using System.Data.SqlClient;
using DataAccess;

namespace Facade
{
    /// <summary>Live rooms and their shows. A room's idx is its host's member idx.</summary>
    public static partial class RoomSystem
    {
        /// <summary>The room's row: roomtype, chatServer ("main;backup"), videoServer, pubchat, danmu, bgimage, is_state, vWidth, vHeight, vQuality, ...</summary>
        public static DataTable GetRoomInfoByIdx(int roomidx)
        {
            // roomidx is the host's member idx; there is no separate room number.
            return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_RoomInfoByIdx", new SqlParameter[] {
                SqlHelper.MakeInParam("@roomidx", SqlDbType.Int, 4, roomidx) });
        }

        /// <summary>Recorded shows of a category (0: all): room_idx, nickname, roomname, onlinenum, maxNum, pic_url, insertTime.</summary>
        public static DataTable IndexRecord(int type)
        {
            // The type only filters rows; 0 returns every category.
            return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_IndexRecord", new SqlParameter[] {
                SqlHelper.MakeInParam("@type", SqlDbType.Int, 4, type) });
        }

        /// <summary>Every room with its host: idx, nickname, picurl, sex, level, provinceId, cityID, myProvince, myCity, lastlivetime.</summary>
        public static DataTable RoomList()
        {
            // One row per room, joined to its host's member row.
            return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_RoomList");
        }

        /// <summary>The host goes live with a new show: liveId (-1: no room), videoServer, property, pwd, priceclient.</summary>
        public static DataTable CreatLive(int memberidx, string liveTitle, string liveInstruction, int livetype, int property, string password, int price)
        {
            // Check liveId in the first row before using the rest; -1 means the member has no room
            // and no show was made.
            return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Insert_Live", new SqlParameter[] {
                SqlHelper.MakeInParam("@memberidx", SqlDbType.Int, 4, memberidx),
                SqlHelper.MakeInParam("@liveTitle", SqlDbType.NVarChar, 100, liveTitle),
                SqlHelper.MakeInParam("@liveInstruction", SqlDbType.NVarChar, 500, liveInstruction),
                SqlHelper.MakeInParam("@livetype", SqlDbType.Int, 4, livetype),
                SqlHelper.MakeInParam("@property", SqlDbType.Int, 4, property),
                SqlHelper.MakeInParam("@password", SqlDbType.VarChar, 50, password),
                SqlHelper.MakeInParam("@price", SqlDbType.Int, 4, price) });
        }

        /// <summary>Sets the room's public chat on (1) or off (0).</summary>
        public static int Pubchat(int roomIdx, int isPub)
        {
            // The count ExecuteNonQuery reports. It is 0 when no room matches, and -1 if the
            // procedure turns off row counts.
            return SqlHelper.ExecuteNonQuery(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Update_Pubchat", new SqlParameter[] {
                SqlHelper.MakeInParam("@roomidx", SqlDbType.Int, 4, roomIdx),
                SqlHelper.MakeInParam("@pubchat", SqlDbType.Int, 4, isPub) });
        }

        /// <summary>Sets the room's danmu on (1) or off (0).</summary>
        public static int Danmu(int roomIdx, int isDanmu)
        {
            // Same count rule as Pubchat.
            return SqlHelper.ExecuteNonQuery(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Update_Danmu", new SqlParameter[] {
                SqlHelper.MakeInParam("@roomidx", SqlDbType.Int, 4, roomIdx),
                SqlHelper.MakeInParam("@danmu", SqlDbType.Int, 4, isDanmu) });
        }

        /// <summary>Sets the picture of the room's current show.</summary>
        public static int CreatPic(int roomidx, string fileurl)
        {
            // Only the show now current in the room gets the picture.
            return SqlHelper.ExecuteNonQuery(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Update_LivePic", new SqlParameter[] {
                SqlHelper.MakeInParam("@roomidx", SqlDbType.Int, 4, roomidx),
                SqlHelper.MakeInParam("@fileurl", SqlDbType.VarChar, 255, fileurl) });
        }

        /// <summary>The host of the video server that recorded the show, "" when unknown.</summary>
        public static string GetVideoServerByLiveId(string liveid)
        {
            // Convert.ToString turns both null and DBNull into "", so an unknown liveid gives "".
            return Convert.ToString(SqlHelper.ExecuteScalar(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_VideoServerByLiveId", new SqlParameter[] {
                SqlHelper.MakeInParam("@liveid", SqlDbType.VarChar, 20, liveid) }));
        }

        /// <summary>Stores where the show's recording is.</summary>
        public static int SaveLive(string liveid, string recordVideoSrc)
        {
            // The liveid is text here, up to 20 characters.
            return SqlHelper.ExecuteNonQuery(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Update_LiveUrl", new SqlParameter[] {
                SqlHelper.MakeInParam("@liveid", SqlDbType.VarChar, 20, liveid),
                SqlHelper.MakeInParam("@live_url", SqlDbType.VarChar, 255, recordVideoSrc) });
        }

        /// <summary>The host of a show: idx (the room), userid, nickname, picurl, level.</summary>
        public static DataTable GetOwnerInfoByLiveId(string liveid)
        {
            // Empty table when the liveid matches no show.
            return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_OwnerInfoByLiveId", new SqlParameter[] {
                SqlHelper.MakeInParam("@liveid", SqlDbType.VarChar, 20, liveid) });
        }

        /// <summary>The show's live_url (its recording) and liveTitle.</summary>
        public static DataTable GetRecordLiveUrl(string liveid)
        {
            // Empty table when the liveid matches no show.
            return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_RecordLiveUrl", new SqlParameter[] {
                SqlHelper.MakeInParam("@liveid", SqlDbType.VarChar, 20, liveid) });
        }
    }
}
