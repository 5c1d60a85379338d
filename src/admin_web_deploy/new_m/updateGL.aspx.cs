/*
 * Edit form for one row of the GetChouJiangGaiLu table, with the row's values passed in the query
 * string. On first load the two dropdowns and the text box are preselected from those values. The
 * button writes the edited values back through UpdateChouJiangGaiLu.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


public partial class zt_NewYear2011_m_updateGL : System.Web.UI.Page
{
    private NewYear2011 ny2011 = new NewYear2011();
    private string id;
    protected void Page_Load(object sender, EventArgs e)
    {
        id = Request.QueryString["id"];
        string chui = Request.QueryString["chui"];
        string gl = Request.QueryString["gl"];
        string jpid = Request.QueryString["jpid"];
        // Response.Redirect(url) ends the response by default, so nothing below runs when id is
        // missing or empty.
        if (id=="" || id==null)
        {
            Response.Redirect("gailulist.aspx");
        }
        if (!Page.IsPostBack)
        {
            DataTable dt = ny2011.GetJiangPin();
            DropDownList1.DataSource = dt;
            DropDownList1.DataValueField = "id";
            DropDownList1.DataTextField = "miaoshu";
            DropDownList1.DataBind();
            // Each item is matched through dt.Rows[i], which relies on DataBind having created
            // exactly one item per row in the same order. If jpid matches no row, the first prize
            // stays selected.
            for (int i = 0; i < DropDownList1.Items.Count; i++)
            {
                if (jpid == dt.Rows[i]["id"].ToString())
                {
                    DropDownList1.SelectedIndex = i;
                    break;
                }
            }
            // There is no break here, so if several items share the value, the last match is the
            // one selected.
            for (int i = 0; i < DropDownList_cuizi.Items.Count; i++)
            {
                if (chui == DropDownList_cuizi.Items[i].Value.ToString())
                {
                    DropDownList_cuizi.SelectedIndex = i;
                }
            }
            TextBox_gailu.Text = gl; ;
            // The id is kept in a label so it survives postbacks through view state. Button1_Click
            // reads it from there, not from the query string.
            Label_id.Text = id;
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // Convert.ToInt32 throws FormatException for a non-numeric id or dropdown value. The
        // probability text is passed through unparsed.
        int r=ny2011.UpdateChouJiangGaiLu(Convert.ToInt32(Label_id.Text),Convert.ToInt32(DropDownList_cuizi.SelectedValue),TextBox_gailu.Text,Convert.ToInt32(DropDownList1.SelectedValue));
        // Only a non-zero result shows the alert and returns to the list. A zero result leaves the
        // form on screen with no message.
        if (r != 0)
        {
            ClientScript.RegisterStartupScript(Page.GetType(), "<script>", "<script>alert('更新成功！');window.location.href = 'gailulist.aspx';</script>");
        }
    }
}
