/*
 * Checks a posted validcode against the code stored in session under validateNum, ignoring case
 * and surrounding spaces, and writes 1 on a match or 0 otherwise.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web;

public partial class Tg_Room_apply_Validcode : System.Web.UI.Page
{
    private string Num = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        // When the field is not posted, the response stays empty, neither 0 nor 1.
        if (Request.Form["validcode"] != null)
        {
            Num = Request.Form["validcode"].Trim();

            if (HttpContext.Current.Session["validateNum"] == null || HttpContext.Current.Session["validateNum"].ToString().ToLower() != Num.ToLower())
            {
                Response.Write("0");
            }
            else
            {
                Response.Write("1");
            }
        }
        
        
    }
}
