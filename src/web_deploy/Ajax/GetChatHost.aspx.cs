/*
 * Returns the chat server of the room named by the roomidx query value, as a small single-quoted
 * object. The host is empty when no room row is found.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Facade;

public partial class Ajax_GetChatHost : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        GetHostAdd();
    }

    private void GetHostAdd()
    {
        string roomIdx = "";
        DataTable dt = new DataTable();
        string strhost = "";

        StringBuilder SB = new StringBuilder();
        if (Request.QueryString["roomidx"] != null)
            roomIdx = Request.QueryString["roomidx"];

        // Without roomidx the id stays an empty string, which Convert.ToInt32 rejects with a
        // FormatException.
        dt = RoomSystem.GetRoomInfoByIdx(Convert.ToInt32(roomIdx));
        if (dt.Rows.Count > 0)
            strhost = dt.Rows[0]["chatServer"].ToString();

        SB.Append("{");
        SB.AppendFormat("'chatHost':'{0}'", strhost);
        SB.Append("}");
        Response.Write(SB.ToString());
    }
}
