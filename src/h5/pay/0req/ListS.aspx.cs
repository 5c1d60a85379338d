/*
 * Gathers the data a live-list page renders. It reads `sourceUrl`, `type` and `keyword` from the
 * query string into protected fields, binds the daily and weekly gift rankings to two repeaters,
 * and fills per-type live counts and popularity sums from a statistics set. The rankings pass
 * through `setCache`, which keeps each table for five minutes. The statistics set is cached here
 * for one minute. Both caches use absolute expiry, so a page can show data up to that old.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Facade;
using System.Data.SqlClient;

public partial class ListS : System.Web.UI.Page
{
    
    protected void Page_Load(object sender, EventArgs e)
    {
                
        GetData();
    }

    private void GetData()
    {
        if (Request.QueryString["sourceUrl"] != null) sourceUrl = Request.QueryString["sourceUrl"];
        if (Request.QueryString["type"] != null) livetype = Request.QueryString["type"];
        if (Request.QueryString["keyword"] != null) searchString = Request.QueryString["keyword"];        
        DataTable dtGift = new DataTable();
        dtGift = InteractiveSystem.GetGift();

        DataTable dt_tmp_d = new DataTable();
        // The ranking query in the argument is evaluated before `setCache` runs, so it is called
        // on every load; its result is stored only when the cache entry is missing.
        dt_tmp_d = setCache("dtGiftDailyRank", InteractiveSystem.GiftDailyRank() );
        rptDailyRank.DataSource = dt_tmp_d;
        rptDailyRank.DataBind();

        DataTable dt_tmp_w = new DataTable();
        dt_tmp_w = setCache("dtGiftWeeklyRank", InteractiveSystem.GiftWeeklyRank());
        rptWeeklyRank.DataSource = dt_tmp_w;
        rptWeeklyRank.DataBind();

        DataSet ds_Rank = new DataSet();
           
        //所有type的统计数据
        if (Cache["list_dsLiveStat"] == null)
        {
            DataSet dsLiveStat = InteractiveSystem.LiveStat();   
            Cache.Insert("list_dsLiveStat", dsLiveStat, null, DateTime.Now.AddMinutes(1), System.Web.Caching.Cache.NoSlidingExpiration);
        }
        ds_Rank = (DataSet)Cache["list_dsLiveStat"];

        // Table 0 holds the all-type totals, which go into slot 0. Table 1 holds one row per type,
        // and its `type` value is used directly as the array index, so a type outside 0..6 would
        // throw `IndexOutOfRangeException`.
        if (ds_Rank.Tables.Count > 1)
        {
            if (ds_Rank.Tables[0].Rows.Count > 0)
            {
                liveCount[0] = Convert.ToInt32(ds_Rank.Tables[0].Rows[0]["liveCount"]);
                sumPopularity[0] = Convert.ToInt32(ds_Rank.Tables[0].Rows[0]["sumPopularity"]);
            }
            foreach(DataRow dr in ds_Rank.Tables[1].Rows)
            {
                liveCount[Convert.ToInt16(dr["type"])] = Convert.ToInt32(dr["liveCount"]);
                sumPopularity[Convert.ToInt16(dr["type"])] = Convert.ToInt32(dr["sumPopularity"]);
            }
        }
    }

    /// <summary>
    /// Prefixes the name with "list_" (for example "dtGiftDailyRank" becomes
    /// "list_dtGiftDailyRank"). It stores `sourceData` only when no entry exists under that key,
    /// then returns whatever table the cache holds.
    /// </summary>
    private DataTable setCache( string cacheName, DataTable sourceData ) {
        string s_cacheName = "list_";
        DataTable retData = new DataTable();
        s_cacheName += cacheName;
        if (Cache[s_cacheName] == null)
        {
            Cache.Insert(s_cacheName, sourceData, null, DateTime.Now.AddMinutes(5), System.Web.Caching.Cache.NoSlidingExpiration);
        }
        retData = (DataTable)Cache[s_cacheName];
        return retData;

    }
    /// <summary>
    /// Both arrays are indexed by live type, with slot 0 for the overall totals; types missing from
    /// the statistics keep the value 0.
    /// </summary>
    protected int[] liveCount=new int[7];
    protected int[] sumPopularity=new int[7];
    protected string livetype = "0";
    protected string searchString = "";
    protected string sourceUrl = "";
}
