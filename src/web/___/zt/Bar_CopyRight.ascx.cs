using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

using System.Data.Common;

public partial class Bar_CopyRight : System.Web.UI.UserControl
{
    #region 页面加载
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    #endregion 页面加载
}
