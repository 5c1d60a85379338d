/*
 * Builds a paged room list. Rooms, provinces and cities are loaded, and each room row gets Pro and
 * City name columns found by its provinceId and cityID. The rows for the requested page (10 per
 * page, zero-based pageindex from the query string) are copied into a cloned table and bound to
 * rptRoomList. When there is more than one page, pageCode also gets an HTML pager with previous
 * and next links and up to nine page numbers centred on the current page. Page_Load runs all of
 * this on every request.
 */
using System;
using System.Data;
using System.Web;
using System.Text;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Facade;

public partial class Record_back : System.Web.UI.Page
{

    /// <summary>
    /// Pager list-item HTML for the markup; stays empty when the data fits on one page.
    /// </summary>
    protected string pageCode = "";

    #region 获取数据
    /// <summary>
    /// 得到页面填充数据
    /// </summary>
    private void GetData()
    {
        //当前页
        int pageIndex = 0;
        //一页记录数
        int pageSize = 10;
        //当前页记录起始索引
        int pageStart = 0;
        //当前页记录结束索引
        int pageEnd = 0;
        //总页数
        int totalPageCount = 1;

        DataTable dtSource = new DataTable();
        //数据处理中间表
        DataTable dtDous = new DataTable();
        StringBuilder sb = new StringBuilder();

        DataTable dtRoom = new DataTable();
        DataTable dtProvince = new DataTable();
        DataTable dtCity = new DataTable();


        dtSource = RoomSystem.RoomList();
        dtProvince = MemeberSystem.ProvinceList();
        dtCity = MemeberSystem.CityList();

        // Pro and City are added before the loop so every row can be filled; a missing province or
        // city gets an empty string.
        dtSource.Columns.Add(new DataColumn("Pro"));
        dtSource.Columns.Add(new DataColumn("City"));
        foreach (DataRow dr in dtSource.Rows)
        {
            string pWhere = string.Format("pid={0}", dr["provinceId"].ToString());
            if (dtProvince.Select(pWhere).Length > 0)
            {
                dr["Pro"] = dtProvince.Select(pWhere)[0]["provincename"];
            }
            else
                dr["Pro"] = "";

            string cWhere = string.Format("id={0}", dr["cityID"].ToString());
            if (dtCity.Select(cWhere).Length > 0)
            {
                dr["City"] = dtCity.Select(cWhere)[0]["cityname"];
            }
            else
                dr["City"] = "";
        }

        if (Request.QueryString["pageindex"] != null) pageIndex = Convert.ToInt16(Request.QueryString["pageindex"]);
        // Clone copies the schema, including Pro and City, without rows, so ImportRow below adds
        // only this page's rows.
        dtDous = dtSource.Clone();
        // Example: 25 rows and pageIndex 2 give pageStart 20 and pageEnd 29, which the next line
        // clamps to 24.
        pageStart = pageIndex * pageSize;
        pageEnd = (pageIndex + 1) * pageSize - 1;
        if (pageEnd + 1 > dtSource.Rows.Count) pageEnd = dtSource.Rows.Count - 1;

        // Rounds up: 25 rows give 2 + 1 = 3 pages, 20 rows give 2; with no rows it is 0 and the
        // pager is skipped.
        if (dtSource.Rows.Count % pageSize == 0) totalPageCount = Convert.ToInt16(dtSource.Rows.Count / pageSize);
        else
            totalPageCount = Convert.ToInt16(dtSource.Rows.Count / pageSize) + 1;
        //row NO 从0 开始
        for (int i = pageStart; i <= pageEnd; i++)
        {
            dtDous.ImportRow(dtSource.Rows[i]);
        }
        rptRoomList.DataSource = dtDous;
        rptRoomList.DataBind();
        #region 分页
        if (totalPageCount > 1)
        {
            int codePageSize = 9;//单数
            // 9 / 2 = 4 pages on each side; e.g. pageIndex 1 of 3 gives -3..5, clamped to 0..2.
            int startPageIndex = Convert.ToInt16(codePageSize / 2);
            int codPageStart = pageIndex - startPageIndex;
            int codePageEnd = pageIndex + startPageIndex;
            if (codPageStart < 0) codPageStart = 0;
            if (codePageEnd > totalPageCount - 1) codePageEnd = totalPageCount - 1;
            if (pageIndex > 0)
                sb.AppendFormat("<li><a href='record.aspx?pageindex={0}'>上一页</a></li>", (pageIndex - 1).ToString());
            for (int i = codPageStart; i <= codePageEnd; i++)
            {
                // The current page is plain text with no link; shown numbers are index + 1.
                if (pageIndex == i)
                    sb.AppendFormat("<li>{0}</li>", (i + 1).ToString());
                else
                    sb.AppendFormat("<li><a href='record.aspx?pageindex={0}'>{1}</a></li>", i.ToString(), (i + 1).ToString());
            }

            if (pageIndex < totalPageCount - 1)
                sb.AppendFormat("<li><a href='record.aspx?pageindex={0}'>下一页</a></li>", (pageIndex + 1).ToString());
            pageCode = sb.ToString();
        }

        #endregion
    }

    #endregion
    #region 后台操作，绑定按钮事件，绑定gridView
    protected void Page_Load(object sender, EventArgs e)
    {
        GetData();
    }
    #endregion
}
