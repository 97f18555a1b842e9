// Stand-in for Steamworks.NET's SteamUGC (workshop): with no Steam client, every call fails or finds nothing.
namespace Steamworks
{
    public static class SteamUGC
    {
        public static SteamAPICall_t CreateItem(AppId_t nConsumerAppId, EWorkshopFileType eFileType)
        {
            return default;
        }

        public static UGCUpdateHandle_t StartItemUpdate(AppId_t nConsumerAppId, PublishedFileId_t nPublishedFileID)
        {
            return default;
        }

        /// <summary>
        /// Ignores both arguments and returns false in this stub; Steamworks.NET hands them to the
        /// Steam client, which sets the title on a valid update handle.
        /// </summary>
        public static bool SetItemTitle(UGCUpdateHandle_t handle, string pchTitle)
        {
            return false;
        }

        public static bool SetItemDescription(UGCUpdateHandle_t handle, string pchDescription)
        {
            return false;
        }

        public static bool SetItemTags(UGCUpdateHandle_t updateHandle, string[] pTags)
        {
            return false;
        }

        public static bool SetItemVisibility(UGCUpdateHandle_t handle, ERemoteStoragePublishedFileVisibility eVisibility)
        {
            return false;
        }

        public static bool SetItemContent(UGCUpdateHandle_t handle, string pszContentFolder)
        {
            return false;
        }

        public static bool SetItemPreview(UGCUpdateHandle_t handle, string pszPreviewFile)
        {
            return false;
        }

        public static bool SetItemMetadata(UGCUpdateHandle_t handle, string pchMetaData)
        {
            return false;
        }

        public static SteamAPICall_t SubmitItemUpdate(UGCUpdateHandle_t handle, string pchChangeNote)
        {
            return default;
        }

        public static UGCQueryHandle_t CreateQueryUserUGCRequest(uint unAccountID, EUserUGCList eListType, EUGCMatchingUGCType eMatchingUGCType, EUserUGCListSortOrder eSortOrder, AppId_t nCreatorAppID, AppId_t nConsumerAppID, uint unPage)
        {
            return UGCQueryHandle_t.Invalid;
        }

        public static UGCQueryHandle_t CreateQueryUGCDetailsRequest(PublishedFileId_t[] pvecPublishedFileID, uint unNumPublishedFileIDs)
        {
            return UGCQueryHandle_t.Invalid;
        }

        public static bool SetSearchText(UGCQueryHandle_t handle, string pSearchText)
        {
            return false;
        }

        public static bool SetAllowCachedResponse(UGCQueryHandle_t handle, uint unMaxAgeSeconds)
        {
            return false;
        }

        public static bool SetReturnMetadata(UGCQueryHandle_t handle, bool bReturnMetadata)
        {
            return false;
        }

        public static SteamAPICall_t SendQueryUGCRequest(UGCQueryHandle_t handle)
        {
            return default;
        }

        /// <summary>
        /// Always gives default details and false, whatever the handle or index; Steamworks.NET
        /// copies the result from the Steam client's completed query.
        /// </summary>
        public static bool GetQueryUGCResult(UGCQueryHandle_t handle, uint index, out SteamUGCDetails_t pDetails)
        {
            pDetails = default;
            return false;
        }

        public static bool ReleaseQueryUGCRequest(UGCQueryHandle_t handle)
        {
            return false;
        }

        public static SteamAPICall_t UnsubscribeItem(PublishedFileId_t nPublishedFileID)
        {
            return default;
        }

        /// <summary>
        /// Writes nothing into the array and reports zero items in this stub; Steamworks.NET fills
        /// it with the user's subscribed items.
        /// </summary>
        public static uint GetSubscribedItems(PublishedFileId_t[] pvecPublishedFileID, uint cMaxEntries)
        {
            return 0;
        }

        public static uint GetItemState(PublishedFileId_t nPublishedFileID)
        {
            return 0;
        }

        public static bool GetItemInstallInfo(PublishedFileId_t nPublishedFileID, out ulong punSizeOnDisk, out string pchFolder, uint cchFolderSize, out uint punTimeStamp)
        {
            punSizeOnDisk = 0;
            pchFolder = "";
            punTimeStamp = 0;
            return false;
        }

        public static bool GetItemDownloadInfo(PublishedFileId_t nPublishedFileID, out ulong punBytesDownloaded, out ulong punBytesTotal)
        {
            punBytesDownloaded = 0;
            punBytesTotal = 0;
            return false;
        }

        public static bool DownloadItem(PublishedFileId_t nPublishedFileID, bool bHighPriority)
        {
            return false;
        }

        public static SteamAPICall_t StartPlaytimeTracking(PublishedFileId_t[] pvecPublishedFileID, uint unNumPublishedFileIDs)
        {
            return default;
        }

        public static SteamAPICall_t StopPlaytimeTrackingForAllItems()
        {
            return default;
        }
    }
}
