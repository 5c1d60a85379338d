using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

public partial class zt_ValentinesDay2011_me : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // All three tables expire 60 seconds after insert. The keys dt1–dt3 are
            // application-wide.
            int cachetime = 60;//刷新缓存时间为60秒
            ValentinesDay2011 val2011 = new ValentinesDay2011();
            DataTable dt1;
            if (Cache["dt1"] == null)
            {
                dt1 = val2011.GetGift(val2011.gid1, val2011.SDate1, val2011.EDate1);
                Cache.Insert("dt1", dt1, null, DateTime.Now.AddSeconds(cachetime), TimeSpan.Zero);
            }
            else
            {
                dt1 = (DataTable)Cache["dt1"];
            }
            // With no rows, neither left nor right repeater is bound.
            if (dt1.Rows.Count > 0)
            {
                // More than 15 rows are split: the first 15 go left and the rest go right. For
                // example, 22 rows give 15 left and 7 right.
                if (dt1.Rows.Count > 15)
                {
                    //拆分为两个表 dt1_1,dt1_2
                    DataTable dt1_1 = dt1.Copy();
                    // Trims a copy so the cached table keeps all its rows.
                    while (dt1_1.Rows.Count > 15)
                    {
                        dt1_1.Rows.RemoveAt(dt1_1.Rows.Count - 1);
                    }
                    Repeatergift1_left.DataSource = dt1_1;
                    Repeatergift1_left.DataBind();

                    DataTable dt1_2 = dt1.Copy();
                    // Drops leading rows until only the rows after the first 15 remain.
                    while (dt1_2.Rows.Count > dt1.Rows.Count - 15)
                    {
                        dt1_2.Rows.RemoveAt(0);
                    }
                    Repeatergift1_right.DataSource = dt1_2;
                    Repeatergift1_right.DataBind();
                }
                else
                {
                    // With 15 or fewer rows, the right repeater stays unbound.
                    Repeatergift1_left.DataSource = dt1;
                    Repeatergift1_left.DataBind();
                }
            };

            DataTable dt2;
            if (Cache["dt2"] == null)
            {
                dt2 = val2011.GetGift(val2011.gid1, val2011.gid2, val2011.SDate1, val2011.EDate1, val2011.SDate2, val2011.EDate2);
                Cache.Insert("dt2", dt2, null, DateTime.Now.AddSeconds(cachetime), TimeSpan.Zero);
            }
            else
            {
                dt2 = (DataTable)Cache["dt2"];
            }
            Repeatergift2.DataSource = dt2;
            Repeatergift2.DataBind();
            DataTable dt3;
            if (Cache["dt3"] == null)
            {
                dt3 = val2011.GetGift(val2011.gid1, val2011.gid2, val2011.gid3, val2011.SDate1, val2011.EDate1, val2011.SDate2, val2011.EDate2, val2011.SDate3, val2011.EDate3);
                Cache.Insert("dt3", dt3, null, DateTime.Now.AddSeconds(cachetime), TimeSpan.Zero);
            }
            else
            {
                dt3 = (DataTable)Cache["dt3"];
            }
            Repeatergift3.DataSource = dt3;
            Repeatergift3.DataBind();
        }
    }

    /// <summary>
    /// 返回奖励参数
    /// </summary>
    /// <param name="i"></param>
    /// <returns></returns>
    public string JiangLi(int i)
    {
        // Ranks 1–3 map to reward labels, and any other value yields an empty string.
        string rv = "";
        switch (i)
        {
            case 1:
                rv = "50W";
                break;
            case 2:
                rv = "30W";
                break;
            case 3:
                rv = "10W";
                break;

        }
        return rv;
    }
}
