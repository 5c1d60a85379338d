/*
 * Builds an XML list of recommended live shows for an Ajax caller. When a member is signed in,
 * rows whose idx equals that member's id are left out, so members do not see their own show.
 * Otherwise every row is sent.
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
using System.Text;

public partial class Ajax_CommendLive : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        DataTable dtCommendLive = Facade.InteractiveSystem.CommendLive();
        // Clone copies only the columns. This gives an empty table with the same schema, which the
        // filtered rows are imported into.
        DataTable dt = dtCommendLive.Clone();

        StringBuilder SB = new StringBuilder();

        string userId = Common.MediaUtil.ReturnUserID();
        int memberId = Common.MediaUtil.ReturnMemberId();

        if (userId != "" && memberId != 0)
        {
            // This is a DataTable filter expression; with memberId 42 it reads idx<>42.
            string sel = "idx<>" + memberId;

            foreach (DataRow dr in dtCommendLive.Select(sel))
            {
                dt.ImportRow(dr);
            }
        }
        else
        {
            dt = dtCommendLive;
        }

        string title = "";
        SB.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?> ");
        SB.Append("<livelist xmlns=\"http://www.sitemaps.org/schemas/sitemap/0.9\">");
        foreach (DataRow dr in dt.Rows)
        {
            title = dr["livetitle"].ToString();
            // Titles longer than 11 characters are cut to their first 11. The shortened text is
            // the one escaped below.
            if (title.Length > 11)
                title = title.Substring(0, 11);

            SB.Append("<live>");
            SB.AppendFormat("<livepic>{0}</livepic>", dr["livepicurl"].ToString());
            SB.AppendFormat("<livetitle>{0}</livetitle>", Common.MediaUtil.escape(title));
            SB.AppendFormat("<liveidx>{0}</liveidx>", dr["idx"].ToString());
            SB.Append("</live>");
        }
        SB.Append("</livelist>");
        Response.Write(SB.ToString());
    }
}
