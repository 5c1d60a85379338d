using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

public partial class Bar_TopMyCenter : System.Web.UI.UserControl
{

    #region 属性
    protected string nickname;
    protected string userType;
    protected string strUserIdx;
    protected string bill;
    protected string loginState;
    protected string log;
    public string TabIndex
    {
        get { return Attributes["TabIndex"] == null ? "" : Attributes["TabIndex"]; }
        set { Attributes.Add("TabIndex", value); }
    }
    #endregion 属性

    #region 页面加载
    protected void Page_Load(object sender, EventArgs e)
    {
        BindData();
        
    }
    #endregion 页面加载

    #region 私有方法
    /// <summary>
    /// 绑定数据
    /// </summary>
    private void BindData()
    {
        strUserIdx = Common.MediaUtil.ReturnUserID();
        int MemberID = Common.MediaUtil.ReturnMemberId();

        if (strUserIdx != "" && strUserIdx.Length > 0 && MemberID != 0)
        {
            DataTable dt = Facade.MemeberSystem.MemberInfo(MemberID);
            
            switch (Convert.ToInt16(dt.Rows[0]["level"]))
            {
                case 100:
                    log = "icon_xunguan.gif";
                    break;
                case 90:
                    log = "icon_vip.gif";
                    break;
                case 80:
                    log = "icon_daili.gif";
                    break;
                default:
                    log = "normal.gif";
                    break;
            }

            userType = "";
            nickname = dt.Rows[0]["nickname"].ToString();
            strUserIdx = "(" + MemberID + ")";
            bill = dt.Rows[0]["ownbill"].ToString();
            loginState = "退出";
        }
        else
        {
            strUserIdx = "";
            userType = "";
            nickname = "";
            bill = "";
            loginState = "登录";
         
        }


    }
    #endregion 私有方法

}
