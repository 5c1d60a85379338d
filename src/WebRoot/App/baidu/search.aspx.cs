/*
 * Binds the table from Facade.appSystem.getTopNumRecommendAnchor(9) to the Rpt_Anchor repeater.
 * Before binding, each row whose live_stat is not "1" has its idx replaced by the idx of a
 * randomly chosen live row. The public helpers datetimeChange and stringformat format values: the
 * first turns a time into a relative label through DateStringFromNow, and the second trims text to
 * a width.
 */
using System;
using System.Web;
using System.Data;

public class App_baidu_search : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected System.Web.UI.WebControls.Repeater Rpt_Anchor;
    protected void Page_Load(object sender, EventArgs e)
    {
        BindInfo();
    }

    void BindInfo()
    {
        DataTable dt = Facade.appSystem.getTopNumRecommendAnchor(9);
        if (dt != null)
        {
            int rowCount = dt.Rows.Count;
            // Sized to all rows, but only the first i slots are filled, holding the idx values of
            // live rows in table order.
            string[] idxList = new string[rowCount];
            int i = 0;
            for (int j = 0; j < rowCount; j++)
            {
                if (dt.Rows[j]["live_stat"].ToString() == "1")
                {
                    idxList[i] = dt.Rows[j]["idx"].ToString();
                    i++;
                }
            }
            // A null first slot means no row was live; without this check r.Next(0, 0) would
            // return 0 and copy a null idx.
            if (idxList.Length != 0 && idxList[0] != null)
            {
                Random r = new Random();

                for (int j = 0; j < rowCount; j++)
                {
                    if (dt.Rows[j]["live_stat"].ToString() != "1")
                    {
                        // r.Next(0, i) returns 0 to i-1, so only filled slots are picked. For
                        // example, with two live rows every non-live row receives one of those two
                        // idx values.
                        dt.Rows[j]["idx"] = idxList[r.Next(0, i)];
                    }
                }
            }
            Rpt_Anchor.DataSource = dt;
            Rpt_Anchor.DataBind();
        }
    }

    public string datetimeChange(object dtime)
    {
        string result = string.Empty;
        if (dtime != null)
        {
            // The value goes through ToString before Convert.ToDateTime, so its text must parse as
            // a date under the current culture.
            result = DateStringFromNow(Convert.ToDateTime(dtime.ToString()));
        }
        return result;
    }
    /// <summary>
    /// str字符串
    /// num截取长度以字符为标准
    /// </summary>
    public string stringformat(string str, int n)
    {
        string temp = string.Empty;
        // The Encoding.Default byte count decides whether to trim. The loop counts characters in
        // 0x4E00–0x9FA5 as 2 and others as 1, and it stops once the total reaches n, so a final
        // wide character can exceed n by one. For example, with n=5, "ab中文字" gives 1, 2, 4, 6 and
        // returns "ab中文".
        if (System.Text.Encoding.Default.GetByteCount(str) > n)
        {
            int cnt = 0; //前i个字符的长度和
            char[] a = str.ToCharArray();
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] >= 0x4E00 && a[i] <= 0x9FA5)
                {
                    temp += a[i];
                    cnt += 2;
                }
                else
                {
                    temp += a[i];
                    cnt += 1;
                }
                if (cnt >= n)
                    break;
            }           
            return temp ;
        }
        else
            return str;
    }

    /// <summary>
    /// 显示xx前,如:
    /// 1小时内显示xx分钟前,
    /// 1-24小时显示xx小时前,
    /// 24小时-1周显示xx天前
    /// </summary>
    private static string DateStringFromNow(DateTime dt)
    {
        // Thresholds are checked from longest to shortest with strict >. A span of exactly one day
        // gives "24小时前", 1.5 days gives "1天前", and a future time or any span under a second gives
        // "1秒前".
        TimeSpan span = DateTime.Now - dt;
        if (span.TotalDays > 120)
        {
            return "更早以前";
        }
        else if (span.TotalDays > 90)
        {
            return "3个月前";
        }
        else if (span.TotalDays > 60)
        {
            return "2个月前";
        }
        else if (span.TotalDays > 30)
        {
            return "1个月前";
        }
        else if (span.TotalDays > 14)
        {
            return "2周前";
        }
        else if (span.TotalDays > 7)
        {
            return "1周前";
        }
        else if (span.TotalDays > 1)
        {
            return string.Format("{0}天前", (int)Math.Floor(span.TotalDays));
        }
        else if (span.TotalHours > 1)
        {
            return string.Format("{0}小时前", (int)Math.Floor(span.TotalHours));
        }
        else if (span.TotalMinutes > 1)
        {
            return string.Format("{0}分钟前", (int)Math.Floor(span.TotalMinutes));
        }
        else if (span.TotalSeconds >= 1)
        {
            return string.Format("{0}秒前", (int)Math.Floor(span.TotalSeconds));
        }
        else
        {
            return "1秒前";
        }
    }
}
