/*
 * Renders a promotion list page. On first load it binds Repeater1 to the result of ADtg.getInfo8
 * called with an empty string, cached for thirty seconds under sinalist. hidOther receives a
 * random urlid taken from the cached table. Every request keeps the from value in strFrom and
 * registers a startup call to getIP.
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

public partial class zt_adtg_jalvabex9158_Default : System.Web.UI.Page
{
    protected string strFrom = "", strRoomId = "";
    protected void Page_Load(object sender, EventArgs e)
    {

        if (Request.QueryString["from"] != null)
        {
            strFrom = "from=" + Request.QueryString["from"].Trim();
        }
        if (!this.Page.IsPostBack)
        {
            DataTable dt = new DataTable();
            if (Cache["sinalist"] == null)
            {
                dt = new ADtg().getInfo8(string.Empty);
                // Uses a thirty-second absolute expiry with no sliding renewal.
                Cache.Insert("sinalist", dt, null, DateTime.Now.AddSeconds(30), TimeSpan.Zero);
            }
            else
            {
                dt = (DataTable)Cache["sinalist"];
            }

            this.Repeater1.DataSource = dt;
            this.Repeater1.DataBind();
            // OtherID reads the cache again rather than using dt, so if the entry expired in
            // between, it returns an empty string.
            hidOther.Value = OtherID();
        }

        ClientScript.RegisterStartupScript(this.GetType(),"","getIP()",true);
    }

    private string OtherID()
    {
        string urlid = string.Empty;
        if (Cache["sinalist"] != null)
        {
            DataTable dt = new DataTable();
            dt = (DataTable)Cache["sinalist"];
            Random r = new Random();
            // Next(0, 7) picks one of rows 0 to 6, so a table with fewer than seven rows can make
            // the indexer throw IndexOutOfRangeException.
            urlid = dt.Rows[r.Next(0, 7)]["urlid"].ToString();
        }
        return urlid;
    }

    protected string MysubStr(string str, int len)
    {
        if (str.Length < len)
        {
            len = str.Length;
        }
        // Returns at most len characters with no suffix; for example, ("abcdef", 3) gives abc.
        return str.Substring(0, len);
    }

    Random r = new Random();
    protected string GetSuiJinShiJian()
    {
        // Trim applies only to the last literal, not to the whole text. Next(10, 59) gives 10 to
        // 58 minutes.
        return "开播时间：" + r.Next(10, 59) + "分钟前".Trim();
    }
}
