/*
 * Writes the Content column of the first system-message row as plain text. Later rows are ignored,
 * and a null or empty table gives an empty response.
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

public partial class Ajax_GetSysMessage : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        DataTable dt = MemeberSystem.SysMessage();
        if (dt != null && dt.Rows.Count > 0)
        {
            Response.Write(dt.Rows[0]["Content"].ToString());
        }
        else
        {
            Response.Write("");
        }
    }
}
