/*
 * HTTP handler that dispatches on the query-string "type". "check" writes the value of
 * GetUserReTime for the current member, and "add" posts a score to addScore and writes its result.
 * Any other type produces an empty response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Common;

/// <summary>
///GailuHandler 的摘要说明
/// </summary>
public class GailuHandler : IHttpHandler, System.Web.SessionState.IRequiresSessionState
{
    NewYear2011 ny2011 = new NewYear2011();

    #region IHttpHandler 成员

    /// <summary>
    /// Returning true lets ASP.NET reuse one instance across requests, so the ny2011 field is
    /// shared by every request that instance serves.
    /// </summary>
    public bool IsReusable
    {
        get { return true; }
    }

    public void ProcessRequest(HttpContext context)
    {
        string type = MediaUtil.ReadParams(MediaUtil.meths.get, "type", false);
        switch (type)
        {
            case "check":
                this.check(context);
                break;
            case "add":
                this.add(context);
                break;
            default:
                break;
        }
    }

    private void check(HttpContext context)
    { 
        int reTime=ny2011.GetUserReTime(MediaUtil.ReturnMemberId());
        context.Response.Write(reTime);
    }

    private void add(HttpContext context)
    { 
        string scoreTxt=MediaUtil.ReadParams(MediaUtil.meths.post,"score",true);
        // Convert.ToInt32 throws FormatException when the posted score is not an integer, for
        // example "12a". The exception escapes the handler.
        int score=Convert.ToInt32(scoreTxt);
        int re=ny2011.addScore(score);
        context.Response.Write(re);
    }
    #endregion
}
