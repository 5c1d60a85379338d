/*
 * Calls RoomSystem.Danmu with the room idx and isPub and writes 1, but only when the caller is
 * signed in and idx equals their own member id; otherwise it writes 0.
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

public partial class Ajax_Room_Danmu : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        int roomIdx = int.Parse(Request["idx"].Trim());
        int userIdx = MediaUtil.ReturnMemberId();
        if (userIdx == 0 || roomIdx != userIdx)
        {
            Response.Write("0");
        }
        else
        {
            // isPub is read only after the owner check passes.
            int isPub = int.Parse(Request["isPub"].Trim());
            RoomSystem.Danmu(roomIdx, isPub);
            Response.Write("1");
        }
    }
}
