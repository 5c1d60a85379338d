/*
 * Deletes one favorite of the signed-in member, picked by the idxfav query value, and answers the
 * AJAX call with a plain-text success, failure or not-signed-in message.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Common;
using System.Data.SqlClient;
using DataAccess;
using Facade;

public partial class Ajax_myFavorite_DelFavorite : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

        string userid = Common.MediaUtil.ReturnUserID();
        int memberID = Common.MediaUtil.ReturnMemberId();

        // An empty user id or a member id of zero counts as not signed in, so only the refusal
        // text is written.
        if (userid != "" && memberID != 0)
        {
            // Without idxfav the response stays empty.
            if (Request.QueryString["idxfav"] != null)
            {
                #region 获得id
                // int.Parse throws on a non-numeric or empty value.
                int idxFav = int.Parse(Request.QueryString["idxfav"].Trim());

                #endregion
                #region 删除
                int i = MemeberSystem.DelFavorite(memberID, idxFav);
                // Any count above zero is reported as success.
                if (i > 0)
                    Response.Write("删除成功！");
                else
                    Response.Write("删除失败！");
                #endregion
            }
        }
        else
        {
            Response.Write("未登录，不能删除！");
        }
    }
}
