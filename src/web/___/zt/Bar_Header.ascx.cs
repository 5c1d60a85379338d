using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class Bar_Header : System.Web.UI.UserControl
{
    #region 属性
    public string TabIndex
    {
        get { return Attributes["TabIndex"] == null ? "" : Attributes["TabIndex"]; }
        set { Attributes.Add("TabIndex", value); }
    }
    protected int[] sumPopularity = new int[7];
    protected int LiveCount = 0;
    protected int SumPopularity = 0;
    #endregion 属性


    #region 页面加载
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Cache["default_dsLiveStat"] == null)
        {
            System.Data.DataSet dss = Facade.InteractiveSystem.LiveStat2();
            // Absolute one-minute expiry, shared by every request that uses this key.
            Cache.Insert("default_dsLiveStat", dss, null, DateTime.Now.AddMinutes(1), System.Web.Caching.Cache.NoSlidingExpiration);
        }

        // Falls back to a direct fetch if the entry was evicted after the insert above.
        System.Data.DataSet ds = (System.Data.DataSet)Cache["default_dsLiveStat"] ?? Facade.InteractiveSystem.LiveStat2();

        if (ds.Tables.Count > 0)
        {
            try
            {
                foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
                {
                    // type indexes sumPopularity, so it must fall within 0–6.
                    sumPopularity[Convert.ToInt32(dr["type"])] = Convert.ToInt32(dr["sumPopularity"]);
                }

            }
            catch (ArgumentException ex)
            {

                //do no thing
            }


        }

    }
    #endregion 页面加载
}
