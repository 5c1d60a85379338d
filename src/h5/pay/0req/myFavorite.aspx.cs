/*
 * Shows the signed-in member's room favorites one page at a time and builds the pager markup under
 * the list. Page_Load reads a zero-based page index from the query string and binds that page from
 * MemeberSystem.RoomFavoriteList to the repeater. It turns the returned record count into a page
 * count and passes that to GetButtonStatus, which fills PageCode. Visitors without both a user id
 * and a member id are redirected to the site root. showType turns a status value into an image
 * tag.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using Facade;

public partial class myFavorite : System.Web.UI.Page
{
    /// <summary>
    /// 每页显示数量
    /// </summary>
    protected int PageSize = 10;
    
    /// <summary>
    /// Holds the pager HTML that Page_Load builds; it stays empty when the visitor is redirected.
    /// </summary>
    protected string PageCode = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        TopMyCenter1.Attributes.Add("TabIndex", "2");
        int pageIndex = 0;
        short index;
        // The query value is zero-based and parsed as a short, so a missing, non-numeric or
        // out-of-range value leaves page 0. Negative values are not rejected.
        if (Request.QueryString["pageindex"] != null && short.TryParse(Request.QueryString["pageindex"], out index)) pageIndex = index;

        string userid = Common.MediaUtil.ReturnUserID();
        int usermemberid = Common.MediaUtil.ReturnMemberId();
        // Both values must be set; if either is missing, the page redirects instead of loading
        // data.
        if (userid != "" && usermemberid != 0)
        {
            int recordCount =  0;
            rptRoomFavorite.DataSource = MemeberSystem.RoomFavoriteList(usermemberid, pageIndex, PageSize, out recordCount);
            rptRoomFavorite.DataBind();
            int pageCount;
            // Rounds the page count up: 23 records with PageSize 10 gives 3 pages, 20 gives 2, and
            // 0 records gives 0 pages.
            if (recordCount % PageSize == 0)
            {
                pageCount = recordCount / PageSize;
            }
            else
            {
                pageCount = (recordCount / PageSize) + 1;
            }
            // Adds one to the zero-based index to get the one-based current page that
            // GetButtonStatus expects.
            PageCode = GetButtonStatus(pageCount, recordCount, ( pageIndex + 1 ));       
        }
        else
        {
            Response.Redirect("/");
        }

    }
    /// <summary>
    /// Curpage is one-based, but every link's pageindex is zero-based. Each link therefore puts
    /// page minus one in the query and the page itself in its title and text.
    /// </summary>
    public static string GetButtonStatus(int pageCount, int recordCount,int Curpage)
    {
       string str = string.Empty;
       StringBuilder stringBuilder = new StringBuilder();
       if (Curpage == 1)
       {
           //首页,上一页
           stringBuilder.Append("<span class=\"noPage\">首页</span>&nbsp; ");
           stringBuilder.Append("<span class=\"noPage\">上一页</span>&nbsp; ");
       }
       else
       {
           //首页,上一页
           stringBuilder.Append("<a href=\"myFavorite.aspx?pageindex=0\" title=\"转至第1页\" class=\"a1\">首页</a>&nbsp;");
           // For Curpage 4 this links to pageindex=2 with the title for page 3.
           stringBuilder.AppendFormat("<a href=\"myFavorite.aspx?pageindex={0}\" title=\"转至第{1}页\" class=\"a1\">上一页</a>&nbsp;", Curpage-1-1, Curpage-1);
       }      
       // With nine pages or fewer, every page is listed and no window is needed.
       if (pageCount <= 9)
       {
           //10页内
           for (int i = 1; i <= pageCount; i++)
           {
               if (i == Curpage)
               {
                   stringBuilder.AppendFormat("<span class=\"curPage\" data-key=\"1\">{0}</span>&nbsp;", i);
               }
               else
               {
                   stringBuilder.AppendFormat("<a href=\"myFavorite.aspx?pageindex={0}\" title=\"转至第{1}页\">{1}</a>&nbsp;", i-1, i); 
               }
           }
       }
       else
       {
           //超过10页
           if (Curpage <= 5)
           {
               //前10页
               for (int i = 1; i <= 9; i++)
               {
                   // A current page of 5 or less shows the fixed window of pages 1 to 9.
                   if (i == Curpage)
                   {
                       stringBuilder.AppendFormat("<span class=\"curPage\" data-key=\"1\">{0}</span>&nbsp;", i);
                   }
                   else
                   {
                       stringBuilder.AppendFormat("<a href=\"myFavorite.aspx?pageindex={0}\" title=\"转至第{1}页\">{1}</a>&nbsp;", i-1, i); 
                   }
               }
           }
           else if (Curpage > (pageCount - 5))
           {
               //后10页
               for (int i = 1; i <= 9; i++)
               {
                   // Near the end, the window holds the last nine pages: pageCount 20 and Curpage
                   // 17 give pages 12 to 20.
                   if ((pageCount - 9 + i) == Curpage)
                   {
                       stringBuilder.AppendFormat("<span class=\"curPage\" data-key=\"1\">{0}</span>&nbsp;", (pageCount - 9 + i));
                   }
                   else
                   {
                       stringBuilder.AppendFormat("<a href=\"myFavorite.aspx?pageindex={0}\" title=\"转至第{1}页\">{1}</a>&nbsp;", (pageCount - 9 + i -1), (pageCount - 9 + i )); 
                   }
               }
           }
           else
           {
               //当前页前后5页
               for (int i = 1; i <= 9; i++)
               {
                   // Otherwise the window centres on the current page: Curpage 8 gives pages 4 to
                   // 12.
                   if ((Curpage - 5 + i) == Curpage)
                   {
                       stringBuilder.AppendFormat("<span class=\"curPage\" data-key=\"1\">{0}</span>&nbsp;", (Curpage - 5 + i));
                   }
                   else
                   {
                       stringBuilder.AppendFormat("<a href=\"myFavorite.aspx?pageindex={0}\" title=\"转至第{1}页\">{1}</a>&nbsp;", (Curpage -5+ i -1 ), (Curpage - 5 + i)); 
                   }
               }
           }
       }

       // With no records, pageCount is 0 and Curpage is 1, so next and last are shown disabled.
       if (Curpage >= pageCount)
       {
           //下页,末页
           stringBuilder.Append("<span class=\"noPage\">下一页</span> &nbsp;");
           stringBuilder.Append("<span class=\"noPage\">末页</span> &nbsp; ");
       }
       else
       {
           //下页,末页
           stringBuilder.AppendFormat("<a href=\"myFavorite.aspx?pageindex={0}\" title=\"转至第{1}页\" class=\"a1\">下一页</a> &nbsp;", Curpage, Curpage + 1);
            // The last link points at the final zero-based index: pageCount 20 gives pageindex=19.
            stringBuilder.AppendFormat("<a href=\"myFavorite.aspx?pageindex={0}\" title=\"转至第{1}页\" class=\"a1\">末页</a> &nbsp;", pageCount-1, pageCount);
       }
       return stringBuilder.ToString();
    }

    /// <summary>
    /// 显示 启用/禁用
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public string showType(object obj)
    {
        string strReturn = string.Empty;
        // A null value gives an empty string. The text "0" gets the normal title, and any other
        // value gets the closing title.
        if (obj != null)
        {
            if (obj.ToString() == "0")
               strReturn = " <img src=\"http://sr.ok.jalvabex.com.cn/images/virtue.png\" alt=\"正常\" title=\"正常\"  />";
            else
               strReturn = " <img src=\"http://sr.ok.jalvabex.com.cn/images/virtue.png\" alt=\"关闭中...\" title=\"关闭中...\"  />";            
        }
        return strReturn;
    }

}
