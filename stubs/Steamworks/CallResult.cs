// Stand-in for Steamworks.NET's CallResult<T>: with no Steam client running, no call result ever arrives.
using System;

namespace Steamworks
{
    public class CallResult<T>
    {
        public void Set(SteamAPICall_t hAPICall, Action<T, bool> func)
        {
        }

        public bool IsActive()
        {
            return false;
        }
    }
}
