/*
 * Returns the cities of one province as an array literal with unquoted keys and single-quoted
 * names, each item giving cityid and city. The city that Facade.OrderSystem.GetThePidByID and
 * GetTheCityByID resolve for the caller's IP gets an extra type:'1'. The province comes from the
 * pro query value, or from the caller's IP when pro is absent or empty. Back_ip supplies the IP
 * for both lookups.
 */
using System;
using System.Text;
using Common;

public class Ajax_Register_CitylistByPro : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string userip = Back_ip();

        int proid = -1;
        //获取省的id
        if (Request.QueryString["pro"] != ""&&Request.QueryString["pro"]!=null)
        {
            proid = Convert.ToInt32(Request.QueryString["pro"].ToString());
        }
        else
        {
            proid = Facade.OrderSystem.GetThePidByID(userip);
        }

        StringBuilder sbresult = new StringBuilder();
        //获取省的城市
        int city = Facade.OrderSystem.GetTheCityByID(userip);
        System.Data.DataTable dtcity = Facade.MemeberSystem.GetCityListbyproid(proid);
        sbresult.Append("[");
        for (int i = 0; i < dtcity.Rows.Count; i++)
        {
            System.Data.DataRow dr = dtcity.Rows[i];

            // The last row gets no trailing comma, so three rows give "[{..},{..},{..}]" and an
            // empty table gives "[]".
            if (i < dtcity.Rows.Count - 1)
            {
                // The id column is parsed as an int before it is compared, so the marker appears
                // only on an exact numeric match.
                if (city != Convert.ToInt32(dr["id"].ToString()))
                {
                    sbresult.Append("{cityid:" + dr["id"] + ",city:'" + dr["cityname"] + "'},");
                }
                else
                {
                    sbresult.Append("{cityid:" + dr["id"] + ",city:'" + dr["cityname"] + "',type:'1'},");
                }
            }
            else
            {
                if (city != Convert.ToInt32(dr["id"].ToString()))
                {
                    sbresult.Append("{cityid:" + dr["id"] + ",city:'" + dr["cityname"] + "'}");
                }
                else
                {
                    sbresult.Append("{cityid:" + dr["id"] + ",city:'" + dr["cityname"] + "',type:'1'}");
                }
                    
            }
        }
        sbresult.Append("]");
        Response.Write(sbresult.ToString());

    }
    /// <summary>
    /// Uses Request.UserHostAddress and falls back only when that is an empty string. The fallback
    /// is X-Forwarded-For when it is present and non-empty, else REMOTE_ADDR. Any exception returns
    /// an empty string.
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
