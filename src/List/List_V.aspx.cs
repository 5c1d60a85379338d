/*
 * Writes a single-quoted JavaScript array of room records taken from Facade.RoomSystem.IndexRecord
 * for the requested type. It has no pageCount header and no paging. Each object carries a relative
 * age from this class's own copy of DateStringFromNow.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

public partial class Ajax_List_ListV : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        int vType = 0;
        // int.Parse throws on non-numeric or out-of-range text; a missing type means 0.
        if (Request.QueryString["type"] != null && Request.QueryString["type"].Length > 0)
            vType = int.Parse(Request.QueryString["type"].Trim());

        StringBuilder ret = new StringBuilder();
        ret.Append("[");

        DataTable dt = Facade.RoomSystem.IndexRecord(vType);
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            DataRow r = dt.Rows[i];

            // There is no header object, so the first room opens without a comma and later ones
            // add one; an empty table yields [].
            if(i == 0)
                ret.Append("{");
            else
                ret.Append(",{");

            ret.AppendFormat("'idx':'{0}',", r["room_idx"].ToString());
            // Text columns go through JavaScriptStringEncode; the numeric ones are written as they
            // come.
            ret.AppendFormat("'nickname':'{0}',", HttpUtility.JavaScriptStringEncode(r["nickname"].ToString()));
            ret.AppendFormat("'title':'{0}',", HttpUtility.JavaScriptStringEncode(r["roomname"].ToString()));
            ret.AppendFormat("'online':'{0}',", r["onlinenum"].ToString());
            ret.AppendFormat("'max':'{0}',", r["maxNum"].ToString());
            ret.AppendFormat("'pic':'{0}',", HttpUtility.JavaScriptStringEncode(r["pic_url"].ToString()));
            // Convert.ToDateTime throws on a DBNull insertTime.
            ret.AppendFormat(
                "'time':'{0}',",
                Convert.ToDateTime(r["insertTime"]).ToString("yyyy-MM-dd HH:mm")
            );

            ret.AppendFormat(
                "'timeinterval':'{0}'",
                DateStringFromNow(Convert.ToDateTime(r["insertTime"]))
            );

            ret.Append("}");
        }

        ret.Append("]");

        Response.Write(ret.ToString());
    }

    /// <summary>
    /// Same buckets as the list page's version: 10 days gives the one-week label, and 2 hours 30
    /// minutes gives 2小时前.
    /// </summary>
    public static string DateStringFromNow(DateTime dt)
    {
        TimeSpan span = DateTime.Now - dt;
        if (span.TotalDays > 120)
        {
            return "更早以前";
        }
        else if (span.TotalDays > 90)
        {
            return "3个月前";
        }
        else if (span.TotalDays > 60)
        {
            return "2个月前";
        }
        else if (span.TotalDays > 30)
        {
            return "1个月前";
        }
        else if (span.TotalDays > 14)
        {
            return "2周前";
        }
        else if (span.TotalDays > 7)
        {
            return "1周前";
        }
        else if (span.TotalDays > 1)
        {
            return string.Format("{0}天前", (int)Math.Floor(span.TotalDays));
        }
        else if (span.TotalHours > 1)
        {
            return string.Format("{0}小时前", (int)Math.Floor(span.TotalHours));
        }
        else if (span.TotalMinutes > 1)
        {
            return string.Format("{0}分钟前", (int)Math.Floor(span.TotalMinutes));
        }
        else if (span.TotalSeconds >= 1)
        {
            return string.Format("{0}秒前", (int)Math.Floor(span.TotalSeconds));
        }
        else
        {

            return "1秒前";
        }
    }
}
