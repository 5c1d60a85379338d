using System.Data;

namespace Facade
{
    /// <summary>The recommended hosts of the app pages.</summary>
    public static class appSystem
    {
        /// <summary>The first topN rooms, live ones first: idx, live_stat (1 live), nickname, livetitle, livepicurl, onlinenum, starttime.</summary>
        public static DataTable getTopNumRecommendAnchor(int topN)
        {
            return InteractiveSystem.CommendLive(topN);
        }
    }
}
