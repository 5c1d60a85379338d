/*
 * Shows the success page for a mobile payment, looking up the order amount for the id query value
 * and keeping it in moneys.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class Mob_succmoney : System.Web.UI.Page
{
    protected Bar_Header Header1;
    protected Bar_CopyRight copyright;

    public string orderid = "";
    public string moneys = "";
    protected void Page_Load(object sender, EventArgs e)
    {


        orderid = Request["id"];


        // A missing or empty id goes to fail.aspx, and passing true ends the request so the lookup
        // below never runs for it.
        if (orderid == null || orderid.Length == 0)
        {

            Response.Redirect("fail.aspx", true);

        }

        // Convert.ToInt32 throws on a non-numeric id, and whatever returnmount gives back is kept
        // as text.
        moneys = Facade.MobileSystem.returnmount(Convert.ToInt32(orderid));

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
