using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using com.bizconfig;

public partial class zt_Ajax_ClickStat : System.Web.UI.Page
{
	#region 页面加载
	protected void Page_Load(object sender, EventArgs e)
	{
        if (!this.Page.IsPostBack)
        { 
            int type;
            int ProID;
            int OtherID;

            if (int.TryParse(Request.QueryString["ty"], out type) && int.TryParse(Request.QueryString["so"], out ProID) && int.TryParse(Request.QueryString["po"], out OtherID))
            {
                AjaxClass.Click_update(type, ProID, OtherID);
            }
        }
	}
	#endregion 页面加载
}
