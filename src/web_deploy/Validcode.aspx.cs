/*
 * Checks a posted verification code against the one kept in session and writes a bare result. The
 * result is "-1" for a blank code, "0" for a mismatch or when no code is stored, and "1" for a
 * match.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Facade;

public partial class Validcode : System.Web.UI.Page
{
    private string Num="";

    protected void Page_Load(object sender, EventArgs e)
    {
        // Nothing is written when the form has no validcode field.
        if (null != Request.Form["validcode"])
        {
            this.Num = this.Request.Form["validcode"].Trim();

            if (null == Num || Num == "")
            {
                Response.Write("-1");

                return;
            }

            // The comparison ignores case, so "Ab3" matches a stored "aB3".
            if (null == System.Web.HttpContext.Current.Session["validateNum"] || System.Web.HttpContext.Current.Session["validateNum"].ToString().ToLower() != Num.ToLower())
                Response.Write("0");
            else
                Response.Write("1");
        }
    }
}
