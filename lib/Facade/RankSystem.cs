using System.Data;

namespace Facade
{
    /// <summary>The ranking boards of Rank_back.aspx, computed from the gift records (see rank201105.giftRank).</summary>
    public static partial class RankSystem
    {
        /// <summary>The stars of the last ended period: the top receiver of each gift (gift_id, toidx, nickName, picurl, sex, num).</summary>
        public static DataTable WeeklyStarRank()
        {
            return rank201105.giftRank("up", "", 0, "", 1000);
        }

        /// <summary>The kings of the current period: its top receiver of each gift so far (columns as WeeklyStarRank).</summary>
        public static DataTable KingRank()
        {
            return rank201105.giftRank("now", "", 0, "", 1000);
        }

        /// <summary>The current period's first 10 rooms by the coins of the gifts sent in them.</summary>
        public static DataTable RoomRank()
        {
            return rank201105.giftRank("now", "roomRank", 10, "", 0);
        }

        /// <summary>The current period's first 10 senders by the coins spent.</summary>
        public static DataTable ConsumeRank()
        {
            return rank201105.giftRank("now", "consumeRank", 10, "", 0);
        }

        /// <summary>The current period's first 10 receivers by the coins of the gifts they got.</summary>
        public static DataTable GiftsRank()
        {
            return rank201105.giftRank("now", "giftRank", 10, "", 0);
        }
    }
}
