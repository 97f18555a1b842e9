/*
 * Serializable Unity event that hands a LeaderboardScoresDownloaded result to listeners set in the
 * inspector.
 */
using System;
using UnityEngine.Events;

namespace HeathenEngineering.SteamApi.PlayerServices
{
    [Serializable]
    public class LeaderboardScoresDownloadedEvent : UnityEvent<LeaderboardScoresDownloaded>
    {

    }

}
