/*
 * Builds the lantern page on first load. It fills four Repeaters with ranking lists for fixed date
 * ranges. For a signed-in member with a member record, it turns that member's count for today into
 * a level, shown as eight div slots. The YuanXiao2011 instance is created only in that first-load
 * branch, so GetBang and GetDeng rely on Page_Load setting it first.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class zt_YuanXiao2011_Default : System.Web.UI.Page
{
    private YuanXiao2011 yx;

    public string _deng = "";

    public string _GiftNum = "0";
    public string _dengNum = "0";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            yx = new YuanXiao2011();
            string userid = Common.MediaUtil.ReturnUserID();
            int userIdx = Common.MediaUtil.ReturnMemberId();
            if (userid != "" && userIdx != 0)
            {
                DataTable dt = Facade.MemeberSystem.MemberInfo(userIdx);
                if (dt.Rows.Count > 0)
                {
                    GetDeng(userIdx);
                }
            }
            GetBang();
        }
    }

    private void GetBang()
    {
        Repeater1.DataSource = yx.GetBang("2011-02-17", "2011-02-18");
        Repeater1.DataBind();

        Repeater2.DataSource = yx.GetBang("2011-02-18", "2011-02-19");
        Repeater2.DataBind();

        Repeater3.DataSource = yx.GetBang("2011-02-19", "2011-02-20");
        Repeater3.DataBind();

        Repeater4.DataSource = yx.GetSendBang("2011-02-17", "2011-02-20");
        Repeater4.DataBind();

    }

    /// <summary>
    /// Step size per level: a sum of 1400 gives 1400 / 666 = 2, and a sum of 5328 or more lights
    /// all eight slots.
    /// </summary>
    private int jishu = 666;//次数单挑多少次

    private void GetDeng(int useridx)
    {
        // Today and tomorrow, as date-only strings, bound a one-day query. Outside the fixed
        // three-day window, every slot is hidden and both counters read 0.
        string time = DateTime.Now.ToString("yyyy-MM-dd");
        string time2 = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd");
        if (Convert.ToDateTime(time) >= Convert.ToDateTime("2011-02-17") && Convert.ToDateTime(time) <= Convert.ToDateTime("2011-02-19"))
        {
            int sum = 0;
            DataTable dt = yx.GetDeng(time, time2, useridx);
            if (dt.Rows.Count > 0)
            {
                sum = Convert.ToInt32(dt.Rows[0][0]);
            }



            int num = sum / jishu;//除以锤子次数为几个锤子级别

            // Slots 1 to num get a visible hd_s div and the rest are hidden; with num 2, h1 and h2
            // show and h3 to h8 are hidden.
            for (int i = 1; i <= 8; i++)
            {
                if (i <= num)
                {
                    _deng = _deng + " <div class='h" + i + "'><div class='hd_s' ></div></div> ";
                }
                else
                {
                    _deng = _deng + "<div class='h" + i + "'><div class='hd_s' style='display:none;'></div></div>";
                }
            }
            _dengNum = num.ToString();
            _GiftNum = sum.ToString();
        }
        else
        {
            _dengNum = "0";
            _GiftNum = "0";
            for (int i = 1; i <= 8; i++)
            {
                _deng = _deng + "<div class='h" + i + "'><div class='hd_s' style='display:none;'></div></div>";
            }
        }

    }

    /// <summary>
    /// Converts a bound count string to its level the same way, for example 2000 / 666 gives 3.
    /// </summary>
    public string GetFinal(string num)
    {
        return Convert.ToString(int.Parse(num) / jishu);
    }
}
