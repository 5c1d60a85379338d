// Stands in for Wuqi.Webdiyer.AspNetPager, the third-party pager control (not served on NuGet), with only the members the
// pages call: RecordCount, PageSize, CurrentPageIndex (from 1) and the PageChanged event. It shows a link per page that
// posts the page back (event argument: the page number).
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Wuqi.Webdiyer
{
    public class AspNetPager : WebControl, IPostBackEventHandler
    {
        public event EventHandler PageChanged;

        public int RecordCount { get { return (int)(ViewState["RecordCount"] ?? 0); } set { ViewState["RecordCount"] = value; } }
        public int PageSize { get { return (int)(ViewState["PageSize"] ?? 10); } set { ViewState["PageSize"] = value; } }
        public int CurrentPageIndex { get { return (int)(ViewState["CurrentPageIndex"] ?? 1); } set { ViewState["CurrentPageIndex"] = value; } }

        public void RaisePostBackEvent(string eventArgument)
        {
            CurrentPageIndex = int.Parse(eventArgument);
            if (PageChanged != null) PageChanged(this, EventArgs.Empty);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            int pages = (RecordCount + PageSize - 1) / PageSize;
            for (int i = 1; i <= pages; i++)
                writer.Write(i == CurrentPageIndex ? "<span>{1}</span> " : "<a href=\"{0}\">{1}</a> ",
                    Page.ClientScript.GetPostBackClientHyperlink(this, i.ToString(), true), i);
        }
    }
}
