/*
 * On first load, fetches the table from NewYear2011.GetChouJiangGaiLu and binds it to Repeater1
 * for display. The userid and uidx values set here are not read by the binding.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Common;

public partial class zt_NewYear2011_m_gailulist : System.Web.UI.Page
{
    private NewYear2011 ny2011 = null;
    private int uidx;
    private string userid;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Binding happens only on the first request. Postbacks rebuild the repeater from view
        // state rather than querying again.
        if (!Page.IsPostBack)
        {
            ny2011 = new NewYear2011();
            userid = MediaUtil.ReturnUserID();
            uidx = MediaUtil.ReturnMemberId();
            userid = "demo_user01";
            uidx = 22974828;
            DataTable dt = ny2011.GetChouJiangGaiLu();
            Repeater1.DataSource = dt;
            Repeater1.DataBind();
        }
    }
}
