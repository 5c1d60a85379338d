/*
 * Lists the gifts a logged-in member has received between two dates and totals them. Page_Load
 * first resolves the member through GetData, which redirects to the site root when there is none,
 * and on the first load sets both date boxes to today. Button_Search_Click queries
 * MemeberSystem.getUserGiftInfo for that member and date range and binds the result.
 * Repeater1_ItemDataBound sums gift_num and total_pic over the rows into fields that the footer
 * then displays.
 */
namespace SHOW_CS
{
    using Common;
    using Facade;
    using System;
    using System.Data;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class myReceive : Page, IRequiresSessionState
    {
        private int coinsum = 0;
        private int giftnum = 0;
        protected string nickname;
        protected HtmlForm form1;
        protected Repeater Repeater1;
        protected TextBox TextBox_from;
        protected TextBox TextBox_to;
        protected Button Button_Search;
        protected Button Button_returon;
        protected Bar_TopMyCenter TopMyCenter1;
        protected Bar_CopyRight CopyRight1;
        /// <summary>
        /// GetData sets this on every request, postbacks included, before the search handler reads
        /// it. The page instance is new per request, so the value does not carry over.
        /// </summary>
        private int userToIdx = 0;

        protected void Button_returon_Click(object sender, EventArgs e)
        {
            base.Response.Write("abcdeft");
        }

        protected void Button_Search_Click(object sender, EventArgs e)
        {
            // The to-date gets " 23:59:59" appended so the whole last day is included. Both box
            // texts are passed on without parsing.
            this.Repeater1.DataSource = MemeberSystem.getUserGiftInfo(this.userToIdx, this.TextBox_from.Text, this.TextBox_to.Text + " 23:59:59");
            this.Repeater1.DataBind();
        }

        private void GetData()
        {
            string str = MediaUtil.ReturnUserID();
            int idx = MediaUtil.ReturnMemberId();
            if ((str != "") && (idx != 0))
            {
                DataTable table = MemeberSystem.MemberInfo(idx);
                this.nickname = table.Rows[0]["nickname"].ToString();
                this.userToIdx = idx;
            }
            else
            {
                base.Response.Redirect("/");
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            this.TopMyCenter1.Attributes.Add("TabIndex", "1");
            this.GetData();
            if (!base.Page.IsPostBack)
            {
                string text = DateTime.Now.ToString("yyyy-MM-dd");
                this.TextBox_from.Text = text;
                this.TextBox_to.Text = text;
            }
        }

        /// <summary>
        /// The footer is bound after all items, so the totals are complete when it writes them.
        /// int.Parse throws on empty or non-numeric column text.
        /// </summary>
        protected void Repeater1_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
            {
                DataRowView dataItem = (DataRowView)e.Item.DataItem;
                if (dataItem != null)
                {
                    this.giftnum += int.Parse(dataItem["gift_num"].ToString());
                    this.coinsum += int.Parse(dataItem["total_pic"].ToString());
                }
            }
            if (e.Item.ItemType == ListItemType.Footer)
            {
                Literal literal = (Literal)e.Item.FindControl("litNum");
                Literal literal2 = (Literal)e.Item.FindControl("litCoin");
                literal.Text = this.giftnum.ToString();
                literal2.Text = this.coinsum.ToString();
            }
        }
    }
}
