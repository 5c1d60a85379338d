/*
 * Adds a room to the signed-in member's favorites, using the roomid query value, and writes a
 * plain-text result message, or a login prompt when MediaUtil reports no user id or a member id of
 * 0.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.SessionState;
using Facade;
using Common;

public partial class Ajax_AddFavorite : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        int roomId = 0;
        // A missing roomid leaves roomId at 0, which is still passed to AddRoomFavorite.
        if (Request.QueryString["roomid"] != null)
            roomId = Convert.ToInt32(Request.QueryString["roomid"]);

        string userId = MediaUtil.ReturnUserID();
        int userIdx = MediaUtil.ReturnMemberId();
        if (userId != "" && userIdx != 0)
        {
            int msg = MemeberSystem.AddRoomFavorite(userIdx, roomId);
            // Convert.ToBoolean on an int treats any nonzero return as success.
            if (Convert.ToBoolean(msg))
                Response.Write("收藏成功");
            else
                Response.Write("没有被收藏");
        }
        else
            Response.Write("请先登录");
    }
}
