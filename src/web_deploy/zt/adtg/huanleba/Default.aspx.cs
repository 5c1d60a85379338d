/*
 * Binds Repeater1 on first load to the navigation picture table from
 * InteractiveSystem.NavigationPic. The table is cached for one minute under default_dtShow. Two
 * formatting helpers are provided for the markup: one for live duration and one for popularity.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Facade;

public partial class zt_adtg_huanleba_Default : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Cache["default_dtShow"] == null)
            {
                Cache.Insert("default_dtShow", InteractiveSystem.NavigationPic(), null, DateTime.Now.AddMinutes(1),
                   System.Web.Caching.Cache.NoSlidingExpiration);
            }
            // Reading back from the cache right after the insert check lets both branches share
            // one path.
            DataTable dt = (DataTable)Cache["default_dtShow"];

            if (dt.Rows.Count > 0)
            {
                Repeater1.DataSource = dt;
                Repeater1.DataBind();
            }
        }
    }
    protected string LiveTimeText(int i)
    {
        // Thresholds are checked from the top. A value of 300 or more gives the fixed text for 10
        // minutes. Values from 60 to 299 show whole hours by integer division; for example, 150
        // gives 2 hours. Values below 60 show minutes.
        if (i >= 300)
        {
            return "10分钟";
        }
        else if (i >= 60)
        {
            return Convert.ToString(i / 60) + "小时";
        }
        else
        {
            return i.ToString() + "分钟";
        }
    }
    protected string PopularityText(int i, int j)
    {
        // Returns the larger of the two values; when they are equal, it returns j.
        return Convert.ToString(i > j ? i : j);
    }
}
