/*
 * Loads the signed-in member's nickname and per-property record counts into protected fields for
 * the page markup. Visitors without a user ID or member index are redirected to the site root.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Common;
using System.Web.SessionState;
using Facade;

public partial class myRecord : System.Web.UI.Page, IRequiresSessionState
{
    protected string nickname;
    protected string publicNum;
    protected string privateNum;
    protected string feeNum;

    protected void Page_Load(object sender, EventArgs e)
    {
        TopMyCenter1.Attributes.Add("TabIndex", "0");
        GetData();
    }

    private void GetData()
    {
        // These defaults remain whenever a property has no stats row.
        nickname = "";
        publicNum = "0";
        privateNum = "0";
        feeNum = "0";
        string userID = MediaUtil.ReturnUserID();//取出userid
        int memberId = MediaUtil.ReturnMemberId();//取出用户Idx
        if (userID != "" && memberId != 0)
        {
            DataTable dt = MemeberSystem.MemberInfo(memberId);
            // Rows[0] throws if MemberInfo returns an empty table.
            nickname = dt.Rows[0]["nickname"].ToString();
            DataTable dt1 = MemeberSystem.RecordPropertyStat(memberId);
            // Properties 1, 2 and 3 feed the public, private and fee counts, each taken from the
            // first matching row's propertyCount.
            if (dt1.Select("property=1").Length > 0) publicNum = dt1.Select("property=1")[0]["propertyCount"].ToString();
            if (dt1.Select("property=2").Length > 0) privateNum = dt1.Select("property=2")[0]["propertyCount"].ToString();
            if (dt1.Select("property=3").Length > 0) feeNum = dt1.Select("property=3")[0]["propertyCount"].ToString();
        }
        else
        {
            Response.Redirect("/");
        }
    }
}
