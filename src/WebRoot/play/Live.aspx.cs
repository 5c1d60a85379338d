/*
 * Renders the play page for rooms of type "3". It redirects when the room number is malformed, the
 * room has no row, or the room has another type. Otherwise it exposes chat settings and a pagedata
 * literal for the markup. A logged-in member's visit is recorded with InsertRoomTrack. Member
 * info, the room's records and a weekly gift ranking, enriched with gift names and pictures, are
 * cached per room for ten minutes and bound to the repeaters.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Text.RegularExpressions;
using Common;
public class play_Live : System.Web.UI.Page
{
    protected Repeater rptGiftRank;
    protected Repeater rptRecord;
    protected Bar_CopyRight copyright;
    protected DataTable dtRoomInfo;
    protected DataTable dtMemberInfo;
    protected int roomidx = 0;
    protected string chatServer = "";
    protected string videoServer = "";
    protected string pubchat = "0";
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
            Regex reg = new Regex(@"^[1-9]\d{0,9}$");
            // This is the same rule as on the other live page: 1 to 10 digits, no leading zero,
            // and at most int.MaxValue. An absent parameter leaves roomidx at 0, but a malformed
            // value redirects to /record.aspx.
            if (reg.IsMatch(checkroom) && long.Parse(checkroom) <= int.MaxValue)
            {
                this.roomidx = Convert.ToInt32(Request.QueryString["roomid"]);
            }
            else
            {
                Response.Redirect("/record.aspx");
            }
        }
        if (Cache["live_dtRoomInfo_" + roomidx] == null)
        {
            Cache.Insert("live_dtRoomInfo_" + roomidx, Facade.RoomSystem.GetRoomInfoByIdx(roomidx), null, DateTime.Now.AddMinutes(1), System.Web.Caching.Cache.NoSlidingExpiration);
        }
        this.dtRoomInfo = (DataTable)Cache["live_dtRoomInfo_" + roomidx];
        if (dtRoomInfo.Rows.Count < 1)
        {
            Response.Write("<script type='text/javascript>alert('房间不存在，到别的房间看看吧！');</script>'");
            // Passing true ends the response, so the code below runs only when a room row exists.
            Response.Redirect("/record.aspx",true);
        }
        DataRow dr = dtRoomInfo.Rows[0];
        if (dr["roomtype"].ToString() != "3")
        {
            // Rooms of any other type are sent to the path made of the bare room number.
            Response.Redirect("/" + roomidx,true);
        }
        chatServer = dtRoomInfo.Rows[0]["chatServer"].ToString();
        String[] chats = chatServer.Split(';');
        // chatServer must contain a ';' so that chats[1] exists whenever chatserv is not "0".
        string chatserv = ConfigurationSettings.AppSettings["chatserv"].ToString();

        if (chatserv == "0")
        {
            chatServer = chats[0];
        }
        else
        {
            chatServer = chats[1];
        }
        pubchat = dr["pubchat"] == DBNull.Value ? "0" : dr["pubchat"].ToString();
        bgimg = dr["bgimage"] == DBNull.Value ? "" : dr["bgimage"].ToString();
        GetCookie();
        StringBuilder sb = new StringBuilder();
        sb.Append("{");
        sb.AppendFormat("tm:'{0}',", DateTime.Now.Ticks.ToString());
        sb.AppendFormat("roomidx:'{0}',", roomidx.ToString());
        sb.AppendFormat("chat:'{0}'", chatServer);
        sb.Append("}");
        pagedata = sb.ToString();

        string uID = Common.MediaUtil.ReturnUserID();
        int mID = Common.MediaUtil.ReturnMemberId();

        // Only a visitor with both a user id and a nonzero member index gets a track entry, so
        // guests are skipped.
        if (uID != "" && mID != 0)
        {
            Facade.MemeberSystem.InsertRoomTrack(mID, roomidx);
        }
        GetCookie();
        if (Cache["live_dtMemberInfo_" + roomidx] == null)
        {
            setCache("live_dtMemberInfo_" + roomidx, Facade.MemeberSystem.MemberInfo(roomidx));
        }

        dtMemberInfo = (DataTable)Cache["live_dtMemberInfo_" + roomidx];

        if (Cache["live_dtRecord_" + roomidx] == null)
        {
            setCache("live_dtRecord_" + roomidx, Facade.MemeberSystem.RecordByIdx(roomidx));
        }

        DataTable dtRecord = (DataTable)Cache["live_dtRecord_" + roomidx];
        rptRecord.DataSource = dtRecord;
        rptRecord.DataBind();

        //最新礼物排行获取
        DataTable DTGiftRank = new DataTable();
        // The ranking is built once per cache lifetime. Two text columns are added and then filled
        // from the full gift table.
        if (Cache["live_dtWeeklyGiftRank_" + roomidx] == null)
        {
            DTGiftRank = Facade.InteractiveSystem.WeeklyRankByIdx(roomidx);

            DataTable DTGift = Facade.InteractiveSystem.GetGift();
            //添加2个列
            DataColumn dc = new DataColumn("giftname");
            DTGiftRank.Columns.Add(dc);

            DataColumn dc1 = new DataColumn("giftpic");
            DTGiftRank.Columns.Add(dc1);


            foreach (DataRow cdr in DTGiftRank.Rows)
            {
                // DataTable.Select with a filter such as gift_id=5 returns the matching rows, and
                // the first match supplies the name and picture. Every ranked gift_id must
                // therefore exist in the gift table, or indexing [0] throws.
                string giftid = string.Format("gift_id={0}", cdr["gift_id"].ToString());
                cdr["giftname"] = DTGift.Select(giftid)[0]["gift_name"];
                cdr["giftpic"] = DTGift.Select(giftid)[0]["pic_url"];
            }

            setCache("live_dtWeeklyGiftRank_" + roomidx, DTGiftRank);
        }

        DTGiftRank = (DataTable)Cache["live_dtWeeklyGiftRank_" + roomidx];
        rptGiftRank.DataSource = DTGiftRank;
        rptGiftRank.DataBind();
    }

    /// <summary>
    /// Inserts only when the key is absent, with a ten-minute absolute expiry. Callers read the
    /// entry back from Cache right after calling this.
    /// </summary>
    private void setCache(string cacheName, DataTable sourceData)
    {
        if (Cache[cacheName] == null)
        {
            Cache.Insert(cacheName, sourceData, null, DateTime.Now.AddMinutes(10), System.Web.Caching.Cache.NoSlidingExpiration);
        }
    }
    /// <summary>
    /// Follows the same guest fallback as the baidu live page, but with one extra step when no
    /// login is present.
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

            // Dating L_info to yesterday makes the browser drop it, and removing it from
            // Request.Cookies hides it from later reads in this request.
            Response.Cookies["L_info"].Expires = DateTime.Now.AddDays(-1);
            Request.Cookies.Remove("L_info");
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
