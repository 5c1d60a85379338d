/*
 * Shows a paged, date-filtered list of records for the signed-in member. Page_Load first resolves
 * the member through GetData, which either sets the userid field or redirects to the site root, so
 * no query runs for an anonymous visitor. On the first request the date boxes are filled from the
 * stime and etime query values, or from month-start and today defaults, and page 1 is loaded. The
 * search button, the pager and the return button then reuse those same boxes and
 * getMyLivingOnDetail.
 */
namespace ASP
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Web.Profile;
	using System.Web.Security;
	using System.Security.Cryptography;
	using Common;
	using Facade;
	using Wuqi.Webdiyer;

	/// <summary>
	///		myLivingOnDetail 的摘要说明。
	/// </summary>
    public partial class myLivingOnDetail : System.Web.UI.Page
    {
		protected Bar_TopMyCenter TopMyCenter1;
		protected string nickname;
		
		//前台每一页显示的记录数
		private int PageSize=20;

		#region DataControls

		protected System.Web.UI.WebControls.TextBox TextBox_from;
		protected System.Web.UI.WebControls.TextBox TextBox_to;
		protected System.Web.UI.WebControls.Button Button_Search;
		protected System.Web.UI.WebControls.Button Button_returon;
		protected System.Web.UI.WebControls.Repeater Repeater1;
		protected System.Web.UI.WebControls.Label Label_Msg;
		protected Wuqi.Webdiyer.AspNetPager AspNetPager1;

		protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected Bar_CopyRight CopyRight1;

		#endregion
		
        protected void Page_Load(object sender, System.EventArgs e)
        {
			// This runs on every request, postbacks included, because userid is a plain field that
			// is not kept between requests, and the click and pager handlers need it.
			GetData();
			if(!this.Page.IsPostBack)
			{
				string stime=Request.QueryString["stime"];
				if (stime!=null && stime.ToString()!="")
				{
					TextBox_from.Text=stime;
				}
				else
				{
					// The default range starts on the first day of the current month; any day in a
					// month gives that month's day 01.
					TextBox_from.Text=System.DateTime.Now.ToString("yyyy-MM-01");
				}

				string etime=Request.QueryString["etime"];
				if (etime!=null && etime.ToString()!="")
				{
					TextBox_to.Text=etime;
				}
				else
				{
					TextBox_to.Text=System.DateTime.Now.ToString("yyyy-MM-dd");
				}

				getMyLivingOnDetail(1);

			}
		}


		private string userid="";

		private void getMyLivingOnDetail(	int  page)
		{
			
			string fromtime=TextBox_from.Text;
			// The end date is pushed to the last second of that day so that records on the end
			// date itself fall inside the range.
			string totime=TextBox_to.Text+" 23:59:59";
			
			DataTable dt=Facade.MemeberSystem.MyLivingOnDetail(fromtime,totime,userid,page,PageSize);
			if (dt.Rows.Count>0)
			{
				// Rows holds only the requested page, while the total across all pages comes back
				// in the OutCount extended property and sets the pager's page count.
				AspNetPager1.RecordCount=int.Parse(dt.ExtendedProperties["OutCount"].ToString());
				Label_Msg.Text="";					
			}
			else
			{
				AspNetPager1.RecordCount=0;
				Label_Msg.Text="无详细记录";
			}
			AspNetPager1.CurrentPageIndex=page;
			AspNetPager1.PageSize=PageSize;

			Repeater1.DataSource=dt;
			Repeater1.DataBind();
		}

		/// <summary>
		/// 获取会员信息
		/// </summary>
		private void GetData()
		{
			string userid = MediaUtil.ReturnUserID();
			int uidx = MediaUtil.ReturnMemberId();
			if(userid!= "" && uidx!=0) 
			{
 				//得到会员的昵称
				DataTable dt= Facade.MemeberSystem.MemberInfo(uidx);
				// Only the first row is read, so the member lookup is expected to return exactly
				// one row for this id.
				nickname=dt.Rows[0]["nickname"].ToString();
				this.userid=uidx.ToString();
			}
			else
			{
				Response.Redirect("/");
			}
		}
		#region Web 窗体设计器生成的代码
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return ((System.Web.Profile.DefaultProfile)(this.Context.Profile)); }
        }
        protected ASP.global_asax ApplicationInstance
        {
            get { return ((ASP.global_asax)(this.Context.ApplicationInstance)); }
        }
		#endregion

		protected void Button1_Click1(object sender, System.EventArgs e)
		{
			if (TextBox_from.Text.Trim().Equals("") || TextBox_to.Text.Trim().Equals(""))
			{ 
				ClientScript.RegisterStartupScript(typeof(string), "Startup", "<script language='javascript'>alert('请输入开始时间和结束时间!');</script>");
			}
			else
				getMyLivingOnDetail(1);
		}

		protected void Button2_Click1(object sender, System.EventArgs e)
		{
			// The current date range travels back in the query string so that the summary page can
			// reopen with the same range.
			Response.Redirect("myLivingOn.aspx?stime="+TextBox_from.Text+"&etime="+TextBox_to.Text);
		}

		protected void AspNetPager1_PageChanged(object sender, System.EventArgs e)
		{
			getMyLivingOnDetail(AspNetPager1.CurrentPageIndex);
		}
}
}
