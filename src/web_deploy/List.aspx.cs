/*
 * Builds a listing page from three cached query results: daily and weekly gift rankings bound to
 * two repeaters, and live statistics copied into per-type count and popularity arrays. Page_Load
 * only calls GetData. GetData first copies the sourceUrl, type and keyword query values into
 * fields; without them the defaults "0" and "" stay. It then fills each cache entry on a miss
 * before reading it back. Rankings are held for five minutes through setCache and the live
 * statistics for one minute, all under keys prefixed "list_".
 */
using System;
using System.Data;
using System.Collections.Generic;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Facade;


public partial class List : System.Web.UI.Page
{
    /// <summary>
    /// Slot 0 holds the total from the first statistics table. Slots 1 to 6 are filled by the type
    /// column of the second table, so a type value outside 0 to 6 throws.
    /// </summary>
    protected int[] liveCount = new int[7];
    protected int[] sumPopularity = new int[7];

    protected string livetype = "0";
    protected string searchString = "";

    protected string sourceUrl = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        GetData();
    }

    private void GetData()
    {

        if (Request.QueryString["sourceUrl"] != null)
            sourceUrl = Request.QueryString["sourceUrl"];

        if (Request.QueryString["type"] != null)
            livetype = Request.QueryString["type"];

        if (Request.QueryString["keyword"] != null)
            searchString = Request.QueryString["keyword"];
        
        if (Cache["list_dtGiftDailyRank"] == null)
            setCache("dtGiftDailyRank",InteractiveSystem.GiftDailyRank());
        DataTable dt = (DataTable)Cache["list_dtGiftDailyRank"];

        rptDailyRank.DataSource = dt;
        rptDailyRank.DataBind();

        if (Cache["list_dtGiftWeeklyRank"] == null)
            setCache("dtGiftWeeklyRank", InteractiveSystem.GiftWeeklyRank());
        DataTable dt2 = (DataTable)Cache["list_dtGiftWeeklyRank"];

        rptWeeklyRank.DataSource = dt2;
        rptWeeklyRank.DataBind();

        DataSet ds = new DataSet();
        if (Cache["list_dsLiveStat"] == null)
        {
            Cache.Insert("list_dsLiveStat", InteractiveSystem.LiveStat(), null, DateTime.Now.AddMinutes(1), System.Web.Caching.Cache.NoSlidingExpiration);
        }
            
        ds = (DataSet)Cache["list_dsLiveStat"];

        // Both tables are needed; with fewer, every slot keeps its zero value.
        if (ds.Tables.Count > 1)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                liveCount[0] = Convert.ToInt32(ds.Tables[0].Rows[0]["liveCount"]);
                sumPopularity[0] = Convert.ToInt32(ds.Tables[0].Rows[0]["sumPopularity"]);
            }
            
            foreach (DataRow dr in ds.Tables[1].Rows)
            {
                liveCount[Convert.ToInt16(dr["type"])] = Convert.ToInt32(dr["liveCount"]);
                sumPopularity[Convert.ToInt16(dr["type"])] = Convert.ToInt32(dr["sumPopularity"]);
            }
        }
    }

    private void setCache(string cacheName, DataTable sourceData)
    {

        // Adds the same "list_" prefix that GetData reads with, e.g. "dtGiftDailyRank" becomes
        // "list_dtGiftDailyRank". An entry already present is left as is, and a new one expires
        // five minutes after insertion however often it is read.
        string key = "list_" + cacheName;
        if (Cache[key] == null)
        {
            Cache.Insert(key, sourceData, null, DateTime.Now.AddMinutes(5), System.Web.Caching.Cache.NoSlidingExpiration);
        }
    }
}
