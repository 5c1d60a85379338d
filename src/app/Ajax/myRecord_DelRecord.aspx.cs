/*
 * Deletes a recorded live session by AJAX. For a signed-in member with a liveid query value, it
 * calls RoomSystem.DelRecord with the member id and liveid and writes a success text for a
 * positive result, a failure text otherwise. Without liveid nothing is written; without login a
 * not-logged-in text is written.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Facade;
using Common;
public partial class Ajax_myRecord_DelRecord : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        
        string loginId = MediaUtil.ReturnUserID();
        int userid = MediaUtil.ReturnMemberId();
        if (loginId != "" && userid != 0)
        {
            string liveid = "";
            int result = 0;
            if (Request.QueryString["liveid"] != null)
            {
                liveid = Request.QueryString["liveid"];
                result = RoomSystem.DelRecord(userid, liveid);
                if (result > 0) Response.Write("成功删除！");
                else
                    Response.Write("没有成功删除！");
            }
        }
        else Response.Write("未登录，不能删除！");
    }
}
