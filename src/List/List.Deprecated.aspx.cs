/*
 * Serves an AJAX endpoint that writes a single-quoted JavaScript array of live rooms: either a
 * keyword search paged in memory, or a type listing split by group and cached. Page_Load parses
 * type into the LiveType field. It sends the request to GetSearchList only when that type is 0 and
 * a keyword is present; all other requests go to GetTypeList. Both writers put a {'pageCount':'N'}
 * object first and add a comma before each room object, so the array stays well formed even when
 * no rooms follow. DateStringFromNow turns each room's insertTime into a relative age label, and
 * the private fields hold the paging state these methods share.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

public partial class Ajax_List_List : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Convert.ToInt16 throws on non-numeric text or on values outside the short range, so a
        // bad type fails the request before either list runs.
        if (Request.QueryString["type"] != null && Request.QueryString["type"].Length > 0)
            LiveType = Convert.ToInt16(Request.QueryString["type"]);


        // A keyword sent with any non-zero type is ignored, and the type list is served instead.
        if (LiveType == 0 && Request.QueryString["keyword"] != null && Request.QueryString["keyword"].Length > 0)
            GetSearchList();
        else
            GetTypeList();
    }

    /// <summary>
    /// Builds the list for LiveType and group from Facade.MemeberSystem.LiveList and stores the
    /// text in the ASP.NET cache, then writes whatever the cache holds, so a cache hit skips both
    /// the query and the building.
    /// </summary>
    private void GetTypeList()
    {

        //签约分:0，未签约：1,全部:2
        int group = 0;
        int count = 0;

        // TryParse sets LiveType to 0 when parsing fails; by this point Page_Load has already
        // converted the same value.
        if (Request.QueryString["type"] != null && Request.QueryString["type"].Length > 0)
            int.TryParse(Request.QueryString["type"].Trim(),out  LiveType);

        if (Request.QueryString["pageIndex"] != null && Request.QueryString["pageIndex"].Length > 0)
            int.TryParse(Request.QueryString["pageIndex"].Trim(),out  PageIndex);

        // A missing or non-numeric group keeps the default 0.
        if (Request.QueryString["group"] != null && Request.QueryString["group"].Length > 0)
            int.TryParse(Request.QueryString["group"].Trim(),out  group);
        //计算键
        string vKey = "Default_List_" + LiveType + "_" + group;

        // The key holds only type and group, so every pageIndex gets the same cached text until
        // the entry expires.
        if (System.Web.HttpContext.Current.Cache[vKey] == null)
        {

            StringBuilder ret = new StringBuilder();
            DataTable dt = Facade.MemeberSystem.LiveList(LiveType);
            if (dt != null && dt.Rows.Count > 0)
            {
                // Groups 0 and 1 split the unfiltered rows by position: with 10 rows, group 0
                // counts 10 - 10/4 = 8 and group 1 counts 10/4 = 2, which matches the rows the
                // loop below emits.
                if (group == 0)
                {
                    count = dt.Rows.Count - dt.Rows.Count / 4;
                }
                if (group == 1)
                {
                    count = dt.Rows.Count / 4;
                }



                // Group 2 uses only rows with is_state above 0, ordered by onlinenum from highest
                // to lowest.
                DataRow[] drs = dt.Select("is_state>0", "onlinenum desc");

                // Any group outside 0 to 2 leaves count at 0, which gives pageCount 1.
                if (group == 2)
                {
                    count = drs.Length;
                }
                // Rounds up without floating point: count 181 gives 180/90 + 1 = 3 pages, and
                // count 0 gives 1 because integer division truncates -1/90 to 0.
                pageCount = (count - 1) / PageSize + 1;

                ret.Append("[");

                ret.Append("{");
                ret.AppendFormat("'pageCount':'{0}'", pageCount.ToString());

                ret.Append("}");


                // Groups below 2 walk all rows in query order; group 2 and any larger value take
                // the filtered, sorted rows.
                if (group < 2)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        DataRow r = dt.Rows[i];


                        // Every fourth row (i = 3, 7, 11 …) goes to group 1 and the rest to group
                        // 0; a negative group matches neither test and emits no rooms.
                        if (group == 0 && (i + 1) % 4 > 0
                            || group > 0 && (i + 1) % 4 == 0)
                        {
                            ret.Append(",{");


                            // JavaScriptStringEncode escapes quotes and backslashes so free text
                            // stays inside its quoted value; the numeric columns below are written
                            // as they come.
                            ret.AppendFormat("'pic':'{0}',", HttpUtility.JavaScriptStringEncode(r["livePicurl"].ToString()));
                            ret.AppendFormat("'nickname':'{0}',", HttpUtility.JavaScriptStringEncode(r["nickname"].ToString()));
                            ret.AppendFormat("'title':'{0}',", HttpUtility.JavaScriptStringEncode(r["livetitle"].ToString()));
                            // This branch has no empty check, so Convert.ToDateTime throws if
                            // insertTime is DBNull.
                            ret.AppendFormat(
                                "'time':'{0}',",
                                Convert.ToDateTime(r["insertTime"]).ToString("yyyy-MM-dd HH:mm")
                            );

                            ret.AppendFormat(
                                "'timeinterval':'{0}',",
                                DateStringFromNow(Convert.ToDateTime(r["insertTime"]))
                            );

                            ret.AppendFormat("'max':'{0}',", r["maxNum"].ToString());
                            ret.AppendFormat("'idx':'{0}',", r["roomidx"].ToString());
                            ret.AppendFormat("'online':'{0}',", r["onlinenum"].ToString());
                            ret.AppendFormat("'isstate':'{0}'", r["is_state"].ToString());

                            ret.Append("}");

                        }
                    }
                }
                else
                {
                    for (int i = 0; i < drs.Length; i++)
                    {
                        DataRow r = drs[i];

                        ret.Append(",{");


                        ret.AppendFormat("'pic':'{0}',", HttpUtility.JavaScriptStringEncode(r["livePicurl"].ToString()));
                        ret.AppendFormat("'nickname':'{0}',", HttpUtility.JavaScriptStringEncode(r["nickname"].ToString()));
                        ret.AppendFormat("'title':'{0}',", HttpUtility.JavaScriptStringEncode(r["livetitle"].ToString()));
                        ret.AppendFormat(
                            "'time':'{0}',",
                            Convert.ToDateTime(r["insertTime"]).ToString("yyyy-MM-dd HH:mm")
                        );

                        ret.AppendFormat(
                            "'timeinterval':'{0}',",
                            DateStringFromNow(Convert.ToDateTime(r["insertTime"]))
                        );

                        ret.AppendFormat("'max':'{0}',", r["maxNum"].ToString());
                        ret.AppendFormat("'idx':'{0}',", r["roomidx"].ToString());
                        ret.AppendFormat("'online':'{0}',", r["onlinenum"].ToString());
                        ret.AppendFormat("'isstate':'{0}'", r["is_state"].ToString());

                        ret.Append("}");
                    }
                }
                ret.Append("]");
            }
            else
            {
                // With no rows the header carries pageCount '0', not the 1 the formula would give
                // for an empty count.
                ret.Append("[");

                ret.Append("{");
                ret.Append("'pageCount':'0'");

                ret.Append("}");

                ret.Append("]");
            }

            // Absolute expiry with TimeSpan.Zero as the sliding window, so the entry lives at most
            // 30 seconds however often it is read.
            System.Web.HttpContext.Current.Cache.Insert(
                vKey, ret.ToString(), null, DateTime.Now.AddSeconds(30.0),
                TimeSpan.Zero
            );
        }

        Response.Write(System.Web.HttpContext.Current.Cache[vKey].ToString());
    }

    /// <summary>
    /// Runs Facade.MemeberSystem.Search on the keyword and takes the result as already sorted. It
    /// then cuts one page of PageSize rows in memory; these results are not cached.
    /// </summary>
    private void GetSearchList()
    {
        StringBuilder ret = new StringBuilder();
        string val = "";
        string tempStr = "";

        if (Request.QueryString["pageIndex"] != null && Request.QueryString["pageIndex"].Length > 0)
            PageIndex = Convert.ToInt16(Request.QueryString["pageIndex"]);

        if (Request.QueryString["keyword"] != null && Request.QueryString["keyword"].Length > 0)
            val = Request.QueryString["keyword"];

        //搜索已经直接排序
        DataTable dt = Facade.MemeberSystem.Search(val);


        liveCount = dt.Rows.Count;
        DataTable new_dt = new System.Data.DataTable();
        // When all results fit on one page they are returned whole, and PageIndex is ignored.
        if (dt.Rows.Count <= PageSize)
        {
            new_dt = dt;
        }
        else
        {
            new_dt = dt.Clone();
            // With 200 results and PageIndex 2 this copies rows 180 to 199, a short last page of
            // 20; a PageIndex past the end copies nothing.
            for (int i = PageIndex * PageSize; i < (PageIndex + 1) * PageSize && i < liveCount; i++)
            {
                new_dt.ImportRow(dt.Rows[i]);
            }
        }
        
        // Same rounding as in GetTypeList; an empty search gives pageCount 1 and a header with no
        // rooms.
        pageCount = (liveCount - 1) / PageSize + 1;
        
        ret.Append("[");

        ret.Append("{");

        ret.AppendFormat("'pageCount':'{0}'", pageCount.ToString());
        ret.Append("}");

        foreach (DataRow r in new_dt.Rows)
        {
            ret.Append(",{");

            ret.AppendFormat("'pic':'{0}',", HttpUtility.JavaScriptStringEncode(r["livePicurl"].ToString()));
            ret.AppendFormat("'nickname':'{0}',", HttpUtility.JavaScriptStringEncode(r["nickname"].ToString()));
            
            ret.AppendFormat("'title':'{0}',", HttpUtility.JavaScriptStringEncode(r["livetitle"].ToString()));
            // An empty insertTime yields the fixed label 未开始 and an empty time; otherwise tempStr
            // is replaced by the formatted date before it is written below.
            tempStr = r["insertTime"].ToString();
            if (tempStr.Length > 0)
            {
                DateTime dt2 = Convert.ToDateTime(tempStr);
                tempStr = dt2.ToString("yyyy-MM-dd HH:mm");
                ret.AppendFormat("'timeinterval':'{0}',", DateStringFromNow(dt2));
            }
            else
            {
                ret.Append("'timeinterval':'未开始',");
            }
            ret.AppendFormat("'time':'{0}',", tempStr);

            ret.AppendFormat("'max':'{0}',", r["maxNum"].ToString());
            // Search rows supply idx rather than roomidx and carry no isstate field.
            ret.AppendFormat("'idx':'{0}',", r["idx"].ToString());
            ret.AppendFormat("'online':'{0}'", r["onlinenum"].ToString());

            ret.Append("}");
        }
        ret.Append("]");
        Response.Write(ret.ToString());
    }

    /// <summary>
    /// Returns the first bucket that matches, checking from the oldest down: over 120 days gets a
    /// fixed label, then come month labels at 90, 60 and 30 days and week labels at 14 and 7 days.
    /// Below that it returns a floored count of days, hours, minutes or seconds. For example, 3.5
    /// days gives 3天前; exactly 24 hours fails TotalDays &gt; 1 and gives 24小时前.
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
           
            // Spans under one second end here, and so do insertTimes later than DateTime.Now.
            return "1秒前";
        }
    }

    private int LiveType = 0;
    private int PageIndex = 0;
    /// <summary>
    /// Rows per page for the search slice, and the divisor in both pageCount formulas.
    /// </summary>
    private int PageSize = 90;
    /// <summary>
    /// Set only by GetSearchList, from the full search result count.
    /// </summary>
    private int liveCount = 0;
    private int pageCount = 1;
}
