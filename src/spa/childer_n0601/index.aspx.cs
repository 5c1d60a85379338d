/*
 * Binds two gift rankings on every load, postbacks included: kittygift and jiqimaogift each take
 * rank201105.giftgetAndsend with their own gift name and the mode "send".
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Tg_childer0601_index : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        this.kittygift.DataSource = rank201105.giftgetAndsend("kitty猫", "send");
        this.kittygift.DataBind();
        this.jiqimaogift.DataSource = rank201105.giftgetAndsend("机器猫", "send");
        this.jiqimaogift.DataBind();
    }
}
