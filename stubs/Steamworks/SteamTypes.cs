// Stand-in for Steamworks.NET's handle, id, result and enum types that the game's code uses.
using System;

namespace Steamworks
{
    public struct AppId_t
    {
        public uint m_AppId;

        public AppId_t(uint value)
        {
            m_AppId = value;
        }
    }

    public struct CSteamID
    {
        /// <summary>
        /// Always 0 here, since this stub holds no ID at all; in Steamworks.NET it returns the
        /// account ID part of the 64-bit Steam ID.
        /// </summary>
        public uint GetAccountID()
        {
            return 0;
        }
    }

    public struct PublishedFileId_t
    {
        public ulong m_PublishedFileId;
    }

    public struct SteamAPICall_t
    {
    }

    public record struct UGCQueryHandle_t(ulong m_UGCQueryHandle)
    {
        public static readonly UGCQueryHandle_t Invalid = new UGCQueryHandle_t(0xffffffffffffffff);
    }

    public struct UGCUpdateHandle_t
    {
    }

    public struct SteamItemDef_t
    {
    }

    public struct SteamItemDetails_t
    {
    }

    public struct LeaderboardEntry_t
    {
        public CSteamID m_steamIDUser;
        public int m_nGlobalRank;
        public int m_nScore;
    }

    public struct SteamUGCDetails_t
    {
        public PublishedFileId_t m_nPublishedFileId;
        public string m_rgchTitle;
        public string m_pchFileName;
        public string m_rgchTags;
    }

    public struct SteamUGCQueryCompleted_t
    {
        public UGCQueryHandle_t m_handle;
        public EResult m_eResult;
        public uint m_unNumResultsReturned;
        public uint m_unTotalMatchingResults;
    }

    public struct CreateItemResult_t
    {
        public EResult m_eResult;
        public PublishedFileId_t m_nPublishedFileId;
        public bool m_bUserNeedsToAcceptWorkshopLegalAgreement;
    }

    public struct SubmitItemUpdateResult_t
    {
        public EResult m_eResult;
    }

    public struct RemoteStorageUnsubscribePublishedFileResult_t
    {
        public EResult m_eResult;
    }

    public struct StartPlaytimeTrackingResult_t
    {
        public EResult m_eResult;
    }

    public struct StopPlaytimeTrackingResult_t
    {
        public EResult m_eResult;
    }

    public enum EResult
    {
        k_EResultOK = 1
    }

    [Flags]
    public enum EItemState
    {
        k_EItemStateLegacyItem = 2,
        k_EItemStateInstalled = 4,
        k_EItemStateNeedsUpdate = 8
    }

    public enum EWorkshopFileType
    {
        k_EWorkshopFileTypeCommunity
    }

    public enum ERemoteStoragePublishedFileVisibility
    {
        k_ERemoteStoragePublishedFileVisibilityPublic
    }

    public enum EUserUGCList
    {
        k_EUserUGCList_Published
    }

    public enum EUGCMatchingUGCType
    {
        k_EUGCMatchingUGCType_Items
    }

    public enum EUserUGCListSortOrder
    {
        k_EUserUGCListSortOrder_CreationOrderDesc
    }
}
