/*
 * Answers a request that carries an idx value with a plain-text ranking tip for a fixed payment
 * window, or redirects to index.aspx when idx is absent. It calls rank201105.pay20110524 in
 * "raking" mode for that user and reads the rank from the returned table's "num" extended
 * property. A non-empty table leads to one of four rank messages, and an empty one gives an
 * invitation to top up with a link to /pay.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Tg_pay20110524_Default : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

        DataTable dt = new DataTable();
        string tip_txt = "";

        if (Request["idx"] != null)
        {
            int userIdx = Convert.ToInt32(Request["idx"]);
            dt = rank201105.pay20110524(userIdx, "2011-06-01 00:00:00", "2011-06-30 23:59:59", 0, "raking");
            if (dt.Rows.Count > 0)
            {
                // The rank bands are 1, 2–15, 16–50 and anything else. The 2–15 band adds the
                // "cha" property as the gap to the next place up, and the 16–50 band states the
                // rank, so num 20 reports place 20.
                int order_num = Convert.ToInt16(dt.ExtendedProperties["num"].ToString());

                if (order_num == 1)
                {
                    tip_txt = "您当前排名第一！继续保持哦";
                }
                else if (order_num >= 2 && order_num <= 15)
                {
                    tip_txt = "您距离上一位差" + dt.ExtendedProperties["cha"].ToString() + "，您还要继续努力哦。”";
                }
                else if (order_num >= 16 && order_num <= 50)
                {
                    tip_txt = "您当前排名第" + order_num.ToString() + "位，还没有进入前15哦，您还要继续努力哦。”";
                }
                else
                {
                    tip_txt = "您当前还未进入前50，您还要继续努力哦。";
                }
            }
            else
            {
                tip_txt = "你还没有充值，赶快<a href='/pay.aspx' target='_blank' class='c_cz'>充值</a>吧，Ipad2等大礼等着你哦！";
            }

            Response.Write(tip_txt);
        }
        else
        {
            Response.Redirect("index.aspx");
        }
        
    }
}
