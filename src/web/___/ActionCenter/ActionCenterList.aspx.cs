using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Text;
public partial class ActionCenter_ActionCenterList : System.Web.UI.Page
{
    protected string pageCode = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        Bind();
    }
    protected void Bind()
    {
        // queryStatus is the 1-based page number. It is passed to the query and used as Curpage.
        int queryStatus = 1;
        int pageCount = 1;
        // These defaults of 1 stay in effect when the second result table has no rows.
        int recordCount = 1;
        // The list type lives in session and defaults to "stop". A type in the query string
        // replaces it for this and later requests.
        if (Session["type"] == null)
        {
            Session["type"] = "stop";
        }
        // Server-local date as yyyy-MM-dd, passed to the query with the status.
        string sys_date = DateTime.Now.ToString("yyyy-MM-dd");
        System.Data.DataSet ds = new System.Data.DataSet();
        if (Request.QueryString["pageindex"] != null)
        {
            // pageindex must be an integer here, because int.Parse throws on any other text.
            queryStatus = int.Parse(Request.QueryString["pageindex"]);
        }
        if (Request.QueryString["type"] != null)
        {
            Session["type"] = Request.QueryString["type"];
        }

        // "start" requests status 1, and every other session value requests status 0.
        if (Session["type"].ToString().Equals("start"))
        {
            ds = new com.bizconfig.ActionCenter().SelectActionCenter(queryStatus, 1, sys_date);
            if (ds != null || ds.Tables.Count > 0)
            {
                newRepeater.DataSource = ds.Tables[0];
                newRepeater.DataBind();

                // Table 1 holds the paging totals. When it has several rows, the last one wins.
                foreach (DataRow dr in ds.Tables[1].Rows)
                {
                    pageCount = Convert.ToInt16(dr["PageCount"]);
                    recordCount = Convert.ToInt16(dr["RecordCount"]);
                }
            }
        }
        else
        {
            ds = new com.bizconfig.ActionCenter().SelectActionCenter(queryStatus, 0, sys_date);

            if (ds != null || ds.Tables.Count > 0)
            {
                newRepeater.DataSource = ds.Tables[0];
                newRepeater.DataBind();

                foreach (DataRow dr in ds.Tables[1].Rows)
                {
                    pageCount = Convert.ToInt16(dr["PageCount"]);
                    recordCount = Convert.ToInt16(dr["RecordCount"]);
                }
            }
        }
        pageCode = GetButtonStatus(pageCount, recordCount, queryStatus);

    }

    protected String MysubStr(string str)
    {
        // str must parse as a date. The result uses the current culture's short date format.
        return Convert.ToDateTime(str).ToShortDateString();
    }

    // 显示按钮状态
    public static string GetButtonStatus(int pageCount, int recordCount, int Curpage)
    {
        // Builds first and previous links, a window of at most nine page numbers, then next and
        // last links. The current page is a span, not a link.
        StringBuilder sbHTMLCode = new StringBuilder();

        // On page 1, first and previous render as inactive spans.
        if (Curpage == 1)
        {
            sbHTMLCode.Append("<span class=\"noPage\">首页</span>&nbsp; ");
            sbHTMLCode.Append("<span class=\"noPage\">上一页</span>&nbsp; ");
        }
        else
        {
            sbHTMLCode.Append("<a href=\"ActionCenterList.aspx?pageindex=1\" title=\"转至第1页\" class=\"a1\">首页</a>&nbsp;");
            sbHTMLCode.AppendFormat("<a href=\"ActionCenterList.aspx?pageindex={0}\" title=\"转至第{1}页\" class=\"a1\">上一页</a>&nbsp;", Curpage - 1, Curpage - 1);
        }

        // Up to nine pages are all listed. Beyond that, the window is pages 1–9, the last nine, or
        // four on each side of Curpage.
        if (pageCount <= 9)
        {
            for (int i = 1; i <= pageCount; i++)
                if (i == Curpage)
                    sbHTMLCode.AppendFormat("<span class=\"curPage\" data-key=\"1\">{0}</span>&nbsp;", i);
                else
                {
                    sbHTMLCode.AppendFormat("<a href=\"ActionCenterList.aspx?pageindex={0}\" title=\"转至第{1}页\">{1}</a>&nbsp;", i, i);
                }
        }
        else
        {
            // 前五页
            if (Curpage <= 5)
            {
                for (int i = 1; i <= 9; i++)
                    if (i == Curpage)
                    {
                        sbHTMLCode.AppendFormat("<span class=\"curPage\" data-key=\"1\">{0}</span>&nbsp;", i);
                    }
                    else
                    {
                        sbHTMLCode.AppendFormat("<a href=\"ActionCenterList.aspx?pageindex={0}\" title=\"转至第{1}页\">{1}</a>&nbsp;", i, i);
                    }
            }
            // 后五页
            else if (Curpage > (pageCount - 5))
            {
                // Last nine pages. With pageCount 20 and Curpage 17, pages 12–20 are shown.
                for (int i = 1; i <= 9; i++)
                {
                    if ((pageCount - 9 + i) == Curpage)
                    {
                        sbHTMLCode.AppendFormat("<span class=\"curPage\" data-key=\"1\">{0}</span>&nbsp;", pageCount - 9 + i);
                    }
                    else
                    {
                        sbHTMLCode.AppendFormat("<a href=\"ActionCenterList.aspx?pageindex={0}\" title=\"转至第{1}页\">{1}</a>&nbsp;", pageCount - 9 + i, pageCount - 9 + i);
                    }
                }

            }

            // 中间页
            else
            {
                // Centred window. With Curpage 10, pages 6–14 are shown.
                for (int i = 1; i <= 9; i++)
                {
                    if ((Curpage - 5 + i) == Curpage)
                    {
                        sbHTMLCode.AppendFormat("<span class=\"curPage\" data-key=\"1\">{0}</span>&nbsp;", Curpage - 5 + i);
                    }
                    else
                    {
                        sbHTMLCode.AppendFormat("<a href=\"ActionCenterList.aspx?pageindex={0}\" title=\"转至第{1}页\">{1}</a>&nbsp;", Curpage - 5 + i, Curpage - 5 + i);

                    }
                }

            }


        }


        // On the last page, next and last render as inactive spans.
        if (Curpage == pageCount)
        {
            sbHTMLCode.Append("<span class=\"noPage\">下一页</span> &nbsp;");
            sbHTMLCode.Append("<span class=\"noPage\">末页</span> &nbsp; ");
        }
        else
        {
            sbHTMLCode.AppendFormat("<a href=\"ActionCenterList.aspx?pageindex={0}\" title=\"转至第{1}页\" class=\"a1\">下一页</a> &nbsp;", Curpage + 1, Curpage + 1);
            sbHTMLCode.AppendFormat("<a href=\"ActionCenterList.aspx?pageindex={0}\" title=\"转至第{1}页\" class=\"a1\">末页</a> &nbsp;", pageCount, pageCount);


        }

        return sbHTMLCode.ToString();
    }

}
