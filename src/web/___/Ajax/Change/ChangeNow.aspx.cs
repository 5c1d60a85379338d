using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

public partial class Ajax_Change_ChangeNow : System.Web.UI.Page
{
    #region 页面加载
    protected void Page_Load(object sender, EventArgs e)
    {
    }
    #endregion

    #region 鲜花兑换
    private void Change()
    {
        //不缓存 
        Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);

        System.String retvalue = "";
        System.String janjiretvalue = "";
        System.String lsretvalue = "";
        int abc = 0;
        System.String demoret = "";

        System.String time = "";
        System.String demo1 = "";
        System.String changeretvalue = "";
        System.String janjichangeretvalue = "";
    }
    #endregion
}
