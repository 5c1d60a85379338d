/*
 * Page_Load only records the sourceUrl query value. The user id, password, validation and userlog
 * controls are not touched in this class.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class Tg_singcompition_index : System.Web.UI.Page
{
    protected HtmlInputText userid;
    protected HtmlInputPassword psw;
    protected HtmlInputText Validate;
    protected HtmlGenericControl userlog;

    protected string sourceUrl = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        
        // Without the key, sourceUrl keeps its initial empty string rather than null, and a
        // present value is kept exactly as sent.
        if (Request.QueryString["sourceUrl"] != null)
            sourceUrl = Request.QueryString["sourceUrl"];
       
    }
    /// <summary> 返回已登录用户的信息 </summary>
    new protected global::System.Web.Profile.DefaultProfile Profile
    {
        get
        { return (global::System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }
    /// <summary> 返回包含此页的应用程序实例 </summary>
    protected global::ASP.global_asax ApplicationInstance
    {
        get
        { return (global::ASP.global_asax)this.Context.ApplicationInstance; }
    }
}
