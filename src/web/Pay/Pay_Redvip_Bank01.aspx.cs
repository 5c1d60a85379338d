/*
 * Builds the card-type choices for one bank once a bank and an amount are posted. Page_Load checks
 * that the member is signed in, copies the user id into the u_id input and reads the posted bankid
 * and moneyNum. It passes the zero-based bank index to ShowCardNO, which sets the urls image
 * address and fills the cardno list. It then records the payment purpose and type in session. The
 * bankname array and the ShowCardNO cases share the same order, so bank 1 in the form is element 0
 * of both.
 */
namespace ASP
{
    using System;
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
    
    
    
    public partial class Pay_Redvip_Bank01 : System.Web.UI.Page
    {
        /// <summary>
        /// Order matters here: index i names the same bank as case i in ShowCardNO, and the posted
        /// bankid is this index plus one.
        /// </summary>
        public string[] bankname = new string[] { "中国工商银行", "中国建设银行", "中国银行", "交通银行",
                    "中国农业银行", "招商银行", "广东发展银行", "民生银行",
                    "深圳发展银行","华夏银行", "兴业银行", "中国光大银行",
                    "邮政储蓄", "中信实业银行", "浦东发展银行","广州市商业银行",
                    "广州市农村信用社","深圳市农村信用合作联社","上海农村信用合作社"};        
        
        public int bank;
        /// <summary>
        /// This is the default image, and it is kept when ShowCardNO matches no case.
        /// </summary>
        public string urls ="http://img.bankicons.example/images/bank/gongshang.gif";
        
        public string userid="";
        /// <summary>
        /// Stays 0 if moneyNum is missing or is not a whole number.
        /// </summary>
        public int money=0;

		#region DataControls

		protected Bar_TopMyCenter Header1;
		protected System.Web.UI.HtmlControls.HtmlInputText u_id;
		protected System.Web.UI.HtmlControls.HtmlSelect cardno;
		protected System.Web.UI.HtmlControls.HtmlInputHidden moneyNum;
        protected System.Web.UI.HtmlControls.HtmlInputHidden bankid;
		protected Bar_CopyRight copyright ;
			
		#endregion
        
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return ((System.Web.Profile.DefaultProfile)(this.Context.Profile)); }
        }
        protected ASP.global_asax ApplicationInstance
        {
            get { return ((ASP.global_asax)(this.Context.ApplicationInstance)); }
        }
        
        protected void Page_Load(object sender, System.EventArgs e)
        {

				this.Header1.Attributes.Add("TabIndex", "4");

				this.userid=Common.MediaUtil.ReturnUserID();
				int id = MediaUtil.ReturnMemberId();
				if (userid!="" && id!=0)
				{
				}
				else
				{
					// Response.Redirect ends the response, so an anonymous visitor never reaches
					// the form parsing or the session writes below.
					Response.Redirect("/loginpage.aspx?sourceurl=" + System.Web.HttpContext.Current.Request.Url.PathAndQuery);
				}
				this.u_id.Value=this.userid;
				
				// Both values are read inside one try. If bankid cannot be parsed, money is never
				// read and both keep their defaults. A missing field converts to 0 without
				// throwing.
				try 
				{bank= Convert.ToInt32(Request.Form["bankid"]);
					money=Convert.ToInt32(Request.Form["moneyNum"]);
				}
				catch
				{}
				// The form value is one-based, so bankid 1 becomes case 0. A missing or bad bankid
				// leaves bank at 0, which gives -1; that matches no case, so urls keeps its
				// default and cardno stays empty.
				ShowCardNO(bank-1);
				//银行类银币支付
				Session["paycontent"] = "vip升级";
				// These session values are written on every load by a signed-in member, whether or
				// not a bank was chosen.
				Session["paytype"] = "3";

        }
		   
		  /// <summary>
		  /// Sets urls and appends options to cardno for a bank index from 0 to 18. It only adds
		  /// items and never clears the list. Several options share the same value, so the posted
		  /// value alone does not always tell which text was picked.
		  /// </summary>
		  public void ShowCardNO(int bankno)
		  {
			switch (bankno)
			{
				case 0:
					urls="http://img.bankicons.example/images/bank/gongshang.gif";  //gongshang
					this.cardno.Items.Add(new ListItem( "网上银行签约客户(全国范围)", "00018" ));
					this.cardno.Items.Add(new ListItem( "工行手机支付(仅限工行手机签约客户)", "00026" ));
					break;
				case 1:
					urls="http://img.bankicons.example/images/bank/jianshe.gif";  //jianshe
					this.cardno.Items.Add(new ListItem( "网上银行签约客户(上海地区)", "00003" ));
					this.cardno.Items.Add(new ListItem( "网上银行签约客户(广西地区)", "00020" ));
					this.cardno.Items.Add(new ListItem( "网上银行签约客户(北京地区)", "00024" ));
					this.cardno.Items.Add(new ListItem( "网上银行签约客户(黑龙江地区)", "00012" ));
					// This option shares its value with the first option of this case, so both
					// post the same code.
					this.cardno.Items.Add(new ListItem( "网上银行签约客户(其他地区)", "00003" ));
					break;
				case 2:
					urls="http://img.bankicons.example/images/bank/cbank.gif";
					this.cardno.Items.Add(new ListItem( "中国银行信用卡用户(上海地区)", "00030" ));
					this.cardno.Items.Add(new ListItem( "中国银行借记卡用户(上海地区)", "00030" ));
					this.cardno.Items.Add(new ListItem( "长城信用卡用户(广州地区)", "00011" ));
					this.cardno.Items.Add(new ListItem( "长城借记卡用户(广州地区)", "00011" ));
					this.cardno.Items.Add(new ListItem( "长城信用卡用户(海南地区)", "00007" ));
					this.cardno.Items.Add(new ListItem( "长城借记卡用户(深圳地区)", "00011" ));
					this.cardno.Items.Add(new ListItem( "鹏城卡(深圳地区)", "00011" ));
					break;
				case 3:
					urls="http://img.bankicons.example/images/bank/jiaotong.gif";
					this.cardno.Items.Add(new ListItem( "太平洋信用卡用户(广州地区)", "00011" ));
					this.cardno.Items.Add(new ListItem( "太平洋借记卡用户(广州地区)", "00011" ));
					this.cardno.Items.Add(new ListItem( "太平洋信用卡用户(海南地区)", "00007" ));
					this.cardno.Items.Add(new ListItem( "太平洋借记卡用户(海南地区)", "00007" ));
					this.cardno.Items.Add(new ListItem( "太平洋借记卡用户(深圳地区)", "00030" ));
					this.cardno.Items.Add(new ListItem( "太平洋借记卡用户(上海地区)", "00011" ));

					break;
				case 4:
					urls="http://img.bankicons.example/images/bank/nongye.gif";
					this.cardno.Items.Add(new ListItem( "网上银行签约客户(全国范围)", "00017" ));

					break;
				case 5:
					urls="http://img.bankicons.example/images/bank/zhaoshang.gif";
					this.cardno.Items.Add(new ListItem( "支付卡(全国范围)", "00021" ));
					this.cardno.Items.Add(new ListItem( "一卡通(全国范围)", "00021" ));
					this.cardno.Items.Add(new ListItem( "信用卡(全国范围)", "00021" ));
					break;
				case 6:
					urls="http://img.bankicons.example/images/bank/guangfa.gif";
					this.cardno.Items.Add(new ListItem( "广发信用卡用户", "00011" ));
					this.cardno.Items.Add(new ListItem( "广发借记卡用户", "00011" ));
					break;
				case 7:
					urls="http://img.bankicons.example/images/bank/minsheng.gif";
					this.cardno.Items.Add(new ListItem( "民生卡(全国范围)", "00013" ));
					break;
				case 8:
					urls="http://img.bankicons.example/images/bank/shenfa.gif";
					this.cardno.Items.Add(new ListItem( "发展卡支付(全国范围)", "00023" ));
					break;

				case 9:
					urls="http://img.bankicons.example/images/bank/huaxia.gif";
					this.cardno.Items.Add(new ListItem( "华夏借记卡(全国范围)", "00011" ));
					break;

				case 10:
					urls="http://img.bankicons.example/images/bank/xingye.gif";
					this.cardno.Items.Add(new ListItem( "在线兴业(全国范围)", "00016" ));
					break;

				case 11:
					urls="http://img.bankicons.example/images/bank/guangda.gif";
					this.cardno.Items.Add(new ListItem( "阳光借记卡(全国范围)", "00030" ));
					break;

				case 12:
					urls="http://img.bankicons.example/images/bank/zhongguoyouzheng.gif";
					this.cardno.Items.Add(new ListItem( "邮政绿卡(广州地区)", "00011" ));
					this.cardno.Items.Add(new ListItem( "邮政绿卡(海南地区)", "00007" ));
					break;

				case 13:
					urls="http://img.bankicons.example/images/bank/zhongxin.gif";
					this.cardno.Items.Add(new ListItem( "中信借记卡用户(全国范围)", "00011" ));
					break;
				case 14:
					urls="http://img.bankicons.example/images/bank/pufa.gif";
					this.cardno.Items.Add(new ListItem( "东方卡(广州地区)", "00030" ));
					break;
				case 15:
					urls="http://img.bankicons.example/images/bank/guangzhoushagnye.gif";
					this.cardno.Items.Add(new ListItem( "羊城借记卡用户(广州地区)", "00011" ));
					break;
				case 16:
					urls="http://img.bankicons.example/images/bank/guagnzhounongcun.gif";
					this.cardno.Items.Add(new ListItem( "储蓄卡(广州地区)", "00011" ));
					break;
				case 17:
					urls="http://img.bankicons.example/images/bank/shenzhennongcun.gif";
					this.cardno.Items.Add(new ListItem( "借记卡(深圳地区)", "00011" ));
					break;
				case 18:
					urls="http://img.bankicons.example/images/bank/shanghainongcun.gif";
					this.cardno.Items.Add(new ListItem( "上海地区", "00030" ));
					break;


			}
		}
    }
}
