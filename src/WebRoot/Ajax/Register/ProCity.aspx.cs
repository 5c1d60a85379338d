/*
 * Returns every province as an array literal of proid and pro name. The province that
 * Facade.OrderSystem resolves for the caller's IP is tagged with type:'1'. GetThePidByID turns the
 * IP from Back_ip into a province id, and GetThePidByName turns that id into a name. When the name
 * is "其他", the list is written without any tag. Response.End then closes the response.
 */
using System;
using System.Text;
using Common;

public class Ajax_Register_ProCity : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        StringBuilder sbresult = new StringBuilder();

        string userip = Back_ip();

        int pid = Facade.OrderSystem.GetThePidByID(userip);
        // The name is looked up only to decide whether a row is tagged.
        string prostr = Facade.OrderSystem.GetThePidByName(pid);

        System.Data.DataTable dt = Facade.MemeberSystem.ProvinceList();
        // A caller whose IP maps to "其他" receives the plain list built in the else branch.
        if (prostr != "其他")
        {
            sbresult.Append("[");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                System.Data.DataRow dr = dt.Rows[i];

                // Only the final row omits the trailing comma, which keeps the array closed
                // correctly, and an empty table yields "[]".
                if (i < dt.Rows.Count - 1)
                {
                    // The pid column is parsed as an int so that it matches the numeric id from
                    // GetThePidByID.
                    if (pid != Convert.ToInt32(dr["pid"].ToString()))
                    {
                        sbresult.Append("{proid:" + dr["pid"] + ",pro:'" + dr["provincename"] + "'},");
                    }
                    else
                    {
                        sbresult.Append("{proid:" + dr["pid"] + ",pro:'" + dr["provincename"] + "',type:'1'},");
                    }


                }
                else
                {
                    if (pid != Convert.ToInt32(dr["pid"].ToString()))
                    {
                        sbresult.Append("{proid:" + dr["pid"] + ",pro:'" + dr["provincename"] + "'}");
                    }
                    else
                    {
                        sbresult.Append("{proid:" + dr["pid"] + ",pro:'" + dr["provincename"] + "',type:'1'}");
                    }


                }
            }
            sbresult.Append("]");
            Response.Write(sbresult.ToString());
        }
        else
        {
            // Same layout without the type marker.
            sbresult.Append("[");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                System.Data.DataRow dr = dt.Rows[i];
                if (i < dt.Rows.Count - 1)
                {
                    sbresult.Append("{proid:" + dr["pid"] + ",pro:'" + dr["provincename"] + "'},");
                }
                else
                {
                    sbresult.Append("{proid:" + dr["pid"] + ",pro:'" + dr["provincename"] + "'}");
                }
            }
            sbresult.Append("]");
            Response.Write(sbresult.ToString());
        }
        // Ends the response right after the array is written, so no further page output follows
        // it.
        Response.End();
    }
    /// <summary>
    /// Same lookup as the city page. It tries UserHostAddress first; only if that is empty does it
    /// try X-Forwarded-For when non-empty, else REMOTE_ADDR. Any exception gives an empty string.
    /// </summary>
    public string Back_ip()
    {
        string l_userip = "";
        try
        {
            l_userip = Request.UserHostAddress;
            if (l_userip == "")
            {
                l_userip = ((System.Web.HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"] != null) && (System.Web.HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"] != string.Empty)) ? System.Web.HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"] : System.Web.HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"];
            }
        }
        catch
        { return ""; }
        return l_userip;
    }
}
