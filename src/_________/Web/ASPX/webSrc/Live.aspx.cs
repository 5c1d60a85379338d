/*
 * Renders a live room page. It validates the roomid query value and loads the room's row through a
 * one-minute cache. A missing room or roomtype 3 leads to a redirect; otherwise the row fills the
 * protected fields the markup reads, including a script object literal in pagedata. It then binds
 * the room's record table and builds this room's gift rank list from a weekly rank table shared by
 * every room. The member, record and rank tables go through setCache, and GetCookie runs last to
 * give a guestInfo cookie to visitors with neither a login nor a guest identity.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Facade;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Common;
using System.Web.SessionState;
using System.Text;
using System.Configuration;

public partial class Live : System.Web.UI.Page, IRequiresSessionState
{
    protected DataTable dtRoomInfo;
    protected DataTable dtMemberInfo;
    protected int roomidx = 0;
    protected string chatServer = "";
    protected string videoServer = "";
    protected string pubchat = "0";
    protected string danmu = "0";
    protected string bgimg = "";
    protected string pagedata = "";
    protected string stateImg = "";
    protected string vWidth = "";
    protected string vHeight = "";
    protected string vQuality = "";
    public int useridx = 0;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a roomid value, roomidx stays 0 and room 0 is looked up. The regex allows 1 to
        // 10 digits with no leading zero, and the long comparison rejects ten-digit values above
        // int.MaxValue: "2147483648" is redirected, while "2147483647" parses.
        if (Request.QueryString["roomid"] != null)
        {
            string str = Request.QueryString["roomid"];
            Regex r = new Regex("^[1-9]\\d{0,9}$");

            if (r.IsMatch(str) && long.Parse(str) <= int.MaxValue)
            {
                roomidx = Convert.ToInt32(Request.QueryString["roomid"]);
            }
            else
            {
                Response.Redirect("/record.aspx");
            }
        }

        // Room rows are cached per room for one minute with absolute expiry, so a changed row can
        // be served for up to a minute.
        if (Cache["live_dtRoomInfo_" + roomidx] == null)
        {
            Cache.Insert("live_dtRoomInfo_" + roomidx, RoomSystem.GetRoomInfoByIdx(roomidx), null, DateTime.Now.AddMinutes(1), System.Web.Caching.Cache.NoSlidingExpiration);
        }

        dtRoomInfo = (DataTable)Cache["live_dtRoomInfo_" + roomidx];

        // An empty table means no room has this idx; passing true ends the response, so nothing
        // below reads Rows[0].
        if (dtRoomInfo.Rows.Count < 1)
        {
            //do to other room.
            Response.Write("<script type='text/javascript>alert('房间不存在，到别的房间看看吧！');</script>'");
            Response.Redirect("/record.aspx", true);
        }

        DataRow row = dtRoomInfo.Rows[0];
        // roomtype is compared as text; the value 3 sends the visitor to /3/{roomidx} and ends the
        // response.
        if (row["roomtype"].ToString() == "3")
        {
            Response.Redirect("/3/" + roomidx, true);
            //直播房间跳转到三方直播地址
        }
        else
        {
            //直播房间系统 2012年9月14日14:22:00
            chatServer = row["chatServer"].ToString();

            // The chatServer column holds ';'-separated addresses. The chatserv setting picks one:
            // exactly "0" takes the first, and any other value, or a missing setting, takes the
            // second, which needs at least two entries. For "a;b" with setting "0", chatServer
            // becomes "a".
            string[] chatservs = chatServer.Split(';');
            string main = ConfigurationSettings.AppSettings.Get("chatserv");
            if (main == "0")
            {
                //normal chat service
                chatServer = chatservs[0];
            }
            else
            {
                //new backup server
                chatServer = chatservs[1];
            }

            // is_state must hold an int; a positive value picks the image named after that number,
            // and 0 or less leaves stateImg empty.
            int state = (int)row["is_state"];
            if (state > 0)
            {
                stateImg = "<img alt='' src='http://static.example/images/activities1/" + state + ".png' />";
            }

            //更新房间字段pubchat danmu bgimage,并保存到json中
            pubchat = row["pubchat"] == DBNull.Value ? "0" : row["pubchat"].ToString();
            danmu = row["danmu"] == DBNull.Value ? "0" : row["danmu"].ToString();
            bgimg = row["bgimage"] == DBNull.Value ? "" : row["bgimage"].ToString();
            // These three are not null-checked; DBNull.ToString() gives an empty string, which the
            // defaults below catch.
            vWidth = row["vWidth"].ToString();
            vHeight = row["vHeight"].ToString();
            vQuality = row["vQuality"].ToString();
            // pagedata is a JavaScript object literal, not strict JSON: keys are unquoted and
            // strings are single-quoted. Empty size or quality text falls back to 320, 240 and 10,
            // giving e.g. vWidth:320.
            StringBuilder json = new StringBuilder();
            json.Append("{");
            json.AppendFormat("tm:'{0}',", DateTime.Now.Ticks.ToString());
            json.AppendFormat("roomidx:'{0}',", roomidx.ToString());
            json.AppendFormat("chat:'{0}',", chatServer);
            json.AppendFormat("vWidth:{0},", vWidth.Length > 0 ? vWidth : "320");
            json.AppendFormat("vHeight:{0},", vHeight.Length > 0 ? vHeight : "240");
            json.AppendFormat("vQuality:{0}", vQuality.Length > 0 ? vQuality : "10");
            json.Append("}");


            pagedata = json.ToString();
        }

        //房间主持人信息
        if (Cache["live_dtMemberInfo_" + roomidx] == null)
        {
            // setCache gives member and record tables a ten-minute lifetime, longer than the room
            // row's one minute.
            setCache("live_dtMemberInfo_" + roomidx, MemeberSystem.MemberInfo(roomidx));
        }
        dtMemberInfo = (DataTable)Cache["live_dtMemberInfo_" + roomidx];

        //历史饭角
        if (Cache["live_dtRecord_" + roomidx] == null)
        {
            setCache("live_dtRecord_" + roomidx, MemeberSystem.RecordByIdx(roomidx));
        }
        DataTable dtRecord = (DataTable)Cache["live_dtRecord_" + roomidx];

        rptRecord.DataSource = dtRecord;
        rptRecord.DataBind();

        //英雄榜
        DataTable dt = new DataTable();
        // One key holds the rank for all rooms, so it is built once and filtered per room below;
        // the new DataTable above is always replaced.
        if (Cache["live_dtWeeklyGiftRank"] == null)
        {
            dt = InteractiveSystem.GiftWeekRank();

            // Name and picture are filled by matching gift_id in the gift catalogue with
            // DataTable.Select; a gift_id with no catalogue row gets empty strings.
            DataColumn giftname = new DataColumn("giftname");
            dt.Columns.Add(giftname);
            DataColumn giftpic = new DataColumn("giftpic");
            dt.Columns.Add(giftpic);
            DataTable tempGift = InteractiveSystem.GetGift();
            foreach (DataRow dr in dt.Rows)
            {
                string _where = string.Format("gift_id={0}", dr["gift_id"].ToString());
                DataRow[] dr1 = tempGift.Select(_where);
                if (dr1.Length > 0)
                {
                    dr["giftname"] = dr1[0]["gift_name"];
                    dr["giftpic"] = dr1[0]["pic_url"];
                }
                else
                {
                    dr["giftname"] = "";
                    dr["giftpic"] = "";
                }
            }
            setCache("live_dtWeeklyGiftRank", dt);
        }

        dt = (DataTable)Cache["live_dtWeeklyGiftRank"];
        // A null cache read and an empty rank table both show the placeholder.
        if (dt == null || dt.Rows.Count == 0)
        {
            ulGiftList.InnerHtml = "<li>暂无礼物排行！</li>";
        }
        else
        {
            // Only rows whose toidx equals this room are shown, sorted by gift_id; each image's
            // alt text joins gift name and rank.
            DataRow[] drs = dt.Select("toidx=" + roomidx, "gift_id");
            StringBuilder sb = new StringBuilder();
            if (drs.Length > 0)
            {
                for (int i = 0; i < drs.Length; i++)
                {
                    sb.Append("<li><img width=\"14\" height=\"15\" alt=\"" + drs[i]["giftname"].ToString() + "，第" + drs[i]["rank"].ToString() + "名\" src=\"" + drs[i]["giftpic"].ToString() + "\" />第" + drs[i]["rank"].ToString() + "名</li>");
                }
            }
            else
            {
                sb.Append("<li>暂无礼物排行！</li>");
            }
            ulGiftList.InnerHtml = sb.ToString();
        }

        //以下获取右上角用户信息相关代码
        //获取用户信息，把id保存到控件
        useridx = Common.MediaUtil.ReturnMemberId();

        GetCookie();
    }

    /// <summary>
    /// Inserts only when the key is absent, so an existing entry keeps its original ten-minute
    /// absolute expiry.
    /// </summary>
    private void setCache(string cacheName, DataTable sourceData)
    {
        if (Cache[cacheName] == null)
        {
            Cache.Insert(cacheName, sourceData, null, DateTime.Now.AddMinutes(10), System.Web.Caching.Cache.NoSlidingExpiration);
        }
    }

    /// <summary>
    /// Resolves the visitor in order: logged-in user, then guest, then new guest, where an empty id
    /// or an idx of 0 counts as absent. Only the last case writes anything, and only without a
    /// guestInfo cookie: it stores a generated visitor name and a guest idx for seven days.
    /// </summary>
    private void GetCookie()
    {
        string userid = Common.MediaUtil.ReturnUserID();
        int userIdx = Common.MediaUtil.ReturnMemberId();
        string strUserIdx = userIdx.ToString();
        string pwd = Common.MediaUtil.ReturnUserPwd();
        if (userid == "" || strUserIdx == "0")
        {
            userid = Common.MediaUtil.ReturnGuestID();
            userIdx = Common.MediaUtil.ReturnGuestIdx();
            strUserIdx = userIdx.ToString();
            if (userid != "" && strUserIdx != "0")
            {
                pwd = "";
            }
            else
            {
                if (Request.Cookies["guestInfo"] == null)
                {
                    HttpCookie cook = new HttpCookie("guestInfo");
                    userid = MediaUtil.getVistorName(0);
                    cook.Values["userid"] = userid;
                    userIdx = MemeberSystem.GetGusetIdx();
                    strUserIdx = userIdx.ToString();
                    cook.Values["guestidx"] = strUserIdx;
                    cook.Expires = DateTime.Now.AddDays(7);
                    Response.Cookies.Add(cook);
                }
            }
        }
    }
}
