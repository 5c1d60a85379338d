using System.Data;

/// <summary>Lantern Festival 2011: boards of the 元宵 gift (top 10).</summary>
public class YuanXiao2011
{
    private const int GiftId = 217;

    public DataTable GetBang(string sdate, string edate)
    {
        return GiftBoard.Top(GiftId.ToString(), sdate, edate, 10, 1, 0);
    }

    public DataTable GetSendBang(string sdate, string edate)
    {
        return GiftBoard.Top(GiftId.ToString(), sdate, edate, 10, 0, 0);
    }

    /// <summary>How many 元宵 the member sent in [time, time2): Rows[0][0].</summary>
    public DataTable GetDeng(string time, string time2, int useridx)
    {
        return GiftBoard.UserSent(GiftId, time, time2, useridx);
    }
}
