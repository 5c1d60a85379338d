/*
 * Tells an AJAX caller whether a record has reached its finished state. It writes "1" when it has,
 * "2" when it has not, and "3" when the query values cannot be read. Query value "a" is the record
 * id and "b" chooses the lookup: "1" and "2" use two VipSystem state lookups, and "5" uses the
 * mobile payment step.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.SessionState;
using Facade;
using Common;

public partial class Ajax_Boolsucc : System.Web.UI.Page
{
    public string id = "";
    public string type = "";
    public string backinfo = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // A missing parameter makes ToString throw first, so control jumps to the catch
            // without setting the remaining fields.
            if (Request.QueryString["a"].ToString() != "" && Request.QueryString["a"].ToString() != null)
            {
                id = Request.QueryString["a"].ToString().Trim();
            }
            if (Request.QueryString["b"].ToString() != "" && Request.QueryString["b"].ToString() != null)
            {
                type = Request.QueryString["b"].ToString().Trim();
            }

        }
        catch
        {
            // Any exception leaves type empty, so no branch below runs and "3" is written; an
            // unknown "b" such as "4" writes an empty body instead.
            backinfo = "3";
        }
        // Each lookup has its own finished value: "2" for type 1, "4" for type 2 and step "2" for
        // type 5.
        if (type == "1")
        {
            string isstate = Facade.VipSystem.getipsinfostate(id);
            if (isstate == "2")
            {
                backinfo = "1";
            }
            else
            {
                backinfo = "2";
            }
        }
        else if (type == "2")
        {
            string isstate = Facade.VipSystem.getszxinfostate(id);
            if (isstate == "4")
            { backinfo = "1"; }
            else { backinfo = "2"; }
        }
        else if (type == "5")
        { //手机支付
            // A non-numeric id throws here, outside the try, so the request fails instead of
            // answering "3".
            string isstate = Facade.MobileSystem.GetMobPayStep(Convert.ToInt32(id));
            if (isstate == "2")
            {
                backinfo = "1";
            }
            else
            {
                backinfo = "2";
            }
        }
        Response.Write(backinfo);
    }

}
