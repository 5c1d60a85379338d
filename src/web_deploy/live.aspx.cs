/*
 * Renders a live room page chosen by the roomid query value, loading the room's info, member data,
 * advance and record lists and a weekly gift ranking into repeaters, each cached for ten minutes
 * under a key tied to the room. GetData runs the whole flow on load: it validates the room id,
 * fills tables through setCache, sets the Log fields for a logged-in member, then calls GetCookie
 * and builds the pagedata object literal. GetCookie disables response caching, expires the L_info
 * cookie for logged-in users and issues a guestInfo cookie to visitors without a guest identity.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Mail;
using System.Text.RegularExpressions;
public partial class liveD : System.Web.UI.Page
{
    protected DataTable dtRoomInfo = new DataTable();
    protected DataTable dtMemberInfo;

    /// <summary>
    /// Stays 0 when the request has no roomid value, so every lookup and cache key then uses room
    /// 0.
    /// </summary>
    protected int roomidx = 0;
    /// <summary>
    /// These Log fields stay empty unless a logged-in member's row is found.
    /// </summary>
    protected string LogPic = "";
    protected string LogNickName = "";
    protected string LogIdx = "";
    protected string LogBill = "";
    protected string tm = "";
    protected string chatServer = "";
    protected string videoServer = "";
    protected string pagedata = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        GetData();
    }

    private void GetData()
    {
        tm = DateTime.Now.Ticks.ToString();
        if (Request.QueryString["roomid"] != null)
        {
            string CheckValue = Request.QueryString["roomid"];
            // Accepts 1 to 10 digits with no leading zero; the long parse then rejects values such
            // as 9999999999 that exceed int.MaxValue before Convert.ToInt32 could overflow.
            Regex regex = new Regex("^[1-9]\\d{0,9}$");

            if (regex.IsMatch(CheckValue) && long.Parse(CheckValue) <= int.MaxValue)
            { roomidx = Convert.ToInt32(Request.QueryString["roomid"]); }
            else
            { Response.Redirect("record.aspx"); }
        }
        int idx = 0;
        idx = roomidx;

        // The facade query runs on every request because its result is the argument; setCache
        // stores only the first result within the ten-minute window.
        dtRoomInfo = setCache("dtRoomInfo", Facade.RoomSystem.GetRoomInfoByIdx(idx));

        if (dtRoomInfo.Rows.Count < 1)
        {
            // 根据房间id，无法获得房间信息
            Response.Write("<script type='text/javascript>alert('房间不存在，到别的房间看看吧！');</script>'");
            // Response.Redirect ends the response here, so Rows[0] below is reached only when the
            // room has a row.
            Response.Redirect("record.aspx");
        }

        Regex r = new Regex(@"[\d+|\.]+");
        chatServer = dtRoomInfo.Rows[0]["chatServer"].ToString();
        videoServer = dtRoomInfo.Rows[0]["videoServer"].ToString();
        videoServer = r.Match(videoServer).Value;
        chatServer = r.Match(chatServer).Value;




        dtMemberInfo = new DataTable();
        dtMemberInfo = setCache("dtMemberInfo", Facade.MemeberSystem.MemberInfo(idx));

        DataTable dtAdvance = new DataTable();
        // setCache appends the room id again, so room 5 gets the key "live_dtAdvance_5_5".
        dtAdvance = setCache("dtAdvance_" + roomidx.ToString(), Facade.MemeberSystem.AdvanceByIdx(idx));

        rptAdvance.DataSource = dtAdvance;
        rptAdvance.DataBind();

        DataTable dtRecord = new DataTable();
        dtRecord = setCache("dtRecord_" + roomidx.ToString(), Facade.MemeberSystem.RecordByIdx(idx));
        rptRecord.DataSource = dtRecord;
        rptRecord.DataBind();

        DataTable dtWeeklyGiftRank = new DataTable();
        DataTable dtGiftInfo = new DataTable();


        // This table is cached by hand because gift names and pictures are joined in before
        // storing; its key matches what setCache would build from "dtWeeklyGiftRank".
        if (Cache["live_" + "dtWeeklyGiftRank" + "_" + roomidx.ToString()] == null)
        {
            dtWeeklyGiftRank = Facade.InteractiveSystem.WeeklyRankByIdx(idx);
            dtGiftInfo = Facade.InteractiveSystem.GetGift();
            string filterTerm = "";
            DataColumn dtColumn = new DataColumn("giftname");
            dtWeeklyGiftRank.Columns.Add(dtColumn);
            DataColumn dtColumn2 = new DataColumn("giftpic");
            dtWeeklyGiftRank.Columns.Add(dtColumn2);

            foreach (DataRow dr in dtWeeklyGiftRank.Rows)
            {
                // A gift_id with no row in the gift table makes Select return an empty array, and
                // indexing [0] throws.
                filterTerm = string.Format("gift_id={0}", dr["gift_id"].ToString());
                dr["giftname"] = dtGiftInfo.Select(filterTerm)[0]["gift_name"];
                dr["giftpic"] = dtGiftInfo.Select(filterTerm)[0]["pic_url"];
            }
            Cache.Insert("live_" + "dtWeeklyGiftRank" + "_" + roomidx.ToString(), dtWeeklyGiftRank, null, DateTime.Now.AddMinutes(10), System.Web.Caching.Cache.NoSlidingExpiration);
        }

        dtWeeklyGiftRank = (DataTable)Cache["live_" + "dtWeeklyGiftRank" + "_" + roomidx.ToString()];

        rptGiftRank.DataSource = dtWeeklyGiftRank;
        rptGiftRank.DataBind();

        string uid = Common.MediaUtil.ReturnUserID();
        int memid = Common.MediaUtil.ReturnMemberId();
        // Only a signed-in member is tracked as a visitor of this room and has the Log fields
        // filled.
        if (uid != "" && uid.Length > 0 && memid != 0)
        {
            Facade.MemeberSystem.InsertRoomTrack(memid, idx);
            DataTable dt = Facade.MemeberSystem.MemberInfo(memid);

            if (dt.Rows.Count > 0)
            {
                LogBill = dt.Rows[0]["ownbill"].ToString();
                LogIdx = dt.Rows[0]["idx"].ToString();
                LogNickName = dt.Rows[0]["nickname"].ToString();

                if (Convert.ToInt32(dt.Rows[0]["isvip"]) == 0)
                {
                    //非VIP会员
                    LogPic = "normal.gif";
                }
                else
                {
                    // Level 100 and 80 have their own icons, levels 1 through 8 share the VIP
                    // icon, and any other VIP level falls back to normal.gif.
                    switch (Convert.ToInt16(dt.Rows[0]["level"]))
                    {
                        case 100:
                            LogPic = "icon_xunguan.gif";
                            break;
                        case 80:
                            LogPic = "icon_daili.gif";
                            break;

                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                            LogPic = "icon_vip1.gif";
                            break;
                        default:
                            LogPic = "normal.gif";
                            break;
                    }
                }

            }
        }

        GetCookie();

        StringBuilder sbResults = new StringBuilder();
        sbResults.Append("{");
        sbResults.AppendFormat("tm:'{0}',", tm);
        sbResults.AppendFormat("roomidx:'{0}',", roomidx.ToString());
        sbResults.AppendFormat("chat:'{0}'", chatServer);
        sbResults.Append("}");

        pagedata = sbResults.ToString();

    }




    #region onCache

    /// <summary>
    /// Builds the key "live_" + cacheName + "_" + roomidx and inserts sourceData only if that key
    /// is empty, with a fixed ten-minute expiry, then returns whatever the cache holds for the key.
    /// </summary>
    private DataTable setCache(string cacheName, DataTable sourceData)
    {
        string strKey = "live_";
        strKey += cacheName;
        strKey = strKey + "_" + roomidx.ToString();
        if (Cache[strKey] == null)
        {
            Cache.Insert(strKey, sourceData, null, DateTime.Now.AddMinutes(10), System.Web.Caching.Cache.NoSlidingExpiration);
        }
        return (DataTable)Cache[strKey];
    }

    #endregion

    private void GetCookie()
    {
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        string userid = Common.MediaUtil.ReturnUserID();
        int memid = Common.MediaUtil.ReturnMemberId();

        string midstr = memid.ToString();
        string pwd = Common.MediaUtil.ReturnUserPwd();


        // A signed-in user gets the L_info cookie expired and the request's cookie collection
        // cleared.
        if (userid != "" && midstr != "0")
        {
            Response.Cookies["L_info"].Expires = DateTime.Now.AddDays(-1);
            Request.Cookies.Clear();
        }

        userid = Common.MediaUtil.ReturnGuestID();
        memid = Common.MediaUtil.ReturnGuestIdx();
        midstr = memid.ToString();
        // An existing guest identity is kept; otherwise a new visitor name and a guest index from
        // the facade go into a guestInfo cookie that lasts seven days.
        if (userid != "" && midstr != "0")
        {
            pwd = "";
        }
        else
        {
            HttpCookie cookie = new HttpCookie("guestInfo");
            userid = Common.MediaUtil.getVistorName(0);
            cookie.Values["userid"] = userid;
            midstr = Facade.MemeberSystem.GetGusetIdx().ToString();
            cookie.Values["guestidx"] = midstr;
            cookie.Expires = DateTime.Now.AddDays(7);
            Response.Cookies.Add(cookie); //写入Cookie
        }
    }

}
