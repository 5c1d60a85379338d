/*
 * Updates a logged-in member's head picture. Page_Load builds an encrypted Sign from the user id
 * and member id. For a logged-in user it applies a "fileurl" query value through
 * SaveImageToServer; anyone else is redirected to the site root. SaveImages instead saves posted
 * files to disk and stores their relative path. Both update paths drop the cached member info so
 * the next read reloads it.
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
	using System.Text;
	using System.Security.Cryptography;
	using Common;
	using Facade;

	/// <summary>
	///		myModifyPic 的摘要说明。
	/// </summary>
	public partial class myModifyPic : System.Web.UI.Page
	{

		protected Bar_TopMyCenter TopMyCenter1;
		
		#region DataControls
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected Bar_CopyRight CopyRight1 ;
		#endregion

		protected string UserId;
		protected string Sign;
		protected int UserIdx;
		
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
			
			this.TopMyCenter1.Attributes.Add("TabIndex", "3");
			
			UserId=Common.MediaUtil.ReturnUserID();
			UserIdx=Common.MediaUtil.ReturnMemberId();
			// Sign is the encryption of "userid,memberid" and is computed before the login check,
			// so it is built even for redirected requests.
			Sign =Common.encrypttools.Encrypt(UserId+","+UserIdx,Common.encrypttools.myKey);

			if(UserId!= "" && UserIdx!=0)
			{
				if( Request.QueryString["fileurl"]!=null) SaveImageToServer(Request.QueryString["fileurl"]);
			}
			else
			{
				Response.Redirect("/");
			}			
		}
		
		private void SaveImageToServer(string fileUrl)
		{
			// A fileurl of "-1" is treated as a failed upload; only an alert is shown.
			if( fileUrl=="-1")
			{
				ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script>alert('修改未成功，请稍后再试！');</script>");
			}
			else
			{	
				Facade.MemeberSystem.UpdatePic(UserIdx,UserId,fileUrl);
				// The cached "memberinfo_" entry for this member is evicted so the new picture is
				// not hidden by stale data.
				if (Cache["memberinfo_"+UserIdx]!=null) Cache.Remove("memberinfo_"+UserIdx);
				ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script>alert('修改成功！');</script>");
			}
		}


		/// <summary>
		/// Loops over every posted file and skips entries with an empty name. Each file is saved
		/// under a date-based directory and written to the member record, with one alert per file.
		/// The method returns true regardless of results.
		/// </summary>
		private bool SaveImages()
		{
			
			HttpFileCollection files = HttpContext.Current.Request.Files;
			StringBuilder builder = new StringBuilder();
			builder.Append("上传的文件分别是：<hr color=red>");

			for (int i = 0; i < files.Count; i++) 
			{
				HttpPostedFile file = files[i];

				string fileName = System.IO.Path.GetFileName(file.FileName);
				if (fileName != "") 
				{
					string fileExtension = System.IO.Path.GetExtension(fileName);
					// The new name is the 12-hour time plus hundredths, keeping the original
					// extension. For example, 15:25:41.07 with ".jpg" gives "03254107.jpg".
					string newFileName =DateTime.Now.ToString("hhmmssff")+fileExtension;
					string photoPath = MediaUtil.CreatePhotoUpDir();//获得图片的存放目录地址「以日期格式创建）
					string fileServPath =MediaUtil.CreatePhotoPath(photoPath,newFileName);
					string path_file="headpic"+fileServPath;
					// The same relative path is used twice: prefixed with "headpic" it is stored
					// in the database, and under d:/webchat/headpic it is the location on disk.
					photoPath = "d:/webchat/headpic/" + photoPath;

					if (!System.IO.Directory.Exists(photoPath)) System.IO.Directory.CreateDirectory(photoPath);

					fileServPath ="d:/webchat/headpic" + fileServPath;

					file.SaveAs(fileServPath);
					int count=0;
					count=Facade.MemeberSystem.UpdatePic(UserIdx,UserId,path_file);
					if (Cache["memberinfo_"+UserIdx]!=null) Cache.Remove("memberinfo_"+UserIdx);
					// UpdatePic returning a positive count is taken as success.
					if (count>0)
						Response.Write("<script type='text/javascript'>alert('修改成功');</script>");
					else
						Response.Write("<script type='text/javascript'>alert('修改没有成功，请稍后再试');</script>");

				}
			}

			return true;
		}
	}
}
