/*
 * Shows a recorded live session chosen by the liveid query value. BindData finds the room owner
 * for that id and loads the room, the recording URL, the owner's advance and record lists, and a
 * weekly gift ranking with gift names and pictures added. A missing liveid or owner, or a missing
 * room, sends the visitor back to record.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class RecordVideo : System.Web.UI.Page
{
    protected DataTable dtRoomInfo = new DataTable();
    protected DataTable dtMemberInfo;
    protected int roomidx = 0;
    protected string liveid;
    protected string liveUrl;

    protected void Page_Load(object sender, EventArgs e)
    {
        BindData();

    }

    private void BindData()
    {
        liveid = "";

        // Response.Redirect ends the request here, so the lines below only run when liveid is
        // present.
        if (Request.QueryString["liveid"] == null)
            Response.Redirect("record.aspx");

        liveid = Request.QueryString["liveid"];

        dtMemberInfo = Facade.RoomSystem.GetOwnerInfoByLiveId(liveid);
        if (!(dtMemberInfo.Rows.Count > 0))
            Response.Redirect("record.aspx");

        // The owner row's idx is the key for the room, advance, record and gift rank queries
        // below.
        int idx = Convert.ToInt32(dtMemberInfo.Rows[0]["idx"]);
        roomidx = idx;
        dtRoomInfo = Facade.RoomSystem.GetRoomInfoByIdx(idx);

        if (dtRoomInfo.Rows.Count < 1)
        {
            // 根据房间id，无法获得房间信息
            Response.Write("<script type='text/javascript>alert('房间不存在，到别的房间看看吧！');</script>'");
            Response.Redirect("record.aspx");
        }

        DataTable dtLiveUrl = new DataTable();
        dtLiveUrl = Facade.RoomSystem.GetRecordLiveUrl(liveid);
        // If no recording row is found, liveUrl is set to an empty string rather than left null.
        if (dtLiveUrl.Rows.Count > 0)
            liveUrl = dtLiveUrl.Rows[0]["live_url"].ToString();
        else
            liveUrl = "";


        DataTable dtAdvance = new DataTable();
        dtAdvance = Facade.MemeberSystem.AdvanceByIdx(idx);
        rptAdvance.DataSource = dtAdvance;
        rptAdvance.DataBind();

        DataTable dtRecord = new DataTable();
        dtRecord = Facade.MemeberSystem.RecordByIdx(idx);
        rptRecord.DataSource = dtRecord;
        rptRecord.DataBind();

        DataTable dtWeeklyGiftRank = new DataTable();
        dtWeeklyGiftRank = Facade.InteractiveSystem.WeeklyRankByIdx(idx);
        DataTable dtGiftInfo = new DataTable();
        dtGiftInfo = Facade.InteractiveSystem.GetGift();

        string filterTerm = "";
        DataColumn dtColumn = new DataColumn("giftname");
        dtWeeklyGiftRank.Columns.Add(dtColumn);
        DataColumn dtColumn2 = new DataColumn("giftpic");
        dtWeeklyGiftRank.Columns.Add(dtColumn2);

        foreach (DataRow dr in dtWeeklyGiftRank.Rows)
        {
            // The id goes into the filter unquoted; a gift_id with no row in the gift table makes
            // taking [0] throw.
            filterTerm = string.Format("gift_id={0}", dr["gift_id"].ToString());
            dr["giftname"] = dtGiftInfo.Select(filterTerm)[0]["gift_name"];
            dr["giftpic"] = dtGiftInfo.Select(filterTerm)[0]["pic_url"];
        }

        rptGiftRank.DataSource = dtWeeklyGiftRank;
        rptGiftRank.DataBind();
    }
}
