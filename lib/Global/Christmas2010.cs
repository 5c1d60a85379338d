using System.Data;

/// <summary>Christmas 2010: the top receivers and senders of all gifts; platform 31 is every platform, another the members' registration source.</summary>
public class Christmas2010
{
    public DataTable Select_TopReceiveGift(int top, int platform, string startDate, string endDate)
    {
        return GiftBoard.Top("", startDate, endDate, top, 1, platform == 31 ? 0 : platform);
    }

    public DataTable Select_TopSendGift(int top, int platform, string startDate, string endDate)
    {
        return GiftBoard.Top("", startDate, endDate, top, 0, platform == 31 ? 0 : platform);
    }
}
