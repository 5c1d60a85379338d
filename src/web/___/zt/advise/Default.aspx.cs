using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

public partial class zt_advise_Default : System.Web.UI.Page
{

    private Advise ad = new Advise();

    #region 页面加载
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            GetData();
            BingList();
        }
    }
    #endregion

    #region 数据库操作
    private void GetData()
    {
        string nickname="游客";
        int memberId = Common.MediaUtil.ReturnMemberId();
        if (memberId != 0)
        {
            DataTable dtbMember = Facade.MemeberSystem.MemberInfo(memberId);
            nickname = dtbMember.Rows[0]["nickname"].ToString();
        }
        TextBox_Idx.Text = memberId.ToString();
        TextBox_nickName.Text = nickname;

    }

    private void BingList()
    {
        DataTable dt = ad.SelectAdviseType();
        if (dt.Rows.Count > 0)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DropDownList1.Items.Add(new ListItem(dt.Rows[i]["Type_Name"].ToString(), dt.Rows[i]["Sys_id"].ToString()));
            }
            DropDownList1.SelectedIndex = 0;
        }


    }

    #endregion

    #region 按钮事件
    protected void Button1_Click(object sender, EventArgs e)
    {
        string Content=TextBox_Content.Text;
        if (Content.Length < 5)
        {
            ClientScript.RegisterStartupScript(this.Page.GetType(), "", "<script> alert('内容要大于5个字哦..检查下吧!');</script>");
        }
        else
        {
            string validateNum = TextBox_validateNum.Text.Trim();
            if (Session["validateNum"]==null || Session["validateNum"].ToString().ToLower() != validateNum.ToLower())
            {
                ClientScript.RegisterStartupScript(this.Page.GetType(), "", "<script> alert('您的验证码好像写错了哦..检查下吧!');</script>");
            }
            else
            {
                string stype = DropDownList1.SelectedValue;
                string qq = TextBox_QQ.Text;
                string email = TextBox_Email.Text;
                string tel = TextBox_Tel.Text;
                string picurl=txt_pic_url.Value;
                int iResult=ad.InsertAdviseContent(int.Parse(stype),int.Parse(TextBox_Idx.Text),TextBox_nickName.Text,Content,qq,tel,email,picurl);
                if (iResult != 0)
                {
                    ClientScript.RegisterStartupScript(this.Page.GetType(), "", "<script type='text/javascript'> alert('提交成功! 非常感谢您!.');window.close();</script>");
                }
                else
                {
                    ClientScript.RegisterStartupScript(this.Page.GetType(), "", "<script> alert('提交失败! ');</script>");

                }
            }
        }
    }

    #endregion
}
