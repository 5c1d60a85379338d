using System.Data;
using System.Data.SqlClient;
using DataAccess;

/// <summary>Valentine's Day 2011: the top 30 receivers of roses, of roses and chocolate, and of roses, chocolate and rings, each gift in its window.</summary>
public class ValentinesDay2011
{
    public int gid1 = 214, gid2 = 102, gid3 = 216;
    public string SDate1 = "2011-02-10", EDate1 = "2011-02-15";
    public string SDate2 = "2011-02-12", EDate2 = "2011-02-15";
    public string SDate3 = "2011-02-14", EDate3 = "2011-02-15";

    public DataTable GetGift(int gid1, string SDate1, string EDate1)
    {
        return GetGift(gid1, 0, 0, SDate1, EDate1, "", "", "", "");
    }

    public DataTable GetGift(int gid1, int gid2, string SDate1, string EDate1, string SDate2, string EDate2)
    {
        return GetGift(gid1, gid2, 0, SDate1, EDate1, SDate2, EDate2, "", "");
    }

    public DataTable GetGift(int gid1, int gid2, int gid3, string SDate1, string EDate1, string SDate2, string EDate2, string SDate3, string EDate3)
    {
        return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_ZT_ValentinesDay2011_GetGift", new SqlParameter[] {
            SqlHelper.MakeInParam("@gid1", SqlDbType.Int, 4, gid1),
            SqlHelper.MakeInParam("@SDate1", SqlDbType.VarChar, 20, SDate1),
            SqlHelper.MakeInParam("@EDate1", SqlDbType.VarChar, 20, EDate1),
            SqlHelper.MakeInParam("@gid2", SqlDbType.Int, 4, gid2),
            SqlHelper.MakeInParam("@SDate2", SqlDbType.VarChar, 20, SDate2),
            SqlHelper.MakeInParam("@EDate2", SqlDbType.VarChar, 20, EDate2),
            SqlHelper.MakeInParam("@gid3", SqlDbType.Int, 4, gid3),
            SqlHelper.MakeInParam("@SDate3", SqlDbType.VarChar, 20, SDate3),
            SqlHelper.MakeInParam("@EDate3", SqlDbType.VarChar, 20, EDate3) });
    }
}
