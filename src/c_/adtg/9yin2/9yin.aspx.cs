/*
 * Renders a promotional room list whose data is cached application-wide for 30 seconds under the
 * key list. It also offers protected helpers for the markup that shorten text and produce random
 * start times and viewer counts.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Facade;
using System.Data;
using Common;

public partial class zt_adtg_9yin2_9yin : System.Web.UI.Page
{
    public string strhidd = "";
    protected void Page_Load(object sender, EventArgs e)
    { 
      
        if (!Page.IsPostBack)
        {
            DataTable dt = new DataTable();
            // On a cache miss the page queries ADtg.getInfo8 and stores the table; every visitor
            // in that window shares the same DataTable instance.
            if (Cache["list"] == null)
            {
                dt = new ADtg().getInfo8(string.Empty);
                Cache.Insert("list", dt, null, DateTime.Now.AddSeconds(30), TimeSpan.Zero);
            }
            else
            {
                dt = (DataTable)Cache["list"];
            }
            Repeater1.DataSource = dt;
            Repeater1.DataBind();
        }

        // Registered on every request, postbacks included, so the client calls getIP() after each
        // load.
        ClientScript.RegisterStartupScript(this.GetType(), "", "getIP()", true);
    }

    private string OtherID()
    {
        string id="";
        // Caches one id from GetSuiJiOneUid(5) for 20 seconds, so calls within that window return
        // the same id.
        if (Cache["ad_ouid"] == null)
        {
            id = new ADtg().GetSuiJiOneUid(5);
            Cache.Insert("ad_ouid", id, null, DateTime.Now.AddSeconds(20), TimeSpan.Zero);
        }
        else
        {
            id = (string)Cache["ad_ouid"];
        }
        return id;
    }

    protected string MysubStr(string str, int len)
    {
        // Text shorter than len is kept whole, yet the ellipsis is appended in every case: ("abc",
        // 5) gives abc...; a null str throws.
        if (str.Length < len)
        {
            len = str.Length;
        }
        return str.Substring(0, len)+"...";
        
    }
    //随机数生成器
    private Random r = new Random();
    /// <summary>
    /// 生成随机开播时间
    /// </summary>
    /// <returns></returns>
    protected string GetSuiJinShiJian()
    {
        // Random.Next excludes its upper bound, so the minutes range from 10 to 58.
        return "开播时间：" + r.Next(10, 59) + "分钟前";
    }

    /// <summary>
    /// 生成随机人数
    /// </summary>
    /// <returns></returns>
    protected string GetRandomNum()
    {
        // Yields 500 to 999 from this page instance's Random.
        return "" + r.Next(500, 1000);
    }
}
