using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using com.obsavik.biz.component.interactive;
using ValentinesDay2011;
using com.obsavik.biz.component.members;

public partial class zt_ValentinesDay2011_common_Default : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
