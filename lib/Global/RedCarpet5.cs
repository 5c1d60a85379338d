using System.Data;

/// <summary>Red Carpet 5 (2011-03-25 to 2011-03-31): the top 10 receivers and senders of all gifts.</summary>
public class RedCarpet5
{
    public string SDate = "2011-03-25";
    public string EDate = "2011-04-01";

    public DataTable GetReceive()
    {
        return GiftBoard.Top("", SDate, EDate, 10, 1, 0);
    }

    public DataTable GetSend()
    {
        return GiftBoard.Top("", SDate, EDate, 10, 0, 0);
    }
}
