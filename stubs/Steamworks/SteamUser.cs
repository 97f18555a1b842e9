// Stand-in for Steamworks.NET's SteamUser, SteamFriends and SteamUtils: no Steam user, no avatar, no image.
namespace Steamworks
{
    public static class SteamUser
    {
        /// <summary>
        /// Returns the default ID in this stub, not the signed-in user's.
        /// </summary>
        public static CSteamID GetSteamID()
        {
            return default;
        }
    }

    public static class SteamFriends
    {
        public static int GetSmallFriendAvatar(CSteamID steamIDFriend)
        {
            return 0;
        }
    }

    public static class SteamUtils
    {
        public static bool GetImageSize(int iImage, out uint pnWidth, out uint pnHeight)
        {
            pnWidth = 0;
            pnHeight = 0;
            return false;
        }

        public static bool GetImageRGBA(int iImage, byte[] pubDest, int nDestBufferSize)
        {
            return false;
        }
    }
}
