/*
 * Renders the top 15 payers for a fixed payment window as HTML list items in the public field
 * payRaking for the page markup, and keeps the optional sourceUrl query value. GetRank reads the
 * table from the ASP.NET cache under rank20110524_top15. On a miss it calls rank201105.pay20110524
 * in "select" mode with a limit of 15 and stores the result through setCache. Rows are grouped by
 * their rowindex column so that ranks 1, 2 and 3 come first, followed by every other row in table
 * order.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Tg_pay20110524_index : System.Web.UI.Page
{
    public string payRaking = string.Empty;
    private DataTable dt_top = new DataTable();
    protected string sourceUrl = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        GetRank();
        
        if (Request.QueryString["sourceUrl"] != null)
            sourceUrl = Request.QueryString["sourceUrl"];
    }
    

    
    private void GetRank()
    {
        #region 充值排行

        // On a cache hit the stored DataTable object is reused directly, so a database call
        // happens at most once per expiry window per cache entry.
        if (Cache["rank20110524_top15"] == null)
        {
            dt_top = rank201105.pay20110524(0, "2011-06-01 00:00:00", "2011-06-30 23:59:59", 15, "select");
            setCache("top15", dt_top);
        }
        else
        {
            dt_top = (DataTable)Cache["rank20110524_top15"];
        }

        System.Text.StringBuilder payRakingStrBuiler1 = new System.Text.StringBuilder();
        System.Text.StringBuilder payRakingStrBuiler2 = new System.Text.StringBuilder();
        System.Text.StringBuilder payRakingStrBuiler3 = new System.Text.StringBuilder();
        System.Text.StringBuilder payRakingStrBuiler4 = new System.Text.StringBuilder();
        System.Text.StringBuilder payRakingStrBuiler5 = new System.Text.StringBuilder();
        System.Text.StringBuilder payRakingStrBuiler6 = new System.Text.StringBuilder();

        //昵称
        if (dt_top != null && dt_top.Rows.Count > 0)
        {
            for (int i = 0; i < dt_top.Rows.Count; i++)
            {
                string memberIdx = dt_top.Rows[i]["idx"].ToString();
                // The bucket comes from the rowindex column, not from the row's position in the
                // table, so two rows both ranked 1 would both land in the first builder.
                switch (Convert.ToInt32(dt_top.Rows[i]["rowindex"].ToString()))
                {
                    case 1:
                        // Nicknames are HTML-encoded before they go inside the li tags.
                        payRakingStrBuiler1.AppendFormat("<li class=\"st\">{0}</li>", HttpUtility.HtmlEncode(dt_top.Rows[i]["nickname"]));
                        break;
                    case 2:
                        payRakingStrBuiler2.AppendFormat("<li class=\"st\">{0}</li>", HttpUtility.HtmlEncode(dt_top.Rows[i]["nickname"]));
                        break;
                    case 3:
                        payRakingStrBuiler3.AppendFormat("<li class=\"st\">{0}</li>", HttpUtility.HtmlEncode(dt_top.Rows[i]["nickname"]));
                        break;
                    default:
                        // Rows ranked above 3 get a span12 spacer before their list item.
                        payRakingStrBuiler4.AppendFormat("<span  class=\"span12\"></span><li>{0}</li>", HttpUtility.HtmlEncode(dt_top.Rows[i]["nickname"]));
                        break;
                }
            }

        }

        // The order of concatenation fixes the display order: rank 1, then 2, then 3, then the
        // rest as they appear in the table.
        payRaking = payRakingStrBuiler1.ToString() + payRakingStrBuiler2.ToString() + payRakingStrBuiler3.ToString() + payRakingStrBuiler4.ToString();
        #endregion
    }

    private void setCache(string cacheName, DataTable sourceData)
    {
        string CacheKey = "rank20110524_" + cacheName;
        if (Cache[CacheKey] == null)
        {
            // Expiry is absolute, one minute after insertion. Because of the null check above, an
            // existing entry is never replaced or extended.
            Cache.Insert(CacheKey, sourceData, null, DateTime.Now.AddMinutes(1), System.Web.Caching.Cache.NoSlidingExpiration);
        }
    }
    
}
