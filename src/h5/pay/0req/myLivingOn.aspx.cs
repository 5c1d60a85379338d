/*
 * Lists the signed-in member's online records between two dates and totals the minutes. `GetData`
 * runs on every load; it redirects visitors who are not signed in to the root and loads the
 * nickname and member id. On the first load the date boxes take `stime` and `etime` from the query
 * string, or default to the first of the current month through today, and `SearchData` runs.
 * `Button1` searches again, `Button2` opens the detail page for the same range, and the repeater's
 * item handler adds up the minutes.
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
using Facade;

public partial class myLivingOn : System.Web.UI.Page
{
    protected string nickname;
    protected string userid;

    
    protected void Page_Load(object sender, EventArgs e)
    {
        TopMyCenter1.Attributes.Add("TabIndex", "1");
        GetData();

        if (!Page.IsPostBack)
        {
           
            string selectTimeFrom = Request.QueryString["stime"];
            if (selectTimeFrom != null && selectTimeFrom.ToString() != "")
            {
                TextBox_from.Text = selectTimeFrom;
            }
            else
            {
                TextBox_from.Text = DateTime.Now.ToString("yyyy-MM-01");
            }
            string selectTimeTo = Request.QueryString["etime"];
            if (selectTimeTo != null && selectTimeTo.ToString() != "")
            {
                TextBox_to.Text = selectTimeTo;
            }
            else {
                TextBox_to.Text = DateTime.Now.ToString("yyyy-MM-dd");
            }
            SearchData();
        }


    }

    private void GetData()
    {
        string userid = Common.MediaUtil.ReturnUserID();
        int usermemberid = Common.MediaUtil.ReturnMemberId();
        if (userid != "" && usermemberid != 0)
        {
            DataTable dtm = MemeberSystem.MemberInfo(usermemberid);
            // `MemberInfo` must return at least one row, or indexing row 0 throws.
            nickname = dtm.Rows[0]["nickname"].ToString();
            // The field `userid` holds the member id, not the value from `ReturnUserID`, and
            // `SearchData` passes it to the query.
            this.userid = usermemberid.ToString();
        }
        else
        {
            Response.Redirect("/");
        }
    }

    protected void Button1_Click(object sender, EventArgs e)
    { 
        SearchData();
    }

    private void SearchData()
    {
        if (TextBox_from.Text.Trim().Equals("") || TextBox_to.Text.Trim().Equals(""))
        {
            //提示 请输入开始 时间
            this.ClientScript.RegisterStartupScript(typeof(string), "Startup", "<script language='javascript'>alert('请输入开始时间跟结束时间!');</script>");
        }
        else
        {
            string from = TextBox_from.Text.Trim();
            // Appending "23:59:59" makes the range include the whole end day rather than stopping
            // at its midnight.
            string to = TextBox_to.Text.Trim() + " 23:59:59";
            DataTable dt = MemeberSystem.MyLivingOn(from, to, userid);
            // An empty result clears the repeater and shows a notice, so rows from an earlier
            // search do not stay visible.
            if (dt.Rows.Count == 0)
            {
                Label_Msg.Text = "你在该时间段内没有在线!";
                Repeater1.DataSource = null;
                Repeater1.DataBind();
            }
            else
            {
                Label_Msg.Text = "";
                Repeater1.DataSource = dt;
                Repeater1.DataBind();
            }
        }
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        if (TextBox_from.Text.Trim().Equals("") || TextBox_to.Text.Trim().Equals(""))
        {
            //提示 请输入开始 时间
            this.ClientScript.RegisterStartupScript(typeof(string), "Startup", "<script language='javascript'>alert('请输入开始时间跟结束时间!');</script>");
        }
        else {
            string from = TextBox_from.Text.Trim();
            string to = TextBox_to.Text.Trim();
            Response.Redirect("myLivingOnDetail.aspx?stime=" + from + "&etime=" + to);
        }
    }

    /// <summary>
    /// `SumOnline` starts at 0 for each request and grows with each bound item, so the total covers
    /// only the current search.
    /// </summary>
    private int SumOnline = 0;
    protected void Repeater1_ItemDataBound(object sender, RepeaterItemEventArgs e)
    {
        if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
        {
            DataRowView MyLine = (DataRowView)e.Item.DataItem;
            if (MyLine != null)
            {
                SumOnline += int.Parse(MyLine["LiveMinute"].ToString());
            }
        }
        // Runs for every item, including header and footer, so the label ends with the full total
        // after the last row; 135 minutes gives "合计:2小时15分钟".
        Label_Msg.Text = "合计:" + (SumOnline / 60) + "小时"+(SumOnline %60)+"分钟";
    }

}
