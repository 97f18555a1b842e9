// Stand-in for the Heathen Steamworks kit's foundation manager, user data and user icon: no Steam user is ever found or shown.
using Steamworks;
using UnityEngine;

namespace HeathenEngineering.SteamApi.Foundation
{
    public class SteamUserData
    {
    }

    public static class SteamworksFoundationManager
    {
        public static SteamUserData _GetUserData(CSteamID id)
        {
            return null;
        }
    }
}

namespace HeathenEngineering.SteamApi.Foundation.UI
{
    public class SteamUserFullIcon : MonoBehaviour
    {
        public void LinkSteamUser(SteamUserData newUserData)
        {
        }
    }
}
