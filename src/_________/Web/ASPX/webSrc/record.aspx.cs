/*
 * Lists rooms ten per page. The full room table comes from a ten-minute cache, and the zero-based
 * pageindex query value picks a slice. Each slice is rendered as HTML into recordList with two
 * rooms per row block. GetButtonStatus then builds the pager into pageCode from the page count and
 * the one-based current page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using Facade;
using System.Data.SqlClient;
using Common;
using System.Web.SessionState;
using System.Text;

public partial class Record : System.Web.UI.Page, IRequiresSessionState
{
    protected string recordList = "";
    protected string pageCode = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        string cacheName = "record_roomlist";
        //房间列表缓存 10min
        if (Cache[cacheName] == null)
        {
            Cache.Insert(cacheName, RoomSystem.RoomList(), null, DateTime.Now.AddMinutes(10), System.Web.Caching.Cache.NoSlidingExpiration);
        }
        // The ?? re-queries when the entry expired between the insert and this read.
        DataTable dt = (DataTable)Cache[cacheName] ?? RoomSystem.RoomList();

        //直播房间列表分页 2012-09-15
        int iPageIndex = 0; //当前页
        int iPageSize = 10; //显示条数
        int iBeginRow = 0; //开始行
        int iEndRow = 0;  //结束行
        int iPageCount = 1; //总页数
        // pageindex is zero-based. With 23 rooms, 23 % 10 is 3, so there are 3 pages, and page
        // index 2 spans rows 20 to 29, capped to 22. An index past the last page leaves the range
        // empty, and an empty table gives 0 pages.
        if (Request.QueryString["pageindex"] != null) iPageIndex = Convert.ToInt16(Request.QueryString["pageindex"]);
        // Clone copies only the schema, so the slice starts empty with matching columns.
        DataTable dtTop = dt.Clone();
        iBeginRow = iPageIndex * iPageSize;   //开始行
        iEndRow = (iPageIndex + 1) * iPageSize - 1; //结束行
        if (iEndRow + 1 > dt.Rows.Count) iEndRow = dt.Rows.Count - 1;
        if (dt.Rows.Count % iPageSize == 0)
            iPageCount = Convert.ToInt16(dt.Rows.Count / iPageSize);   //总页数
        else
            iPageCount = Convert.ToInt16(dt.Rows.Count / iPageSize) + 1;
        for (int i = iBeginRow; i <= iEndRow; i++)
        {
            dtTop.ImportRow(dt.Rows[i]);
        }

        // 循环拼接制作两条房间信息成一条显示
        StringBuilder sb = new StringBuilder();
        // Rooms are paired: an even index opens a list block, and an odd index or the last row
        // closes it, so 3 rooms give blocks of 2 and 1.
        for (int i = 0; i < dtTop.Rows.Count; i++)
        {
            if ((i + 1) % 2 != 0)
            {
                sb.Append("<div class=\"list\"><div class=\"mBg clearfix\">");
            }
            // Nickname, picture path and province plus city are HTML-encoded; idx feeds both the
            // room link and the favorite call.
            sb.AppendFormat(@"<div class=""m_left""><h1>{0}（{1}）</h1><div class=""mh79""><a class=""imgBg1 fleft"" href=""live.aspx?roomid={1}"" title=""点击进入房间"">", HttpUtility.HtmlEncode(dtTop.Rows[i]["nickname"]), dtTop.Rows[i]["idx"]);
            sb.AppendFormat("<img height=\"79\" width=\"105\" src=\"http://{0}\" alt=\"{1}的房间\" onerror=\"this.src='http://static.example/images/head_06.png';\" ></a><div class=\"l_text\"><span>性别：{2}</span><br />", HttpUtility.HtmlEncode(dtTop.Rows[i]["picurl"]), HttpUtility.HtmlEncode(dtTop.Rows[i]["nickname"]), dtTop.Rows[i]["sex"]);
            sb.AppendFormat("<span>地区：{0}</span><br /><span>上次直播：{1}</span><br /><span>等级：{2}</span></div>", HttpUtility.HtmlEncode(dtTop.Rows[i]["myProvince"].ToString() + "" + dtTop.Rows[i]["myCity"].ToString()), dtTop.Rows[i]["lastlivetime"], dtTop.Rows[i]["level"]);
            sb.AppendFormat("<a href=\"javascript:void(0)\" onclick=\"addFavorite({0})\" class=\"like\">收藏 >></a></div></div>", dtTop.Rows[i]["idx"]);

            if ((i + 1) % 2 == 0 || i == dtTop.Rows.Count - 1)
            {
                sb.Append("<div class=\"m_right\"></div></div></div>");
            }
        }
        recordList = sb.ToString();

        // The zero-based index is passed as a one-based page number.
        pageCode = GetButtonStatus(iPageCount, dt.Rows.Count, iPageIndex + 1);
    }

    /// <summary>
    /// Builds first/prev, up to nine page numbers, then next/last. Links carry zero-based indexes,
    /// so prev uses Curpage - 2 and next uses Curpage. Page 1 disables first/prev, and Curpage
    /// &gt;= pageCount disables next/last, which also covers 0 pages.
    /// </summary>
    public static string GetButtonStatus(int pageCount, int recordCount, int Curpage)
    {
        string result = string.Empty;
        StringBuilder sb = new StringBuilder();
        if (Curpage == 1)
        {
            sb.Append("<span class=\"noPage\">首页</span>&nbsp; ");
            sb.Append("<span class=\"noPage\">上一页</span>&nbsp; ");
        }
        else
        {
            sb.Append("<a href=\"record.aspx?pageindex=0\" title=\"转至第1页\" class=\"a1\">首页</a>&nbsp;");
            sb.AppendFormat("<a href=\"record.aspx?pageindex={0}\" title=\"转至第{1}页\" class=\"a1\">上一页</a>&nbsp;", Curpage - 2, Curpage - 1);
        }
        // 页码
        if (pageCount <= 9)
        {
            for (int i = 1; i <= pageCount; i++)
            {
                if (i == Curpage)
                {
                    sb.AppendFormat("<span class=\"curPage\" data-key=\"1\">{0}</span>&nbsp;", i);
                }
                else
                {
                    sb.AppendFormat("<a href=\"record.aspx?pageindex={0}\" title=\"转至第{1}页\">{1}</a>&nbsp;", (i - 1), i);
                }
            }
        }
        else
        {
            // Beyond nine pages, a nine-wide window shows pages 1 to 9 up to page 5, the last nine
            // once Curpage exceeds pageCount - 5, and otherwise Curpage - 4 to Curpage + 4. With
            // 20 pages, page 10 shows 6 to 14 and page 17 shows 12 to 20.
            if (Curpage <= 5)//前5页
            {
                for (int i = 1; i <= 9; i++)
                {
                    if (i == Curpage)
                    {
                        sb.AppendFormat("<span class=\"curPage\" data-key=\"1\">{0}</span>&nbsp;", i);
                    }
                    else
                    {
                        sb.AppendFormat("<a href=\"record.aspx?pageindex={0}\" title=\"转至第{1}页\">{1}</a>&nbsp;", (i - 1), i);
                    }
                }
            }
            else if (Curpage > pageCount - 5) // 后5页 按总页数-9开始
            {
                for (int i = 1; i <= 9; i++)
                {
                    if (pageCount - 9 + i == Curpage)
                    {
                        sb.AppendFormat("<span class=\"curPage\" data-key=\"1\">{0}</span>&nbsp;", pageCount - 9 + i);
                    }
                    else
                    {
                        sb.AppendFormat("<a href=\"record.aspx?pageindex={0}\" title=\"转至第{1}页\">{1}</a>&nbsp;", pageCount - 9 + i - 1, pageCount - 9 + i);
                    }
                }
            }
            else //中间
            {
                for (int i = 1; i <= 9; i++)
                {
                    if (Curpage - 5 + i == Curpage)
                    {
                        sb.AppendFormat("<span class=\"curPage\" data-key=\"1\">{0}</span>&nbsp;", Curpage - 5 + i);
                    }
                    else
                    {
                        sb.AppendFormat("<a href=\"record.aspx?pageindex={0}\" title=\"转至第{1}页\">{1}</a>&nbsp;", Curpage - 5 + i - 1, Curpage - 5 + i);
                    }
                }
            }
        }

        if (Curpage >= pageCount)
        {
            sb.Append("<span class=\"noPage\">下一页</span> &nbsp;");
            sb.Append("<span class=\"noPage\">末页</span> &nbsp; ");
        }
        else
        {
            sb.AppendFormat("<a href=\"record.aspx?pageindex={0}\" title=\"转至第{1}页\" class=\"a1\">下一页</a> &nbsp;", Curpage, Curpage + 1);
            sb.AppendFormat("<a href=\"record.aspx?pageindex={0}\" title=\"转至第{1}页\" class=\"a1\">末页</a> &nbsp;", pageCount - 1, pageCount);
        }
        return sb.ToString();
    }
}
