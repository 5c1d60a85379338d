/*
 * Returns the signed-in member's profile as a JavaScript object literal and keeps the built text
 * per member id for one minute in the ASP.NET application cache. On a miss, it reads the first row
 * of MemeberSystem.MemberInfo and falls back to empty strings when the member is not signed in or
 * no row comes back. It then stores the StringBuilder under memberinfo_ plus the id. On a hit, it
 * writes the cached builder's text.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.SessionState;
using System.Text;
using Facade;
using Common;

public partial class Ajax_MemberInfo : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        StringBuilder sb = new StringBuilder();
        string nickname = "";
        string picurl = "";
        string isvip = "";
        string level = "";
        string sex = "";
        string introduce = "";
        string cityname = "";
        string provincename = "";
        string ownerbill = "";
        string birthday = "";
        string commendidx = "";
        string score = "";
        string userid = MediaUtil.ReturnUserID();
        int idx = MediaUtil.ReturnMemberId();
        // 如果没有缓存，则构建缓存内容
        if (Cache["memberinfo_" + idx] == null)
        {            
            if (userid != "" && idx != 0)
            {
                DataTable dt = MemeberSystem.MemberInfo(idx);
                if (dt.Rows.Count > 0)
                {
                    nickname = dt.Rows[0]["nickname"].ToString();
                    picurl = dt.Rows[0]["picurl"].ToString();
                    isvip = dt.Rows[0]["isvip"].ToString();
                    level = dt.Rows[0]["level"].ToString();
                    sex = dt.Rows[0]["sex"].ToString();
                    introduce = dt.Rows[0]["introduce"].ToString();
                    cityname = dt.Rows[0]["cityname"].ToString();
                    provincename = dt.Rows[0]["provincename"].ToString();
                    // The ownbill column is sent under the key ownerbill.
                    ownerbill = dt.Rows[0]["ownbill"].ToString();
                    birthday = dt.Rows[0]["birthday"].ToString();
                    commendidx = dt.Rows[0]["commendidx"].ToString();
                    score = dt.Rows[0]["score"].ToString();
                }
            }
            sb.Append("{");
            sb.AppendFormat("'idx':'{0}',", idx);
            // Nickname, picurl, introduce and birthday are escaped for the single-quoted literal;
            // the other fields are written as returned.
            sb.AppendFormat("'nickname':'{0}',", HttpUtility.JavaScriptStringEncode(nickname));
            sb.AppendFormat("'picurl':'{0}',", HttpUtility.JavaScriptStringEncode(picurl));
            sb.AppendFormat("'isvip':'{0}',", isvip);
            sb.AppendFormat("'level':'{0}',", level);
            sb.AppendFormat("'sex':'{0}',", sex);
            sb.AppendFormat("'introduce':'{0}',", HttpUtility.JavaScriptStringEncode(introduce));
            sb.AppendFormat("'cityname':'{0}',", cityname);
            sb.AppendFormat("'provincename':'{0}',", provincename);
            sb.AppendFormat("'ownerbill':'{0}',", ownerbill);
            sb.AppendFormat("'commendidx':'{0}',", commendidx);
            sb.AppendFormat("'birthday':'{0}',", HttpUtility.JavaScriptStringEncode(birthday));
            sb.AppendFormat("'score':'{0}'", score);
            sb.Append("}");
            // 创建缓存内容，并设置缓存 1 分钟
            Cache.Insert("memberinfo_" + idx, sb, null,
            DateTime.Now.AddMinutes(1), System.Web.Caching.Cache.NoSlidingExpiration);
        }
        else
        {
            // The cached builder object itself is reused, so the reply can be up to one minute old
            // and profile changes show only after the entry expires.
            sb = ((StringBuilder)Cache["memberinfo_" + idx]);
        }
        Response.Write(sb.ToString());
    }
}
