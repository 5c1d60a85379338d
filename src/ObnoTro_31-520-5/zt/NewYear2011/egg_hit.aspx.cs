/*
 * Handles an egg-smashing request with a hammer level, a member index and a user id taken from the
 * query string. Both ids must match the current member from Common.MediaUtil, otherwise the
 * response is "0". Only hammer levels 1 to 3 proceed. A VIP7 account triggers only a SendMsg. Any
 * other account must pass GetCuiZi for that hammer before zadan draws a number from 1 to 9999.
 * GetDengJi maps that number to a prize grade using the hammer's probability rows, and the prize
 * is recorded, announced and written back as "description|remaining".
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
/// <summary>
/// 砸金蛋
/// </summary>
public partial class zt_NewYear2011_egg_hit : System.Web.UI.Page
{
    private NewYear2011 ny2011 = null;
    /// <summary>
    /// The generator is static and shared by all requests. NextRandom uses it for the draws.
    /// </summary>
    private static readonly System.Security.Cryptography.RandomNumberGenerator rng = System.Security.Cryptography.RandomNumberGenerator.Create();
    protected void Page_Load(object sender, EventArgs e)
    {
        // No-cache makes every hit reach the server and draw again.
        Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);
        string hammer = Request.QueryString["hammer"];//崔子几等
        string uidx = Request.QueryString["uidx"];
        string userid = Request.QueryString["userid"];
        if (!this.Page.IsPostBack)
        {
            ny2011 = new NewYear2011();

            if (hammer == null || hammer.Equals("") || uidx == null || uidx.Equals("") || userid == null || userid.Equals("") || uidx != Common.MediaUtil.ReturnMemberId().ToString() || userid != Common.MediaUtil.ReturnUserID())
            {
                Response.Write("0");
                Response.Write("");
            }
            else
            {
                int nHammer = Convert.ToInt32(hammer);
                int useridx = Convert.ToInt32(uidx);
                if (nHammer > 0 && nHammer < 4)
                {
                    if (ny2011.IsVip7Account(useridx))
                    {
                        string nickname = Facade.MemeberSystem.MemberInfo(useridx).Rows[0]["nickName"].ToString();
                        ny2011.SendMsg(nickname, "vip7直通车");
                    }
                    else if (ny2011.GetCuiZi(useridx, userid, nHammer))
                    {
                        zadan(useridx, userid, nHammer);
                    }
                    else
                    {
                        Response.Write("0");
                    }
                	Response.Write("");
                }
                else
                {
                    Response.Write("0");
                    Response.Write("");
                }
                
            }
            

        }

    }

    private int NextRandom(int minValue, int maxValue)
    {
        byte[] buffer = new byte[4];
        rng.GetBytes(buffer);
        uint value = BitConverter.ToUInt32(buffer, 0);
        // Returns a value in [minValue, maxValue) by taking four random bytes as an unsigned
        // integer modulo the range width. For example, NextRandom(1, 10000) is 1 + value % 9999,
        // which is 1..9999. maxValue must be greater than minValue, because equal values make the
        // width zero.
        return minValue + (int)(value % (uint)(maxValue - minValue));
    }

    private void zadan(int uidx,string userid,int hammer)
    {
        int t2=NextRandom(1, 10000);
        t2 = NextRandom(1, 10000);
        
        int num = GetDengJi(t2, hammer);
        // Grade 0 means the draw fell in no probability interval, and nothing is written for it.
        if (num == 0)
        {
        }
        else
        {

            //根据等级取得相应等级只对应的物品及其它信息
            DataTable dt = ny2011.GetJiangPinByDengJi(num);
            if (dt.Rows.Count > 0)
            {
                int bi = Convert.ToInt32(dt.Rows[0]["bi"]);
                string miaoshu = dt.Rows[0]["miaoshu"].ToString();
                string res = AddToYiZa(num, hammer, bi, miaoshu, uidx, userid);

                string nickname = Facade.MemeberSystem.MemberInfo(uidx).Rows[0]["nickName"].ToString();
                ny2011.SendMsg(nickname, miaoshu);
                string lastnum = ny2011.GetCuiZi(uidx, userid);

                // The response is the prize description, or "0" when storing failed, then "|" and
                // the count from the two-argument GetCuiZi.
                Response.Write(res+"|"+lastnum);

            }
        }
    }
    /// <summary>
    /// 将用户砸到的蛋加入砸蛋历史
    /// </summary>
    private string AddToYiZa(int dengji, int cuizi, int bi, string miaoshu, int uidx, string userid)
    {
        string result = "";

        int num = ny2011.AddUserYiZaDan(uidx, userid, bi, cuizi, miaoshu);
        // Any nonzero return from AddUserYiZaDan counts as a stored record.
        if (num != 0)
        {
            result = miaoshu;
        }
        else
        {
            result ="0";
        }
        return result;
    }

    /// <summary>
    /// 根据砸中的概率取得对应的该级别别的公告
    /// </summary>
    private int GetDengJi(int num,int hammer)
    {

        DataTable dt = ny2011.GetChouJiangGaiLuByCuizi(hammer);
        int size = 100;
        int result = 0;
        if (dt.Rows.Count > 0)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Row i owns the interval (sum of gailu before i × 100, sum through i × 100]. For
                // example, gailu values 10, 30, 60 give (0,1000], (1000,4000] and (4000,10000], so
                // a draw of 2500 returns row 1's ZhongjiangDengJi. A draw above the last bound
                // leaves 0.
                if (num > GetBeforeGL(dt, i) * size && num <= GetBeforeGL(dt, i + 1) * size)
                {
                    result = Convert.ToInt32(dt.Rows[i]["ZhongjiangDengJi"]);
                    break;
                }
            }
        }
        return result;
    }
    /// <summary>
    /// Sums gailu over the first num rows and returns 0 when num is 0 or less. GetDengJi calls it
    /// twice per row, and each call re-sums from row 0.
    /// </summary>
    private double GetBeforeGL(DataTable dt, int num)
    {
        if (num > 0)
        {
            double sum = 0;
            for (int i = 0; i < num; i++)
            {
                sum = sum + Convert.ToDouble(dt.Rows[i]["gailu"]);
            }

            return sum;
        }
        else
        {
            return 0;
        }
    }
}
