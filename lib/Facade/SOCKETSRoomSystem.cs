using System;
using System.Data;

namespace Facade
{
    /// <summary>The live-room list text that the room socket server gave; built here from the live-room data.</summary>
    public static class SOCKETSRoomSystem
    {
        /// <summary>
        /// Rooms per page. The pageCount and the slice below both use it.
        /// </summary>
        private const int PageSize = 12;

        /// <summary>[{'pageCount':'n'},{'pic','nickname','title','time','max','idx','online'},...]: the rooms of a category (0: all) live now, a page of 12.</summary>
        public static string WriteOBJ(int liveType, int pageIndex)
        {
            // Only rows with is_state above 0 count as live, for both the count and the page.
            DataRow[] rows = MemeberSystem.LiveList(liveType).Select("is_state>0");
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Integer division: 25 rooms give 3 pages. 0 rooms give (-1)/12+1 = 1, because
            // division truncates toward zero.
            sb.AppendFormat("[{{'pageCount':'{0}'}}", (rows.Length - 1) / PageSize + 1);
            // pageIndex starts at 0. A page past the end holds only the pageCount object.
            for (int i = pageIndex * PageSize; i < (pageIndex + 1) * PageSize && i < rows.Length; i++)
            {
                DataRow r = rows[i];
                // Single-quoted text, not strict JSON. The text fields are escaped for a
                // JavaScript string; maxNum, idx and onlinenum are written as they are.
                sb.AppendFormat(",{{'pic':'{0}','nickname':'{1}','title':'{2}','time':'{3}','max':'{4}','idx':'{5}','online':'{6}'}}",
                    System.Web.HttpUtility.JavaScriptStringEncode(r["livePicurl"].ToString()), System.Web.HttpUtility.JavaScriptStringEncode(r["nickname"].ToString()),
                    System.Web.HttpUtility.JavaScriptStringEncode(r["livetitle"].ToString()), r["insertTime"] == DBNull.Value ? "" : Convert.ToDateTime(r["insertTime"]).ToString("yyyy-MM-dd HH:mm"),
                    r["maxNum"], r["idx"], r["onlinenum"]);
            }
            return sb.Append("]").ToString();
        }
    }
}
