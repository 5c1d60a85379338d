/*
 * Answers an AJAX request with a JavaScript-style array of single-quoted names. When a pro query
 * value is given, it lists the city names whose provincename equals it. Otherwise it lists every
 * province name. Both tables come from MemeberSystem on each request.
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
using System.Text;
using Facade;

public partial class Ajax_myModify_Citys : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        GetData();
    }
    private void GetData()
    {
        StringBuilder SBPro = new StringBuilder();
        DataTable dtProvince = new DataTable();
        DataTable dtCity = new DataTable();

        dtProvince = MemeberSystem.ProvinceList();
        dtCity = MemeberSystem.CityList();

        if (Request.QueryString["pro"] != null)
        {
            // Single quotes are doubled so the value stays inside the quoted literal of the
            // DataTable.Select filter; for example, pro=O'Neil gives provincename='O''Neil'.
            string sel = "provincename='" + Request.QueryString["pro"].Replace("'", "''") + "'";
            SBPro.Append("[");
            foreach (DataRow dr in dtCity.Select(sel))
            {
                SBPro.AppendFormat("'{0}',", dr["cityname"].ToString());

            }
            // Drops the comma after the last name. When nothing matched, the builder holds only
            // "[" (length 1), so nothing is removed and the output is [].
            if (SBPro.Length > 1) SBPro.Remove(SBPro.Length - 1, 1);
            SBPro.Append("]");
        }
        else
        {
            SBPro.Append("[");
            foreach (DataRow dr in dtProvince.Rows)
            {
                SBPro.AppendFormat("'{0}',", dr["provincename"].ToString());

            }
            if (SBPro.Length > 1) SBPro.Remove(SBPro.Length - 1, 1);
            SBPro.Append("]");

        }

        Response.Write(SBPro.ToString());
    }

}
