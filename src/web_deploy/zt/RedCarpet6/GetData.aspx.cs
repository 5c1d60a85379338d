/*
 * Builds an HTML ranking table for one gift over a date range. Five query values are read, and
 * three of them are parsed as integers and passed with the dates to CommonClass.GetBang. Each
 * returned row becomes a table row with rank, linked nickname and gift count. Nothing is written
 * when no rows come back.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class zt_RedCarpet6_GetData : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Any missing query value makes ToString throw, and int.Parse throws on a non-numeric
        // giftid, topn or tofrom.
        string gifId = Request.QueryString["giftid"].ToString();
        string sdate = Request.QueryString["sdate"].ToString();
        string edate = Request.QueryString["edate"].ToString();
        string topn = Request.QueryString["topn"].ToString();
        string Tofrom = Request.QueryString["tofrom"].ToString();
        if (!IsPostBack)
        {
            DataTable dt = new CommonClass().GetBang(sdate, edate, int.Parse(gifId), int.Parse(topn), int.Parse(Tofrom));
            if (dt.Rows.Count > 0)
            {
                // The header columns are rank, nickname and quantity, matching the rowNum,
                // nickName and gif_num fields below.
                string str = "<table border='0' style='font-size:12px;width:210px;'><tr align='center'><td>排名</td><td>昵称</td><td>数量</td></tr>";
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    
                    // The nickname is HTML-encoded before output. The idx value is used both as
                    // the link suffix and as the title tooltip.
                    str = str+"<tr align='center'><td>"+dt.Rows[i]["rowNum"].ToString()+"</td>" +
                      "<td><a href='http://www.live.example/go"+dt.Rows[i]["idx"].ToString()+"' title='"+dt.Rows[i]["idx"].ToString()+"' target='_blank'>"+HttpUtility.HtmlEncode(dt.Rows[i]["nickName"].ToString())+"</a></td>" +
                      "<td>"+dt.Rows[i]["gif_num"].ToString()+"</td></tr>";
                }
                str = str + "</table>";
                Response.Write(str);

            }
        }

    }
}
