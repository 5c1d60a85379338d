/*
 * Builds HTML pagination bars as strings, with page numbers zero-based in links and shown
 * one-based. The three URL variants rewrite the given address once into a format string and then
 * fill it for each link: total count, first, previous, a window of numbered pages, next and last.
 * They differ only in the query parameter that carries the page, so pagers on pageIndex and
 * pageIndex2 can share one page. The JavaScript variant emits onclick calls and moves in blocks of
 * ten. Inert and current entries use href "#@" with class fa02; live links use fa01.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

/// <summary>
/// Pager 的摘要说明
/// </summary>
public class Pager
{
    /// <summary>
    /// 分页按钮
    /// </summary>
    /// <param name="sURL"></param>
    /// <param name="nAllCount"></param>
    /// <param name="nAllPageCount"></param>
    /// <param name="nCurrentPage"></param>
    /// <returns></returns>
    public static string GetPaginationOld(string sURL, int nAllCount, int nAllPageCount, int nCurrentPage)
    {
        // begin and end bound the half-open range of zero-based page indices drawn as numbers. By
        // default every page is drawn.
        int begin = 0;
        int end = nAllPageCount;
        // Doubling the braces makes any literal { or } in the URL survive the string.Format calls
        // below, which would otherwise read them as placeholders.
        sURL = sURL.Replace("{", "{{").Replace("}", "}}");
        // The search is for the exact text pageIndex=, so a pageIndex2= parameter does not match
        // it.
        int i = sURL.IndexOf("pageIndex=");
        string strPageFormat;
        if (i < 0)
        {
            if (sURL.IndexOf("?") >= 0)
            {
                strPageFormat = sURL + "&pageIndex={0}";
            }
            else
            {
                strPageFormat = sURL + "?pageIndex={0}";
            }
        }
        else
        {
            // The old value runs up to the next & or to the end of the URL. It is replaced by {0},
            // and anything after it is kept. Example: list.aspx?type=2&pageIndex=5&k=1 becomes
            // list.aspx?type=2&pageIndex={0}&k=1.
            int j = sURL.IndexOf("&", i + "pageIndex=".Length);
            if (j < 0)
            {
                strPageFormat = sURL.Substring(0, i) + "pageIndex={0}";
            }
            else
            {
                strPageFormat = sURL.Substring(0, i) + "pageIndex={0}" + sURL.Substring(j);
            }
        }
        string pageHtml = "";
        string strTemp = string.Format("共{0}条记录&nbsp;", nAllCount);
        pageHtml = pageHtml + strTemp;
        string strHref = string.Format(strPageFormat, 0);
        // On page 0 the first and previous entries are inert. On any other page, first goes to
        // page 0 and previous goes to nCurrentPage - 1.
        if (0 == nCurrentPage)
        {
            strTemp = string.Format("<a href=\"#@\" class=\"fa02\">首页</a> ");
        }
        else
        {
            strTemp = string.Format("<a class=\"fa01\" href=\"{0}\">首页</a> ", strHref);
        }
        pageHtml = pageHtml + strTemp;
        strHref = string.Format(strPageFormat, (nCurrentPage == 0 ? 0 : (nCurrentPage - 1)));
        if (0 == nCurrentPage)
        {
            strTemp = string.Format("<a href=\"#@\" class=\"fa02\">上一页</a> ");
        }
        else
        {
            strTemp = string.Format("<a class=\"fa01\" href=\"{0}\">上一页</a> ", strHref);
        }
        pageHtml = pageHtml + strTemp;
        // With more than ten pages only a window is numbered. Example with 40 pages: current 3
        // shows indices 0 to 9 (labels 1 to 10). Current 20 gives begin 13 and end 27, so labels
        // 14 to 27. Current 30 falls in the last-15 case, giving begin 25, end 40 and labels 26 to
        // 40.
        if (nAllPageCount > 10)
        {
            if (nCurrentPage < 9)
            {
                end = 10;
            }
            else if (nAllPageCount <= 14)
            {
                end = nAllPageCount;
            }
            else if (nAllPageCount - nCurrentPage <= 14)
            {
                begin = nAllPageCount - 15;
            }
            else
            {
                // A centred window of 14 indices: seven before the current page and six after it.
                begin = nCurrentPage - 7;
                end = nCurrentPage + 7;
            }
        }
        for (int p = begin; p < end; p++)
        {
            strHref = string.Format(strPageFormat, p);
            // The current page is written as an inert fa02 entry, so its number cannot be clicked.
            if (nCurrentPage == p)
            {
                strTemp = string.Format("<a href=\"#@\" class=\"fa02\">{0}</a> ", p + 1);
            }
            else
            {
                strTemp = string.Format("<a class=\"fa01\" href=\"{0}\">{1}</a> ", strHref, p + 1);
            }
            pageHtml = pageHtml + strTemp;
        }
        // On the last page, next and last are inert. Otherwise next goes to nCurrentPage + 1 and
        // last goes to nAllPageCount - 1.
        strHref = string.Format(strPageFormat, (nCurrentPage == nAllPageCount - 1 ? nCurrentPage : (nCurrentPage + 1)));
        if (nCurrentPage == nAllPageCount - 1)
        {
            strTemp = string.Format("<a href=\"#@\" class=\"fa02\">下一页</a> ");
        }
        else
        {
            strTemp = string.Format("<a class=\"fa01\" href=\"{0}\">下一页</a> ", strHref);
        }
        pageHtml = pageHtml + strTemp;
        strHref = string.Format(strPageFormat, nAllPageCount - 1);
        if (nCurrentPage == nAllPageCount - 1)
        {
            strTemp = string.Format("<a href=\"#@\" class=\"fa02\">末页</a>");
        }
        else
        {
            strTemp = string.Format("<a class=\"fa01\" href=\"{0}\">末页</a>", strHref);
        }
        pageHtml = pageHtml + strTemp;
        return pageHtml;
    }


    /// <summary>
    /// 分页按钮
    /// </summary>
    /// <param name="sURL"></param>
    /// <param name="nAllCount"></param>
    /// <param name="nAllPageCount"></param>
    /// <param name="nCurrentPage"></param>
    /// <returns></returns>
    public static string GetPaginationOld1(string sURL, int nAllCount, int nAllPageCount, int nCurrentPage)
    {
        // Draws the same bar as GetPaginationOld. When the incoming URL does not mention
        // pageIndex2, every link also gets pageIndex2=0. An existing pageIndex2 passes through
        // unchanged inside the kept parts of the URL.
        int begin = 0;
        int end = nAllPageCount;
        sURL = sURL.Replace("{", "{{").Replace("}", "}}");
        int i = sURL.IndexOf("pageIndex=");
        string strPageFormat;
        if (i < 0)
        {
            if (sURL.IndexOf("?") >= 0)
            {
                strPageFormat = sURL + "&pageIndex={0}";
                // The added parameter goes after any kept tail, so it ends up last in the query.
                if (sURL.IndexOf("pageIndex2") < 0)
                {
                    strPageFormat += "&pageIndex2=0";
                }
            }
            else
            {
                // The URL had no ?, yet the added parameter still uses &, giving
                // url?pageIndex={0}&pageIndex2=0.
                strPageFormat = sURL + "?pageIndex={0}";
                if (sURL.IndexOf("pageIndex2") < 0)
                {
                    strPageFormat += "&pageIndex2=0";
                }
            }
        }
        else
        {
            int j = sURL.IndexOf("&", i + "pageIndex=".Length);
            if (j < 0)
            {
                strPageFormat = sURL.Substring(0, i) + "pageIndex={0}";
                if (sURL.IndexOf("pageIndex2") < 0)
                {
                    strPageFormat += "&pageIndex2=0";
                }
            }
            else
            {
                // A pageIndex2 already in the URL lies either before pageIndex= or inside this
                // kept tail, so it is preserved in both cases.
                strPageFormat = sURL.Substring(0, i) + "pageIndex={0}" + sURL.Substring(j);
                if (sURL.IndexOf("pageIndex2") < 0)
                {
                    strPageFormat += "&pageIndex2=0";
                }
            }
        }
        string pageHtml = "";
        string strTemp = string.Format("共{0}条记录&nbsp;", nAllCount);
        pageHtml = pageHtml + strTemp;
        string strHref = string.Format(strPageFormat, 0);
        if (0 == nCurrentPage)
        {
            strTemp = string.Format("<a href=\"#@\" class=\"fa02\">首页</a> ");
        }
        else
        {
            strTemp = string.Format("<a class=\"fa01\" href=\"{0}\">首页</a> ", strHref);
        }
        pageHtml = pageHtml + strTemp;
        strHref = string.Format(strPageFormat, (nCurrentPage == 0 ? 0 : (nCurrentPage - 1)));
        if (0 == nCurrentPage)
        {
            strTemp = string.Format("<a href=\"#@\" class=\"fa02\">上一页</a> ");
        }
        else
        {
            strTemp = string.Format("<a class=\"fa01\" href=\"{0}\">上一页</a> ", strHref);
        }
        pageHtml = pageHtml + strTemp;
        // Uses the same window rules as GetPaginationOld. The four methods share no helper, so
        // each copy has to be edited separately.
        if (nAllPageCount > 10)
        {
            if (nCurrentPage < 9)
            {
                end = 10;
            }
            else if (nAllPageCount <= 14)
            {
                end = nAllPageCount;
            }
            else if (nAllPageCount - nCurrentPage <= 14)
            {
                begin = nAllPageCount - 15;
            }
            else
            {
                begin = nCurrentPage - 7;
                end = nCurrentPage + 7;
            }
        }
        for (int p = begin; p < end; p++)
        {
            strHref = string.Format(strPageFormat, p);
            if (nCurrentPage == p)
            {
                strTemp = string.Format("<a href=\"#@\" class=\"fa02\">{0}</a> ", p + 1);
            }
            else
            {
                strTemp = string.Format("<a class=\"fa01\" href=\"{0}\">{1}</a> ", strHref, p + 1);
            }
            pageHtml = pageHtml + strTemp;
        }
        strHref = string.Format(strPageFormat, (nCurrentPage == nAllPageCount - 1 ? nCurrentPage : (nCurrentPage + 1)));
        if (nCurrentPage == nAllPageCount - 1)
        {
            strTemp = string.Format("<a href=\"#@\" class=\"fa02\">下一页</a> ");
        }
        else
        {
            strTemp = string.Format("<a class=\"fa01\" href=\"{0}\">下一页</a> ", strHref);
        }
        pageHtml = pageHtml + strTemp;
        strHref = string.Format(strPageFormat, nAllPageCount - 1);
        if (nCurrentPage == nAllPageCount - 1)
        {
            strTemp = string.Format("<a href=\"#@\" class=\"fa02\">末页</a>");
        }
        else
        {
            strTemp = string.Format("<a class=\"fa01\" href=\"{0}\">末页</a>", strHref);
        }
        pageHtml = pageHtml + strTemp;
        return pageHtml;
    }

    /// <summary>
    /// 分页按钮
    /// </summary>
    /// <param name="sURL"></param>
    /// <param name="nAllCount"></param>
    /// <param name="nAllPageCount"></param>
    /// <param name="nCurrentPage"></param>
    /// <returns></returns>
    public static string GetPaginationOld2(string sURL, int nAllCount, int nAllPageCount, int nCurrentPage)
    {
        // Draws the same bar as GetPaginationOld, but the page number goes in pageIndex2, and any
        // pageIndex is left as it stands in the URL. This lets the bar drive the second pager that
        // GetPaginationOld1 defaults to 0.
        int begin = 0;
        int end = nAllPageCount;
        sURL = sURL.Replace("{", "{{").Replace("}", "}}");
        int i = sURL.IndexOf("pageIndex2=");
        string strPageFormat;
        if (i < 0)
        {
            if (sURL.IndexOf("?") >= 0)
            {
                strPageFormat = sURL + "&pageIndex2={0}";
            }
            else
            {
                // Without a ?, the parameter is added as ?&pageIndex2={0}, which leaves an empty
                // first query item.
                strPageFormat = sURL + "?&pageIndex2={0}";
            }
        }
        else
        {
            // The old pageIndex2 value is replaced up to the next & or the end of the URL, as in
            // GetPaginationOld.
            int j = sURL.IndexOf("&", i + "pageIndex2=".Length);
            if (j < 0)
            {
                strPageFormat = sURL.Substring(0, i) + "pageIndex2={0}";
            }
            else
            {
                strPageFormat = sURL.Substring(0, i) + "pageIndex2={0}" + sURL.Substring(j);
            }
        }
        string pageHtml = "";
        string strTemp = string.Format("共{0}条记录&nbsp;", nAllCount);
        pageHtml = pageHtml + strTemp;
        string strHref = string.Format(strPageFormat, 0);
        if (0 == nCurrentPage)
        {
            strTemp = string.Format("<a href=\"#@\" class=\"fa02\">首页</a> ");
        }
        else
        {
            strTemp = string.Format("<a class=\"fa01\" href=\"{0}\">首页</a> ", strHref);
        }
        pageHtml = pageHtml + strTemp;
        strHref = string.Format(strPageFormat, (nCurrentPage == 0 ? 0 : (nCurrentPage - 1)));
        if (0 == nCurrentPage)
        {
            strTemp = string.Format("<a href=\"#@\" class=\"fa02\">上一页</a> ");
        }
        else
        {
            strTemp = string.Format("<a class=\"fa01\" href=\"{0}\">上一页</a> ", strHref);
        }
        pageHtml = pageHtml + strTemp;
        // Uses the same windowing as the other two URL variants. Example with 12 pages and current
        // 10: 12 is at most 14, so all twelve are numbered.
        if (nAllPageCount > 10)
        {
            if (nCurrentPage < 9)
            {
                end = 10;
            }
            else if (nAllPageCount <= 14)
            {
                end = nAllPageCount;
            }
            else if (nAllPageCount - nCurrentPage <= 14)
            {
                begin = nAllPageCount - 15;
            }
            else
            {
                begin = nCurrentPage - 7;
                end = nCurrentPage + 7;
            }
        }
        for (int p = begin; p < end; p++)
        {
            strHref = string.Format(strPageFormat, p);
            if (nCurrentPage == p)
            {
                strTemp = string.Format("<a href=\"#@\" class=\"fa02\">{0}</a> ", p + 1);
            }
            else
            {
                strTemp = string.Format("<a class=\"fa01\" href=\"{0}\">{1}</a> ", strHref, p + 1);
            }
            pageHtml = pageHtml + strTemp;
        }
        strHref = string.Format(strPageFormat, (nCurrentPage == nAllPageCount - 1 ? nCurrentPage : (nCurrentPage + 1)));
        if (nCurrentPage == nAllPageCount - 1)
        {
            strTemp = string.Format("<a href=\"#@\" class=\"fa02\">下一页</a> ");
        }
        else
        {
            strTemp = string.Format("<a class=\"fa01\" href=\"{0}\">下一页</a> ", strHref);
        }
        pageHtml = pageHtml + strTemp;
        strHref = string.Format(strPageFormat, nAllPageCount - 1);
        if (nCurrentPage == nAllPageCount - 1)
        {
            strTemp = string.Format("<a href=\"#@\" class=\"fa02\">末页</a>");
        }
        else
        {
            strTemp = string.Format("<a class=\"fa01\" href=\"{0}\">末页</a>", strHref);
        }
        pageHtml = pageHtml + strTemp;
        return pageHtml;
    }

    /// <summary>
    /// 分页按钮
    /// </summary>
    /// <param name="vid"></param>
    /// <param name="nAllCount"></param>
    /// <param name="nAllPageCount"></param>
    /// <param name="nCurrentPage"></param>
    /// <returns></returns>
    public static string GetPaginationJs(string vid, int nAllCount, int nAllPageCount, int nCurrentPage)
    {
        // Draws the bar as onclick calls to getCommentList(vid, page) instead of hrefs. There is
        // no total count and no first or last entry, and numbered pages are grouped in blocks of
        // ten.
        int begin = 0;
        int end = nAllPageCount;
        string strPageFormat;
        // vid is put into the call text as it is, and {0} is filled with the page index for each
        // link.
        strPageFormat = "getCommentList(" + vid + ",{0})";

        string pageHtml = "";
        string strTemp = "";
        string strHref = "";

        // 上一页
        strHref = string.Format(strPageFormat, (nCurrentPage == 0 ? 0 : (nCurrentPage + (10 - nCurrentPage % 10) - 20)));
        // The < link jumps to the start of the previous block of ten, nCurrentPage + (10 -
        // nCurrentPage % 10) - 20. Example: current 23 gives 23 + 7 - 20 = 10, and current 20
        // gives 20 + 10 - 20 = 10. The link is left out entirely while current is below 10.
        if ((nCurrentPage - 10 < 0))
        {
            strTemp = "";
        }
        else
        {
            strTemp = string.Format("<a href=\"#@\" class=\"fa01\" onclick=\"{0}\"><</a> ", strHref);
        }
        pageHtml = pageHtml + strTemp;

        // 中间部分
        if (nAllPageCount > 10)
        {
            // With more than ten pages, current indices 0 to 8 show the first block. Otherwise the
            // bar shows the block holding the current page, from its multiple of ten up to ten
            // pages or the last page.
            if (nCurrentPage < 9)
            {
                end = 10;
            }
            else
            {
                // Example: current 20 takes this branch, giving begin 20. Current 23 with 27 pages
                // takes the other branch, giving begin 20, end 27 and labels 21 to 27. Current 9
                // gives 9 + 1 - 10 = 0, so indices 0 to 9.
                if ((nCurrentPage + 1) % 10 == 1)
                {
                    begin = nCurrentPage;
                    end = (begin + 10) < nAllPageCount ? (begin + 10) : nAllPageCount;
                }
                else
                {
                    begin = nCurrentPage + (10 - nCurrentPage % 10) - 10;
                    end = (begin + 10) < nAllPageCount ? (begin + 10) : nAllPageCount;
                }
            }
        }
        for (int p = begin; p < end; p++)
        {
            strHref = string.Format(strPageFormat, p);
            // The current page gets no onclick, so clicking it does nothing.
            if (nCurrentPage == p)
            {
                strTemp = string.Format("<a href=\"#@\" class=\"fa02\">{0}</a> ", p + 1);
            }
            else
            {
                strTemp = string.Format("<a href=\"#@\" class=\"fa01\" onclick=\"{0}\">{1}</a> ", strHref, p + 1);
            }
            pageHtml = pageHtml + strTemp;
        }

        // 下一页
        strHref = string.Format(strPageFormat, (nCurrentPage == nAllPageCount - 1 ? nCurrentPage : (nCurrentPage + (10 - nCurrentPage % 10))));
        // The > link targets the start of the next block, nCurrentPage + (10 - nCurrentPage % 10).
        // It is left out when that index is past the last page. Example: current 23 targets 30,
        // which is shown with 40 pages and hidden with 27.
        if ((nCurrentPage + (10 - nCurrentPage % 10)) > (nAllPageCount - 1))
        {
            strTemp = "";
        }
        else
        {
            strTemp = string.Format("<a href=\"#@\" class=\"fa01\" onclick=\"{0}\">></a> ", strHref);
        }
        pageHtml = pageHtml + strTemp;
        return pageHtml;
    }
}
