/*
 * Prepares a live room page. It takes the room number from the query string and loads the room row
 * through a per-room cache. It then exposes the chat server, public chat, danmu and background
 * settings, plus a pagedata literal, for the markup's script. GetCookie runs on every load so that
 * a visitor without a login gets a guest identity cookie. Member info for the room is cached
 * separately and for longer.
 */
using System;
using System.Linq;
using System.Web;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;
using Common;
using System.Configuration;

public class App_baidu_live : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected DataTable dtRoomInfo;
    protected DataTable dtMemberInfo;
    protected int roomidx = 0;
    protected string chatServer = "";
    protected string videoServer = "";
    protected string pubchat = "0";
    protected string danmu = "0";
    protected string bgimg = "";
    protected string pagedata = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        GetData();
    }
    private void GetData()
    {
        //房间号
        if (Request.QueryString["roomid"] != null)
        {
            string checkroom = Request.QueryString["roomid"];
            // Only 1 to 10 digits without a leading zero pass, and the long comparison rejects
            // values such as 9999999999 that exceed int.MaxValue. Any other value leaves roomidx
            // at 0.
            Regex reg = new Regex(@"^[1-9]\d{0,9}$");
            if (reg.IsMatch(checkroom) && long.Parse(checkroom) <= int.MaxValue)
            {
                this.roomidx = Convert.ToInt32(Request.QueryString["roomid"]);
            }
        }

        if (Cache["live_dtRoomInfo_" + roomidx] == null)
        {
            // Room rows expire one minute after insertion regardless of use, so edits appear
            // within a minute while repeat hits skip the database.
            Cache.Insert("live_dtRoomInfo_" + roomidx, Facade.RoomSystem.GetRoomInfoByIdx(roomidx), null, DateTime.Now.AddMinutes(1), System.Web.Caching.Cache.NoSlidingExpiration);
        }
        GetCookie();

        this.dtRoomInfo = (DataTable)Cache["live_dtRoomInfo_" + roomidx];
        if (dtRoomInfo != null)
        {
            if (dtRoomInfo.Rows.Count > 0)
            {
                DataRow dr = dtRoomInfo.Rows[0];
                chatServer = dr["chatServer"].ToString();
                // The column must hold at least two entries separated by ';', because chats[1] is
                // read whenever the chatserv app setting is not "0"; "0" selects the first entry.
                String[] chats = chatServer.Split(';');
                string chatserv = ConfigurationManager.AppSettings["chatserv"].ToString();

                if (chatserv == "0")
                {
                    chatServer = chats[0];
                }
                else
                {
                    chatServer = chats[1];
                }
                pubchat = dr["pubchat"] == DBNull.Value ? "0" : dr["pubchat"].ToString();
                danmu = dr["danmu"] == DBNull.Value ? "0" : dr["danmu"].ToString();
                bgimg = dr["bgimage"] == DBNull.Value ? "" : dr["bgimage"].ToString();
                StringBuilder sb = new StringBuilder();
                sb.Append("{");
                // The tick count makes each rendered pagedata distinct. Single-quoted values make
                // the result a JavaScript object literal rather than strict JSON.
                sb.AppendFormat("tm:'{0}',", DateTime.Now.Ticks.ToString());
                sb.AppendFormat("roomidx:'{0}',", roomidx.ToString());
                sb.AppendFormat("chat:'{0}'", chatServer);
                sb.Append("}");
                pagedata = sb.ToString();

                if (Cache["live_dtMemberInfo_" + roomidx] == null)
                {
                    // Member info is kept for ten minutes, longer than the room row.
                    Cache.Insert("live_dtMemberInfo_" + roomidx, Facade.MemeberSystem.MemberInfo(roomidx), null, DateTime.Now.AddMinutes(10), System.Web.Caching.Cache.NoSlidingExpiration);
                }
                dtMemberInfo = (DataTable)Cache["live_dtMemberInfo_" + roomidx];
            }
            else
            {
                js.ShowMsg2(this.Page, "该房间不存在！");
            }
        }
        else
        {
            js.ShowMsg2(this.Page, "该房间不存在！");
        }



    }
    /// <summary>
    /// Disables caching of the response, then falls back from the logged-in identity to an existing
    /// guest identity. Only when neither exists and the request has no guestInfo cookie does it
    /// create a visitor name and a guest index from Facade.MemeberSystem.GetGusetIdx. These are
    /// stored in a guestInfo cookie that lasts seven days.
    /// </summary>
    private void GetCookie()
    {
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        string userid = Common.MediaUtil.ReturnUserID();
        int memidx = Common.MediaUtil.ReturnMemberId();
        String memidx_string = memidx.ToString();
        string password = Common.MediaUtil.ReturnUserPwd();

        if (userid == "" || memidx_string == "0")
        {
            userid = Common.MediaUtil.ReturnGuestID();
            memidx = Common.MediaUtil.ReturnGuestIdx();
            memidx_string = memidx.ToString();

            if (userid != "" && memidx_string != "0")
            {
                password = "";
            }
            else
            {
                if (Request.Cookies["guestInfo"] == null)
                {
                    System.Web.HttpCookie hc = new System.Web.HttpCookie("guestInfo");
                    userid = MediaUtil.getVistorName(0);
                    hc.Values["userid"] = userid;
                    memidx = Facade.MemeberSystem.GetGusetIdx();
                    memidx_string = memidx.ToString();
                    hc.Values["guestidx"] = memidx_string;
                    //过期时间
                    hc.Expires = DateTime.Now.AddDays(7);
                    Response.Cookies.Add(hc);
                }
            }
        }
    }
}
