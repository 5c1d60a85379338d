using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

public partial class zt_NewYear2011_m_addGL : System.Web.UI.Page
{
    NewYear2011 ny2011 = new NewYear2011();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Binding only on first load keeps the chosen prize across the postback.
        if (!Page.IsPostBack)
        {
            DropDownList1.DataSource = ny2011.GetJiangPin();
            DropDownList1.DataValueField = "id";
            DropDownList1.DataTextField = "miaoshu";
            DropDownList1.DataBind();
            
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        try
        {
            int cuzi = Convert.ToInt32(DropDownList_cuizi.SelectedValue);//摧子ID
            // The probability text is passed on as typed, without parsing.
            string jiangpin = TextBox_gailu.Text;//概率

            int jpID = Convert.ToInt32(DropDownList1.SelectedValue);//奖品ID

            int result = ny2011.AddChouJiangGaiLu(cuzi, jiangpin, jpID);
            // Only a nonzero result alerts and redirects. A zero result leaves the page unchanged.
            if (result != 0)
            {
                ClientScript.RegisterStartupScript(this.Page.GetType(), "<script>", "<script>alert('添加成功！');window.location.href = 'gailulist.aspx';</script>");
            }
        }
        catch (Exception ex)
        {
            // Any failure, including a bad conversion, alerts generically and still returns to the
            // list.
            ClientScript.RegisterStartupScript(this.Page.GetType(), "<script>", "<script>alert('出错了。。。');window.location.href = 'gailulist.aspx';</script>");
        }

    }
}
