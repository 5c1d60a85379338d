using System.Data;
using DataAccess;

namespace Facade
{
    /// <summary>The member centre's gift lists: sent, received, and given in the member's rooms (room tax); today, this week
    /// (from Monday), this month, or all; a page (from 0) at a time, recordCount the period's gifts.</summary>
    public static partial class InteractiveSystem
    {
        public static DataTable MySentToday(int memberIdx, int pageIndex, int pageSize, out int recordCount) { return MyGifts(memberIdx, "send", "today", pageIndex, pageSize, out recordCount); }
        public static DataTable MySentTheWeek(int memberIdx, int pageIndex, int pageSize, out int recordCount) { return MyGifts(memberIdx, "send", "week", pageIndex, pageSize, out recordCount); }
        public static DataTable MySentTheMonth(int memberIdx, int pageIndex, int pageSize, out int recordCount) { return MyGifts(memberIdx, "send", "month", pageIndex, pageSize, out recordCount); }
        public static DataTable MySentAll(int memberIdx, int pageIndex, int pageSize, out int recordCount) { return MyGifts(memberIdx, "send", "all", pageIndex, pageSize, out recordCount); }

        public static DataTable MyReceiveToday(int memberIdx, int pageIndex, int pageSize, ref int recordCount) { return MyGifts(memberIdx, "receive", "today", pageIndex, pageSize, out recordCount); }
        public static DataTable MyReceiveTheWeek(int memberIdx, int pageIndex, int pageSize, ref int recordCount) { return MyGifts(memberIdx, "receive", "week", pageIndex, pageSize, out recordCount); }
        public static DataTable MyReceiveTheMonth(int memberIdx, int pageIndex, int pageSize, ref int recordCount) { return MyGifts(memberIdx, "receive", "month", pageIndex, pageSize, out recordCount); }
        public static DataTable MyReceiveAll(int memberIdx, int pageIndex, int pageSize, ref int recordCount) { return MyGifts(memberIdx, "receive", "all", pageIndex, pageSize, out recordCount); }

        public static DataTable MyRoomTaxToday(int memberIdx, int pageIndex, int pageSize, out int recordCount) { return MyGifts(memberIdx, "tax", "today", pageIndex, pageSize, out recordCount); }
        public static DataTable MyRoomTaxTheWeek(int memberIdx, int pageIndex, int pageSize, out int recordCount) { return MyGifts(memberIdx, "tax", "week", pageIndex, pageSize, out recordCount); }
        public static DataTable MyRoomTaxTheMonth(int memberIdx, int pageIndex, int pageSize, out int recordCount) { return MyGifts(memberIdx, "tax", "month", pageIndex, pageSize, out recordCount); }
        public static DataTable MyRoomTaxAll(int memberIdx, int pageIndex, int pageSize, out int recordCount) { return MyGifts(memberIdx, "tax", "all", pageIndex, pageSize, out recordCount); }

        private static DataTable MyGifts(int memberIdx, string kind, string period, int pageIndex, int pageSize, out int recordCount)
        {
            return MemeberSystem.Paged("Valvizo_Select_MyGiftLog", "@recordcount", out recordCount, SqlHelper.MakeInParam("@useridx", SqlDbType.Int, 4, memberIdx),
                SqlHelper.MakeInParam("@kind", SqlDbType.VarChar, 10, kind), SqlHelper.MakeInParam("@period", SqlDbType.VarChar, 10, period),
                SqlHelper.MakeInParam("@pageindex", SqlDbType.Int, 4, pageIndex), SqlHelper.MakeInParam("@pagesize", SqlDbType.Int, 4, pageSize));
        }
    }
}
