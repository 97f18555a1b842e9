// Stand-in for the Heathen Steamworks kit's leaderboard download result and item price categories.
namespace HeathenEngineering.SteamApi.PlayerServices
{
    public struct LeaderboardScoresDownloaded
    {
    }

    public enum ValvePriceCategories
    {
        VLV100
    }
}
