/*
 * Shows the signed-in member's nickname and binds four repeaters to that user's payment records
 * for all time, today, this week and this month. Visitors who are not signed in, or whose member
 * row is missing, are redirected to the site root.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class myPay : System.Web.UI.Page
{
    protected string nickname;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Passes "1" to the TopMyCenter1 control through its TabIndex attribute before the page
        // data is loaded.
        TopMyCenter1.Attributes.Add("TabIndex", "1");
        GetData();
    }

    private void GetData()
    {
        string userid = Common.MediaUtil.ReturnUserID();
        int memid = Common.MediaUtil.ReturnMemberId();
        if (userid != "" && memid != 0)
        {
            DataTable dt = Facade.MemeberSystem.MemberInfo(memid);
            // The redirect ends the response, so Rows[0] is read only when a row exists.
            if (dt.Rows.Count == 0) Response.Redirect("/");
            nickname = dt.Rows[0]["nickname"].ToString();

            // The payment queries take the user id string, while the nickname lookup uses the
            // numeric member id.
            rptAll.DataSource = Facade.MemeberSystem.MyPayAll(userid);
            rptAll.DataBind();

            rptToday.DataSource = Facade.MemeberSystem.MyPayToday(userid);
            rptToday.DataBind();

            rptWeek.DataSource = Facade.MemeberSystem.MyPayWeek(userid);
            rptWeek.DataBind();

            rptMonth.DataSource = Facade.MemeberSystem.MyPayMonth(userid);
            rptMonth.DataBind();
        }
        else
        {
            Response.Redirect("/");
            
        }


    }
}
