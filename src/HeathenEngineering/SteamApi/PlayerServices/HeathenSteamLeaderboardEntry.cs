/*
 * Base UI behaviour for leaderboard rows; ApplyEntry does nothing unless a subclass overrides it.
 */
using HeathenEngineering.Tools;

namespace HeathenEngineering.SteamApi.PlayerServices
{
    public class HeathenSteamLeaderboardEntry : HeathenUIBehaviour
    {
        public virtual void ApplyEntry(ExtendedLeaderboardEntry entry)
        {

        }
    }

}
