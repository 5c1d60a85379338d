using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Bar_TopLong : System.Web.UI.UserControl
{
	#region 页面加载
	protected void Page_Load(object sender, EventArgs e)
	{
	}
	#endregion 页面加载
}
