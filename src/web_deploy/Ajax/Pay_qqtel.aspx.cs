/*
 * Reads seven posted form fields, converts the product id to an integer and passes all of them to
 * OrderSystem.Insert_UserArea2 in one call; the page writes no response of its own.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Facade;

public partial class Ajax_Pay_qqtel : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string mIp = Request.Form["mip"].ToString();
        string userId = Request.Form["umserid"].ToString();
        // A missing field makes Request.Form return null, so ToString throws. A non-numeric mpid
        // makes Convert.ToInt32 throw. In either case the insert is not reached.
        int mPid = Convert.ToInt32(Request.Form["mpid"].ToString());
        string mproName = Request.Form["mpro"].ToString();
        string mqq = Request.Form["mqq"].ToString();      
        string mtel = Request.Form["mtel"].ToString();
        string msgtraceID = Request.Form["mbillno"].ToString();
        // The bill number is passed before qq and tel, which is not the order the fields are read
        // in.
        OrderSystem.Insert_UserArea2(mIp, userId, mPid, mproName, msgtraceID, mqq, mtel);
    }
}
