/*
 * Builds five ranking lists and binds each one to its repeater. The ASP.NET cache is used so that
 * cached tables are reused for ten minutes after insertion instead of being queried again. GetRank
 * loads the gift table first, because the weekly star and king lists look up each row's gift name
 * and picture in it and also set each row's avatar URL before caching. setCache stores tables
 * under "rank_" plus a name.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Rank_back : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        GetRank();
    }

    private void GetRank()
    {
        string filterTerm = "";
        DataTable dtGiftInfo = new DataTable();
        // The gift table is cached under its own key and feeds the lookups of both enriched lists
        // below.
        if (Cache["rank_" + "dtGiftInfo"] == null)
        {
            dtGiftInfo = Facade.InteractiveSystem.GetGift();
            setCache("dtGiftInfo", dtGiftInfo);
        }
        else
        {
            dtGiftInfo = (DataTable)Cache["rank_" + "dtGiftInfo"];
        }

        DataTable dtWeeklyStar = new DataTable();
        if (Cache["rank_" + "dtWeeklyStar"] == null)
        {
            dtWeeklyStar = Facade.RankSystem.WeeklyStarRank();
            // The two columns are added and filled before caching, so a cache hit returns rows
            // that already carry gift name, gift picture and full avatar URL.
            DataColumn dtColumn = new DataColumn("giftname");
            DataColumn dtColumn2 = new DataColumn("giftpic");
            dtWeeklyStar.Columns.Add(dtColumn);
            dtWeeklyStar.Columns.Add(dtColumn2);
            foreach (DataRow dr in dtWeeklyStar.Rows)
            {
                // The id is quoted in the filter; Select must find a matching gift, since taking
                // [0] of an empty result throws.
                filterTerm = string.Format("gift_id='{0}'", dr["gift_id"].ToString());
                dr["giftname"] = dtGiftInfo.Select(filterTerm)[0]["gift_name"];
                dr["giftpic"] = dtGiftInfo.Select(filterTerm)[0]["pic_url"];
                if (dr["picurl"].ToString().Length < 1)
                {
                    if (dr["sex"].ToString().Equals("1"))
                        dr["picurl"] = "http://static.example/images/male.png";
                    else
                        dr["picurl"] = "http://static.example/images/fmale.png";
                }
                else
                    dr["picurl"] = "http://" + dr["picurl"].ToString();
            }


            this.setCache("dtWeeklyStar", dtWeeklyStar);
        }
        else
        {
            dtWeeklyStar = (DataTable)Cache["rank_" + "dtWeeklyStar"];
        }
        rptWeeklyStar.DataSource = dtWeeklyStar;
        rptWeeklyStar.DataBind();

        DataTable dtKing = new DataTable();
        if (Cache["rank_" + "dtKing"] == null)
        {
            dtKing = Facade.RankSystem.KingRank();
            DataColumn dtColumn = new DataColumn("giftname");
            DataColumn dtColumn2 = new DataColumn("giftpic");
            dtKing.Columns.Add(dtColumn);
            dtKing.Columns.Add(dtColumn2);
            foreach (DataRow dr in dtKing.Rows)
            {
                filterTerm = string.Format("gift_id='{0}'", dr["gift_id"].ToString());
                dr["giftname"] = dtGiftInfo.Select(filterTerm)[0]["gift_name"];
                dr["giftpic"] = dtGiftInfo.Select(filterTerm)[0]["pic_url"];
                if (dr["picurl"].ToString().Length < 1)
                {
                    if (dr["sex"].ToString().Equals("1"))
                        dr["picurl"] = "http://static.example/images/male.png";
                    else
                        dr["picurl"] = "http://static.example/images/fmale.png";
                }
                else
                    dr["picurl"] = "http://" + dr["picurl"].ToString();
            }
            this.setCache("dtKing", dtKing);
        }
        else
        {
            dtKing = (DataTable)Cache["rank_" + "dtKing"];
        }
        rptKing.DataSource = dtKing;
        rptKing.DataBind();

        DataTable dtRoom = new DataTable();
        if (Cache["rank_" + "dtRoom"] == null)
        {
            // The room, consume and gifts lists are bound as the Facade returns them, with no
            // added columns.
            dtRoom = Facade.RankSystem.RoomRank();
            this.setCache("dtRoom", dtRoom);
        }
        else
        {
            dtRoom = (DataTable)Cache["rank_" + "dtRoom"];
        }
        rptRoom.DataSource = dtRoom;
        rptRoom.DataBind();

        DataTable dtConsume = new DataTable();
        if (Cache["rank_" + "dtConsume"] == null)
        {
            dtConsume = Facade.RankSystem.ConsumeRank();
            this.setCache("dtConsume", dtConsume);
        }
        else
        {
            dtConsume = (DataTable)Cache["rank_" + "dtConsume"];
        }
        rptConsume.DataSource = dtConsume;
        rptConsume.DataBind();

        DataTable dtGifts = new DataTable();
        if (Cache["rank_" + "dtGifts"] == null)
        {
            dtGifts = Facade.RankSystem.GiftsRank();
            this.setCache("dtGifts", dtGifts);
        }
        else
        {
            dtGifts = (DataTable)Cache["rank_" + "dtGifts"];
        }
        rptGifts.DataSource = dtGifts;
        rptGifts.DataBind();
    }

    #region onCache

    /// <summary>
    /// Inserts only when the key is absent, so an existing entry keeps its expiry; entries expire
    /// ten minutes after insertion, with no sliding renewal.
    /// </summary>
    private void setCache(string cacheName, DataTable sourceData)
    {
        string strKey = "rank_";
        strKey += cacheName;
        if (Cache[strKey] == null)
        {
            Cache.Insert(strKey, sourceData, null, DateTime.Now.AddMinutes(10), System.Web.Caching.Cache.NoSlidingExpiration);
        }
    }
    #endregion
}
