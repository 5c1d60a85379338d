/*
 * Submits a room application for the signed-in member from the request values and writes a success
 * or failure message.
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
public partial class Ajax_room_apply : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        
        int useridx = Convert.ToInt32( Request["idx"] );
        string realname= Request["realname"].ToString();
        string roomname = Request["roomname"].ToString();
        string phone = Request["phone"].ToString();
        long qq = Convert.ToInt64( Request["QQ"] );
        int netType = int.Parse(Request["nettype"]);
        bool b = false;
        // Because of short-circuit evaluation, RoomApply runs only when idx is nonzero and equals
        // the current member id; only a positive return counts as success.
        if (useridx != 0 && useridx == Common.MediaUtil.ReturnMemberId() && RoomSystem.RoomApply(useridx, realname, roomname, phone, qq, netType) > 0)
            b = true;
        if (b)
            Response.Write("成功");
        else
            Response.Write("操作失败");
	}
}
