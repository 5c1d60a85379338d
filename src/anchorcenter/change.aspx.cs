/*
 * Shows the exchange page for a logged-in member. GetData loads the member's info and binds the
 * exchange log and item list repeaters. On a POST, ChangeGift then reads the order form and
 * submits it through OtherSystem.MeberExchangeGift, and the result comes back as a script alert.
 * GetData runs first, so a visitor without a login is redirected before any form field is read.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Common;

public partial class Change : System.Web.UI.Page
{
    /// <summary>
    /// GetData sets this to false on every request.
    /// </summary>
    protected bool isvideoapprove;

    protected System.Data.DataTable dtMemberInfo = new System.Data.DataTable();

    /// <summary>
    /// GetData fixes this at 5.
    /// </summary>
    protected int TaskRunNum = 0;

    private void GetData()
    {
        string loginid = MediaUtil.ReturnUserID();
        int UserId = MediaUtil.ReturnMemberId();
        // The page needs both a non-empty login id and a nonzero member id, and otherwise sends
        // the visitor to the login page with the current path and query as sourceurl.
        if (loginid != "" && UserId != 0)
        {
        }
        else
        {
            // The one-argument Response.Redirect ends the response, so the data loading below runs
            // only for logged-in members.
            Response.Redirect("/loginpage.aspx?sourceurl=" + System.Web.HttpContext.Current.Request.Url.PathAndQuery);
        }
        this.dtMemberInfo = Facade.MemeberSystem.MemberInfo(UserId);

        this.rptItemLog.DataSource = Facade.ExchangeSystem.GetExchangeItemLog();
        this.rptItemLog.DataBind();
        this.rptItemsList.DataSource = Facade.ExchangeSystem.GetExchangeItemsList();
        this.rptItemsList.DataBind();
        this.isvideoapprove = false;
        //任务数量
        this.TaskRunNum = 5;

    }
    protected void Page_Load(object sender, EventArgs e)
    {
        Header1.Attributes.Add("TabIndex", "5");
        GetData();
        // The form is handled after GetData, so a POST also rebinds both repeaters before the
        // exchange is attempted.
        if (Request.HttpMethod == "POST")
        {
            ChangeGift();
        }
    }
    private void ChangeGift()
    {
        // int.Parse throws on an empty or non-numeric totalScore, and a field missing from the
        // form makes ToString throw.
        int totalCoin = int.Parse(this.Page.Request.Form["totalScore"].ToString().Trim());
        string numid = this.Page.Request.Form["totalstrid"].ToString().Trim();
        string numname = this.Page.Request.Form["totalstrname"].ToString().Trim();
        string strName = this.Page.Request.Form["realname"].ToString().Trim();
        string strAddress = this.Page.Request.Form["address"].ToString().Trim();
        string strPhoneNum = this.Page.Request.Form["phoneNo"].ToString().Trim();
        string strQQ = this.Page.Request.Form["QQ"].ToString().Trim();

        string loginid = MediaUtil.ReturnUserID();
        int UserId = MediaUtil.ReturnMemberId();
        if (loginid != "" && loginid.Length > 0 && UserId != 0)
        {
        }
        else
        {
            Response.Redirect("/");
        }
        int qq;
        // A QQ value that is not a valid int quietly becomes 0 instead of failing the exchange.
        int.TryParse(strQQ, out qq);
        int result = Facade.OtherSystem.MeberExchangeGift(loginid, UserId, strAddress, strName, strPhoneNum, numid, numname, totalCoin, qq);
        // A result of 0 means not enough currency, and any other value counts as a submitted
        // request that reloads change.aspx with location.replace.
        if (result == 0)
        {
            this.Page.Response.Write("<script>alert('您的货币不够,请重新选择！');</script>");
        }
        else
        {
            this.Page.Response.Write("<script>alert('兑换申请成功！请等待审核！');location.replace('change.aspx');</script>");
        }

    }
}
