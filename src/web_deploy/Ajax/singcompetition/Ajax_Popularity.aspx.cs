/*
 * Writes the gift counts of six fixed toIdx values from a ranking query as one comma-joined
 * string. The order is set by the fields below, not by the row order.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.SessionState;

public partial class Tg_singcompition_Popularity : System.Web.UI.Page
{
    /// <summary>
    /// Each field holds one count; all but the last carry a trailing comma.
    /// </summary>
    string mike = "", qingcheng = "", gege = "", xiaomi = "", cc = "", kissdatou = "";
    string toidx = "";
    string gif_num = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        singcompetition singc = new singcompetition();
        DataTable dt = singc.SelectSingRanking2(106, 1, 4, "Popularity");
        if (dt != null && dt.Rows.Count > 0)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {

                // Rows whose toIdx matches none of the six values are ignored, and a repeated
                // toIdx keeps its last count.
                toidx = dt.Rows[i]["toIdx"].ToString();

                gif_num = dt.Rows[i]["gif_num"].ToString();

                if (toidx == "9157896")
                {
                    mike = gif_num + ",";

                }
                else if (toidx == "9158694")
                {
                    qingcheng = gif_num + ",";
                }
                else if (toidx == "9159063")
                {
                    gege = gif_num + ",";
                }
                else if (toidx == "9157933")
                {
                    xiaomi = gif_num + ",";
                }
                else if (toidx == "9157956")
                {
                    cc = gif_num + ",";
                }
                else if (toidx == "9159057")
                {

                    // The last slot has no comma, so counts 12, 7, 30, 4, 9 and 15 give
                    // "12,7,30,4,9,15".
                    kissdatou = gif_num;
                }
            }

            // A missing row leaves its slot and comma empty, so with the second missing the output
            // is "12,30,4,9,15"; an empty or null table writes nothing.
            Response.Write(mike + qingcheng + gege + xiaomi + cc + kissdatou);
        }
    }
}
