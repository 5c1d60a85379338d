/*
 * Builds DataTables of display entries by calling stored procedures through SqlHelper on
 * Conn.VConns. getInfo8 reads a selected list and, when it has fewer than eight rows, tops it up
 * from a second procedure. It then fills blank urlid values and can swap picture paths for
 * numbered local images. GetInfo10 filters a selected list by parsed integer ids and fills blank
 * urlid values from Valvizo_ZT_Select_OnLineIdxSuiJi. GetSuiJiOneUid returns the first cell of
 * that same procedure's result.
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
using Common;

/// <summary>
/// Summary description for ADtg
/// </summary>
public class ADtg
{
    public ADtg()
    {
    }
    public DataTable getInfo8(string type)
    {
        DataSet ds = new DataSet();
        ds.Tables.Add(SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_ZT_Select_IdxSelectedTop"));

        //不够8条，从所有记录中随机插道行
        if (ds.Tables[0].Rows.Count < 8)
        {
            // TopN is the shortfall: with 5 selected rows it asks for 3 more, so the table reaches
            // 8 if enough rows come back.
            SqlParameter[] spr = {
				SqlHelper.MakeInParam("@TopN",SqlDbType.Int,10,(8-ds.Tables[0].Rows.Count))
		};

            DataTable subtable=SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure,"Valvizo_ZT_Select_IdxSelectedTopNum",spr);
            foreach (DataRow r in subtable.Rows)
            {
                // NewRow uses the first table's schema, so every column copied below must exist
                // there; each value is stored as its string form.
                DataRow row = ds.Tables[0].NewRow();

                row["idx"] = r["idx"].ToString();
                row["nickName"] = r["nickName"].ToString();
                row["live_stat"] = r["live_stat"].ToString();
                row["onlineNum"] = r["onlineNum"].ToString();
                row["livePicurl"] = r["livePicurl"].ToString();
                row["urlid"] = r["urlid"].ToString();

                ds.Tables[0].Rows.Add(row);
            }
        }

        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
        {
            // A blank urlid falls back to the idx of row 0, which is the first row of the merged
            // list.
            if (!(ds.Tables[0].Rows[i]["urlid"].ToString().Trim().Length > 0))
            {
                ds.Tables[0].Rows[i]["urlid"] = ds.Tables[0].Rows[0]["idx"].ToString();
            }

            // Any non-blank type replaces every picture by row position, giving images/1.jpg,
            // images/2.jpg and so on.
            if (type.Trim().Length > 0)
            {
                ds.Tables[0].Rows[i]["livePicurl"] = "images/" + (i + 1) + ".jpg";
            }
        }

        return ds.Tables[0];
    }
    public DataTable GetInfo10(System.Collections.ArrayList alist)
    {
        string str = "";
        for (int i = 0; i < alist.Count;i++ )
        {
            int id;
            // Entries that don't parse as int are skipped; for example {"3","x","7"} gives "3,7,",
            // and the trailing comma is cut below.
            if (int.TryParse(Convert.ToString(alist[i]), out id))
                str = str + id + ",";
        }
        // With no valid ids the list becomes NULL, so the where text reads "in (NULL )" rather
        // than an empty list.
        str = str.Length > 0 ? str.Substring(0, str.Length - 1) : "NULL";

        SqlParameter[] spr = {
				SqlHelper.MakeInParam("@strid",SqlDbType.NVarChar,2000," where a.idx in ("+str+" ) ")
		};

        DataTable dt1 = SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_ZT_Select_IdxSelected", spr);

        spr = new SqlParameter[] { 
				SqlHelper.MakeInParam("@TopN",SqlDbType.Int,10,6)
		};

        for (int i = 0; i < dt1.Rows.Count; i++)
        {
            if (dt1.Rows[i]["urlid"].ToString().Equals(""))
            {
                // Each blank urlid runs the procedure again with TopN 6 and takes the first cell
                // of its first row.
                dt1.Rows[i]["urlid"] = SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_ZT_Select_OnLineIdxSuiJi",spr).Rows[0][0].ToString();
            }
        }

        return dt1;
    }

    public string GetSuiJiOneUid(int topN)
    {
        SqlParameter[] spr = {
				SqlHelper.MakeInParam("@TopN",SqlDbType.Int,10,topN)
		};
        
        DataTable dt = SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_ZT_Select_OnLineIdxSuiJi", spr);
        // An empty result makes Rows[0] throw IndexOutOfRangeException instead of returning a
        // value.
        return dt.Rows[0][0].ToString();
    }
}
