using System.Data;

/// <summary>Women's Day 2011 (2011-03-05 to 2011-03-08): GetDeng(1) the top 10 receivers of carnations (康乃馨), else their top 10 senders.</summary>
public class womensday2011
{
    public DataTable GetDeng(int i)
    {
        return GiftBoard.Top("308", "2011-03-05", "2011-03-09", 10, i == 1 ? 1 : 0, 0);
    }
}
