/*
 * Posts a comment on a recorded video from the liveid and commentContext query values, ending with
 * a prompt if either is missing or empty. For a signed-in member the comment goes to
 * InteractiveSystem.InsertComment. On a positive result the cached comment table for that liveid
 * is removed so the next read rebuilds it. A status text is written in each outcome.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Common;
using Facade;
public partial class Ajax_RecordVideo_CommentSubmit : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string liveid = "";
        string commentContext = "";
        if (Request.QueryString["liveid"] != null) liveid = Request.QueryString["liveid"];
        if (Request.QueryString["commentContext"] != null) commentContext = Request.QueryString["commentContext"];
        // The product is below 1 whenever either string is empty, e.g. 5 * 0 = 0.
        if (liveid.Length * commentContext.Length < 1)
        {
            Response.Write("请确认评论内容");
            Response.End();
        }
        //发表评论
        string loginId = MediaUtil.ReturnUserID();
        int userid = MediaUtil.ReturnMemberId();
        if (loginId != "" && userid != 0)
        {
            int result = 0;
            result = InteractiveSystem.InsertComment(liveid, commentContext, userid);
            if (result > 0)
            {
                if (Cache["RecordVideoList_dtComment_" + liveid] != null)                      
                    Cache.Remove("RecordVideoList_dtComment_" + liveid);
                Response.Write("发表成功");
            }
            else
                Response.Write("没有发表成功，稍后再试");
        }
        else
            Response.Write("请登录后再发表评论");
    }
}
