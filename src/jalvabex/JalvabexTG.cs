/*
 * Supplies front-page data. NavigationPic returns one procedure's rows unchanged, while getInfo8
 * aims for eight entries by topping up a selected list with rows from a second procedure and then
 * filling in blank urlid values.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DataAccess;

/// <summary>
/// Summary description for JalvabexTG
/// </summary>
public class JalvabexTG
{
	public JalvabexTG()
	{
	}

    public static DataTable NavigationPic()
    {
        return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_NavigationPic");

    }

    public static DataTable getInfo8()
    {
        DataSet ds = new DataSet();
        ds.Tables.Add(SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_ZT_Select_IdxSelectedTop"));

        //不够8条，从所有记录中随机插道行
        if (ds.Tables[0].Rows.Count < 8)
        {
            // Only the shortfall is requested; for example, 5 selected rows gives @TopN 3. Nothing
            // is added at 8 or more rows, and extra rows are not trimmed.
            SqlParameter[] spr = { 
				SqlHelper.MakeInParam("@TopN",SqlDbType.Int,10,(8-ds.Tables[0].Rows.Count))
                             };

            DataTable subtable = SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_ZT_Select_IdxSelectedTopNum", spr);
            foreach (DataRow r in subtable.Rows)
            {
                ds.Tables[0].ImportRow(r);
            }
        }

        DataView dv = new DataView();
        dv.Table = ds.Tables[0];

        // Rows with an empty urlid take the idx of the first row, which is an imported row when
        // the first procedure returned none.
        for (int i = 0; i < dv.Table.Rows.Count; i++)
        {
            if (dv.Table.Rows[i]["urlid"].ToString().Equals(""))
            {
                dv.Table.Rows[i]["urlid"] = ds.Tables[0].Rows[0]["idx"].ToString();
            }
        }

        return dv.Table;
    }
}
