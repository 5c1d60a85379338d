/*
 * Runs MemeberSystem.Search with the "keyword" query value, or an empty string when it is absent;
 * nothing from the returned table is written to the response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.SessionState;
using Facade;

public partial class Ajax_Search : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string keyword = "";
        if (Request.QueryString["keyword"] != null)
            keyword = Request.QueryString["keyword"];
       DataTable dtItemSource = MemeberSystem.Search(keyword);     
    }
}
