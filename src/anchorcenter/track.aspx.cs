/*
 * Fills the live-track page. A signed-in member's room track list is bound to rptRoomTrack;
 * otherwise the request is redirected to the site root. Live statistics then fill two seven-slot
 * arrays: slot 0 takes the overall totals from the first table, and each row of the second table
 * writes its liveCount and sumPopularity into the slot named by its type column.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Facade;

public partial class Track : System.Web.UI.Page
{
    /// <summary>
    /// 分类直播统计，0 ,1 ,2 ,3, 4 ,5, 6  【全部数据，音乐，舞蹈。。】
    /// </summary>
    protected int[] liveCount=new int [7];
    /// <summary>
    /// Indexed like liveCount; a slot with no matching row stays 0.
    /// </summary>
    protected int[] sumPopularity=new int[7];
    #region 数据采集
    /// <summary>
    /// 得到页面填充数据
    /// </summary>
    private void GetData()
    {
        //添加直播轨迹
        string loginId = Common.MediaUtil.ReturnUserID();
        int userid = Common.MediaUtil.ReturnMemberId(); 
        if (loginId != "" && userid != 0)
        {
            this.rptRoomTrack.DataSource = MemeberSystem.RoomTrackList(userid);
            this.rptRoomTrack.DataBind();
        }
        else
        {
            Response.Redirect("/");
        }

        DataSet ds = InteractiveSystem.LiveStat();

        // Both tables are read only when at least two come back; otherwise every slot stays 0.
        if (ds.Tables.Count > 1)
        {
            if (ds.Tables[0].Rows.Count>0)
            {
                liveCount[0] = Convert.ToInt32( ds.Tables[0].Rows[0]["liveCount"]);
                sumPopularity[0] = Convert.ToInt32(ds.Tables[0].Rows[0]["sumPopularity"]);
            }
            foreach (DataRow dr in ds.Tables[1].Rows)
            {
                liveCount[Convert.ToInt32( dr["type"])] = Convert.ToInt32(dr["liveCount"]);
                sumPopularity[Convert.ToInt32(dr["type"])] = Convert.ToInt32(dr["sumPopularity"]);
            }

        }

    }
    #endregion
    protected void Page_Load(object sender, EventArgs e)
    {

        GetData();
    }
}
