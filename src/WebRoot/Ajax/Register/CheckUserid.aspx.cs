/*
 * Writes "true" when Facade.MemeberSystem.CheckUserid returns above zero for the userid query
 * value, otherwise "false".
 */
using System;

public class Ajax_Register_CheckUserid : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string uid = "";
        // Stays 0 when no userid parameter is sent, so the reply is then "false".
        int result = 0;

        if (Request.QueryString["userid"] != null)
        {
            uid = Request.QueryString["userid"];
            result = Facade.MemeberSystem.CheckUserid(uid);
        }
        if (result > 0)
            Response.Write("true");
        else
            Response.Write("false");
    }
}
