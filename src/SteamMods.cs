/*
 * Manages the game's Steam Workshop items through the Steamworks UGC API: publishing, syncing
 * subscriptions, unsubscribing and playtime tracking. Publishing is a chain of async call results:
 * a search of the user's own published items decides between updating a match and creating a new
 * item, and creation then feeds into the same update-and-submit step. Syncing runs as a coroutine
 * on SteamStats.Instance: one details query fills SubscribedItems, then each queued id is
 * downloaded if needed, polled until installed and handed to per-item processing. IsDownloading,
 * SubscribedItems and DownloadQueue are static state shared by all of these steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Steamworks;
using UnityEngine;

public static class SteamMods
{
    /// <summary>
    /// App id passed to item creation, to item updates and as the consumer app of the user item
    /// query; SteamStats.AppId is initialised from it.
    /// </summary>
    public static readonly AppId_t WorkshopAppId = new AppId_t(1395830);

    /// <summary>
    /// Details of subscribed items keyed by published file id. Only the details query in
    /// ProcessPendingDownloads fills it, and both unsubscribe methods remove from it;
    /// ProcessDownloadedItem rejects any id missing here.
    /// </summary>
    private static Dictionary<PublishedFileId_t, SteamUGCDetails_t> SubscribedItems = new Dictionary<PublishedFileId_t, SteamUGCDetails_t>();
    /// <summary>
    /// Ids waiting for the sync coroutine, filled by DownloadSubscribed and drained one per
    /// iteration by ProcessPendingDownloads.
    /// </summary>
    private static Queue<PublishedFileId_t> DownloadQueue = new Queue<PublishedFileId_t>();
    private static bool isProcessingItem;

    /// <summary>
    /// Raised at the start of DownloadSubscribed and lowered once the coroutine has drained the
    /// queue, or at once when there are no subscriptions.
    /// </summary>
    public static bool IsDownloading { get; private set; }

    public static List<SteamUGCDetails_t> GetSubscribedItems()
    {
       // Returns a copy, so callers can keep or change the list without touching the map; it stays
       // empty until a sync's details query has completed.
       return new List<SteamUGCDetails_t>(SubscribedItems.Values);
    }

    public static void Unsubscribe(SteamUGCDetails_t mod)
    {
        // The local entry is removed before the request is sent, so the item leaves
        // GetSubscribedItems at once, whatever Steam later answers.
        SubscribedItems.Remove(mod.m_nPublishedFileId);

        var apiCall = SteamUGC.UnsubscribeItem(mod.m_nPublishedFileId);
        var call = new CallResult<RemoteStorageUnsubscribePublishedFileResult_t>();
        call.Set(apiCall, delegate(RemoteStorageUnsubscribePublishedFileResult_t callResult, bool isFail)
        {
            if (!isFail && callResult.m_eResult != EResult.k_EResultOK)
            {
                return;
            }
        });
        SteamTools.TrackApiCallStatus(apiCall, call, $"UnsubscribeItem_{mod.m_rgchTitle}");
    }

    /// <summary>
    /// Same request as Unsubscribe but keyed by a bare id, used by the sync for legacy and untagged
    /// items; the callback logs whatever the outcome, checking neither isFail nor the result code.
    /// </summary>
    public static void UnsubscribeSilent(PublishedFileId_t mod)
    {
        SubscribedItems.Remove(mod);
        
        var apiCall = SteamUGC.UnsubscribeItem(mod);
        var call = new CallResult<RemoteStorageUnsubscribePublishedFileResult_t>();
        call.Set(apiCall, delegate(RemoteStorageUnsubscribePublishedFileResult_t callResult, bool isFail)
        {
            Debug.LogFormat("Unsubscribed silently from: {0}", mod.m_PublishedFileId);
        });
        SteamTools.TrackApiCallStatus(apiCall, call, $"UnsubscribeItem_{mod.m_PublishedFileId}");
    }

    private static void PostToDiscord(string modUrl, string workshopTitle, string[] tags)
    {
    }

    /// <summary>
    /// Entry point for publishing, where the title alone decides between update and create. If the
    /// user's first search hit has exactly this title, that item is updated; a hit with another
    /// title, or no hit, makes a new item. If reading the first hit fails, only a warning is logged
    /// and nothing is uploaded.
    /// </summary>
    public static void CreateOrUpdateItem(string directory, string previewFilePath, string workshopTitle, string workshopDesc, string metadata, string[] tags)
    {
        Debug.LogFormat("MOD: Creating or updating item: {0} at {1}. Thread: {2}", workshopTitle, directory, Thread.CurrentThread);
        FindUsersItemByTitle(workshopTitle, delegate(SteamUGCQueryCompleted_t findItemRes, bool isFail)
        {
            Debug.LogFormat("MOD: Got find item result: {0} (res: {1})", findItemRes.m_unTotalMatchingResults, findItemRes.m_eResult);
            var foundItem = new SteamUGCDetails_t();
            //check to see if we found the item in the steam workshop
            if (findItemRes.m_unTotalMatchingResults > 0)
            {
                Debug.LogFormat("MOD: Found item {0} in user's workshop", workshopTitle);
                // The query handle is released only after this callback returns, so reading result
                // 0 here is still valid.
                if (SteamUGC.GetQueryUGCResult(findItemRes.m_handle, 0, out foundItem))
                {
                    Debug.LogFormat("MOD: Item details: {0}, {1}", foundItem.m_pchFileName, foundItem.m_rgchTitle);
                    // Uses C# string equality, an ordinal, case-sensitive match on the first
                    // result only; "My Track" and "my track" count as different items.
                    if (foundItem.m_rgchTitle == workshopTitle)
                    {
                        Debug.LogFormat("MOD: Found item {0} in user's workshop, so updating", workshopTitle);
                        UpdateItem(foundItem.m_nPublishedFileId, directory, previewFilePath, workshopTitle, workshopDesc, tags, false, metadata);
                        return;
                    }
                    else
                    {
                        Debug.LogFormat("MOD: Did not find item {0} in user's workshop", workshopTitle);
                        CreateItem(directory, previewFilePath, workshopTitle, workshopDesc, tags, metadata);
                    }
                }
                else
                {
                    Debug.LogWarningFormat("MOD: Found item, got results back, but UGC query failed!");
                }
            }
            else
            {
                Debug.LogFormat("MOD: Did not find item {0} in user's workshop", workshopTitle);
                CreateItem(directory, previewFilePath, workshopTitle, workshopDesc, tags, metadata);
            }
        });
    }

    /// <summary>
    /// Creates an empty community item, then on success runs UpdateItem with isCreated true to fill
    /// and upload it. If Steam reports that the user must first accept the workshop legal
    /// agreement, the agreement page is opened and the chain stops there; a failed call or non-OK
    /// result also stops, with just a log line.
    /// </summary>
    private static void CreateItem(string directory, string previewFilePath, string workshopTitle, string workshopDesc, string[] tags, string metadata)
    {
        var apiCall = SteamUGC.CreateItem(WorkshopAppId, EWorkshopFileType.k_EWorkshopFileTypeCommunity);
        var call = new CallResult<CreateItemResult_t>();

        call.Set(apiCall, delegate(CreateItemResult_t callRes, bool isFail)
        {
            Debug.LogFormat("MOD: Got response from create item result: {0} (is fail {1})", callRes.m_eResult, isFail);

            if (callRes.m_bUserNeedsToAcceptWorkshopLegalAgreement)
            {
                Debug.Log("you need to acceot legal workshop agreemnebnt");
                Application.OpenURL("https://steamcommunity.com/workshop/workshoplegalagreement/");
                return;
            }
            else if (isFail || callRes.m_eResult != EResult.k_EResultOK)
            {
                Debug.Log("Failed creating Steam Workshop item.");
                return;
            }
            UpdateItem(callRes.m_nPublishedFileId, directory, previewFilePath, workshopTitle, workshopDesc, tags, isCreated: true, metadata);
        });
        Debug.Log("Calling Steamtools create item");
        SteamTools.TrackApiCallStatus(apiCall, call, "CreateItem");
    }

    /// <summary>
    /// Starts Steam playtime tracking for the first len ids in mods; the result is only logged.
    /// </summary>
    public static void StartTrackingModUseTime(PublishedFileId_t[] mods, uint len)
    {
        var apiCall = SteamUGC.StartPlaytimeTracking(mods, len);
        var call = new CallResult<StartPlaytimeTrackingResult_t>();
        call.Set(apiCall, 
                delegate(StartPlaytimeTrackingResult_t callRes, bool isFail)
                {
                    Debug.LogFormat("Started tracking mod usage: {0}", callRes.m_eResult);
                });
        SteamTools.TrackApiCallStatus(apiCall, call, "StartModTimeTracking");
    }

    /// <summary>
    /// Stops tracking for every item at once, so no id list is needed; it is the counterpart of
    /// StartTrackingModUseTime.
    /// </summary>
    public static void StopTrackingModUseTime()
    {
        var apiCall = SteamUGC.StopPlaytimeTrackingForAllItems();
        var call = new CallResult<StopPlaytimeTrackingResult_t>();

        call.Set(apiCall,
                delegate(StopPlaytimeTrackingResult_t callRes, bool isFail)
                {
                    Debug.LogFormat("Stopped tracking all mod usage: {0}", callRes.m_eResult);
                });
        SteamTools.TrackApiCallStatus(apiCall, call, "StopModTimeTracking");
    }

    /// <summary>
    /// Fills one update handle with title, description, tags, public visibility, content folder,
    /// preview image and metadata, then submits it with a change note of "Item created in game" or
    /// "Item updated in game", chosen by isCreated. The setters must all run before
    /// SubmitItemUpdate, which sends what the handle holds at that point. On success the item's
    /// page is opened, and for a new item its URL, title and tags are also passed on.
    /// </summary>
    private static void UpdateItem(PublishedFileId_t fileId, string fileFolder, string previewFilePath, string workshopTitle, string workshopDesc, string[] tags, bool isCreated, string metadata)
    {
        Debug.LogFormat("LANRENEX: Updating item: {0}", workshopTitle);
        UGCUpdateHandle_t updateHandle = SteamUGC.StartItemUpdate(WorkshopAppId, fileId);
        SteamUGC.SetItemTitle(updateHandle, workshopTitle);
        SteamUGC.SetItemDescription(updateHandle, workshopDesc);
        SteamUGC.SetItemTags(updateHandle, tags);
        SteamUGC.SetItemVisibility(updateHandle, ERemoteStoragePublishedFileVisibility.k_ERemoteStoragePublishedFileVisibilityPublic);

        // Should give absolute folder path
        // https://partner.steamgames.com/doc/features/workshop/implementation#Uploading
        SteamUGC.SetItemContent(updateHandle, fileFolder);

        // Should give preview.jpg path
        SteamUGC.SetItemPreview(updateHandle, previewFilePath);

        SteamUGC.SetItemMetadata(updateHandle, metadata);

        string operationStr = isCreated ? "created" : "updated";
        Debug.Log(operationStr);
        var apiCall = SteamUGC.SubmitItemUpdate(updateHandle, $"Item {operationStr} in game");
        var call = new CallResult<SubmitItemUpdateResult_t>();
        Debug.LogFormat("Uploading Steam Workshop item: {0}", workshopTitle);

        call.Set(apiCall, delegate(SubmitItemUpdateResult_t callRes, bool isFail)
        {
            Debug.Log("got inside Call.Set!!!!");
            if (isFail || callRes.m_eResult != EResult.k_EResultOK)
            {
                Debug.LogErrorFormat("Failed uploading Steam Workshop item: {0}. Status: {1}", workshopTitle, callRes.m_eResult);
                return;
            }
            Debug.LogFormat("Successfully {1} Steam Workshop item: {0}", workshopTitle, operationStr);
            var fileUrl = GetModUrl(fileId);
            Application.OpenURL(fileUrl);
            if (isCreated)
            {
                PostToDiscord(fileUrl, workshopTitle, tags);
            }
        });

        SteamTools.TrackApiCallStatus(apiCall, call, "Update Item");
    }

    /// <summary>
    /// Builds the item's public page address from its numeric id; for id 42 the string ends in
    /// "id=42".
    /// </summary>
    public static string GetModUrl(PublishedFileId_t file)
    {
        return $"https://steamcommunity.com/sharedfiles/filedetails/?id={file.m_PublishedFileId}";
    }

    /// <summary>
    /// Queries the current user's published items, newest first, first page only, narrowed by the
    /// title as search text and with cached responses disallowed. resultCB only ever sees a
    /// successful query, so its bool argument is always false. The handle is released right after
    /// resultCB returns, so results must be read inside it.
    /// </summary>
    public static void FindUsersItemByTitle(string title, Action<SteamUGCQueryCompleted_t, bool> resultCB)
    {

        UGCQueryHandle_t userPublishedQuery = SteamUGC.CreateQueryUserUGCRequest(SteamUser.GetSteamID().GetAccountID(), EUserUGCList.k_EUserUGCList_Published, EUGCMatchingUGCType.k_EUGCMatchingUGCType_Items, EUserUGCListSortOrder.k_EUserUGCListSortOrder_CreationOrderDesc, SteamStats.AppId, WorkshopAppId, 1);
        SteamUGC.SetSearchText(userPublishedQuery, title);
        SteamUGC.SetAllowCachedResponse(userPublishedQuery, 0);

        // An invalid handle ends the call with only a log line and resultCB is never run, so
        // CreateOrUpdateItem then uploads nothing.
        if (userPublishedQuery == UGCQueryHandle_t.Invalid)
        {
            Debug.LogErrorFormat("MOD: UGC query handle is invalid");
            return;
        }

        SteamAPICall_t apiCall = SteamUGC.SendQueryUGCRequest(userPublishedQuery);
        var call = new CallResult<SteamUGCQueryCompleted_t>();
        call.Set(apiCall, delegate(SteamUGCQueryCompleted_t callRes, bool isFail)
        {
            // On failure the callback never fires.
            if (isFail || callRes.m_eResult != EResult.k_EResultOK)
            {
                Debug.LogErrorFormat("MOD: Could not query data, result is failure: {0}, {1}", isFail, callRes.m_eResult);
                SteamUGC.ReleaseQueryUGCRequest(callRes.m_handle);
                return;
            }
            resultCB(callRes, isFail);
            SteamUGC.ReleaseQueryUGCRequest(callRes.m_handle);
        });
        SteamTools.TrackApiCallStatus(apiCall, call, "Find Users Item");
    }

    /// <summary>
    /// Rebuilds subscription state from scratch: both collections are emptied, subscribed ids are
    /// read into a 1024-slot buffer and queued, and the coroutine gets the buffer plus the real
    /// count. Example: with 3 subscriptions, slots 0–2 hold ids and the coroutine reads only those.
    /// SteamStats.Instance must already be set, because the coroutine runs on it.
    /// </summary>
    public static void DownloadSubscribed()
    {
        IsDownloading = true;

        SubscribedItems.Clear();
        DownloadQueue.Clear();

        Debug.Log("Want to clear Workshop Cached Resources");

        var subscribedItems = new PublishedFileId_t[1024];
        uint subscribedCount = SteamUGC.GetSubscribedItems(subscribedItems, 1024);

        for (int i = 0; i < subscribedCount; ++i)
        {
            PublishedFileId_t item = subscribedItems[i];

            DownloadQueue.Enqueue(item);

        }

        if (subscribedCount > 0)
        {
            SteamStats.Instance.StartCoroutine(ProcessPendingDownloads(subscribedItems, subscribedCount));
        }
        else
        {
            IsDownloading = false;
        }
    }

    /// <summary>
    /// Runs in two phases. First, one details query with metadata and no cache fills
    /// SubscribedItems, replacing entries that already exist; its handle is released only once the
    /// call result is no longer active. Then each queued id is checked: legacy items are
    /// unsubscribed and skipped, and the rest are downloaded unless already current. If the details
    /// query fails, downloads still go ahead, but ProcessDownloadedItem then rejects every item.
    /// </summary>
    private static IEnumerator ProcessPendingDownloads(PublishedFileId_t[] publishedFiles, uint length)
    {
        var detailsReq = SteamUGC.CreateQueryUGCDetailsRequest(publishedFiles, length);
        SteamUGC.SetReturnMetadata(detailsReq, true);
        SteamUGC.SetAllowCachedResponse(detailsReq, 0);
        var detailsApiCall = SteamUGC.SendQueryUGCRequest(detailsReq);
        var detailsResult = new CallResult<SteamUGCQueryCompleted_t>();
        detailsResult.Set(detailsApiCall, delegate(SteamUGCQueryCompleted_t callRes, bool isFail)
        {
            if (isFail || callRes.m_eResult != EResult.k_EResultOK)
            {
                Debug.LogErrorFormat("Could not download published file data: {0} (fail: {1})", callRes.m_eResult, isFail);
                return;
            }
            SteamUGCDetails_t details;
            for (uint i = 0; i < callRes.m_unNumResultsReturned; i++)
            {
                if (SteamUGC.GetQueryUGCResult(callRes.m_handle, i, out details))
                {
                    if (SubscribedItems.ContainsKey(details.m_nPublishedFileId))
                    {
                        SubscribedItems[details.m_nPublishedFileId] = details;
                    }
                    else
                    {
                        SubscribedItems.Add(details.m_nPublishedFileId, details);
                    }
                }
                else
                {
                    Debug.LogErrorFormat("Could not get query ugc result on item: {0}", i);
                }
            }
        });

        // Wait for query to end before proceeding, otherwise SubscribedItems is empty
        while (detailsResult.IsActive())
        {
            yield return new WaitForSeconds(0.05f);
        }
        SteamUGC.ReleaseQueryUGCRequest(detailsReq);

        // If we have a queri'd response, go ahead and process the items, downloading if needs be
        while (DownloadQueue.Count > 0)
        {
            PublishedFileId_t item = DownloadQueue.Dequeue();
            // GetItemState returns a bit mask, so each test below isolates one flag.
            var state = (EItemState)SteamUGC.GetItemState(item);

            if ((state & EItemState.k_EItemStateLegacyItem) == EItemState.k_EItemStateLegacyItem)
            {
                UnsubscribeSilent(item);
                continue;
            }

            // Example: a state of Installed alone is up to date and skips both the download and
            // the wait; Installed plus NeedsUpdate, or no Installed bit, triggers a
            // normal-priority download.
            bool isUpToDate = (state & EItemState.k_EItemStateNeedsUpdate) != EItemState.k_EItemStateNeedsUpdate
                              && (state & EItemState.k_EItemStateInstalled) == EItemState.k_EItemStateInstalled;
            if (!isUpToDate)
            {
                SteamUGC.DownloadItem(item, false);
            }

            // The condition is the exact negation of isUpToDate, re-read every 0.1 s, so the loop
            // ends once the item is installed with no update pending.
            while ((state & EItemState.k_EItemStateNeedsUpdate) == EItemState.k_EItemStateNeedsUpdate
                   || (state & EItemState.k_EItemStateInstalled) != EItemState.k_EItemStateInstalled)
            {
                ulong downloaded, total;
                if (SteamUGC.GetItemDownloadInfo(item, out downloaded, out total))
                {
                    Debug.LogFormat("Downloaded {0}/{1} bytes of {2}", downloaded, total, item.m_PublishedFileId);
                }
                else
                {
                    Debug.LogErrorFormat("Could not get item download info! {0}", item.m_PublishedFileId);
                }
                state = (EItemState)SteamUGC.GetItemState(item);

                yield return new WaitForSeconds(0.1f);
            }

            // Errors are caught per item, so one failing mod doesn't stop the rest of the queue.
            try
            {
                ProcessDownloadedItem(item);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat("Failed processing mod: {0}: {1}", item.m_PublishedFileId, ex.Message);
                Debug.LogException(ex);
            }

            yield return new WaitForSeconds(0.01f);
        }

        // Reached only after the queue is empty; it lowers the flag raised by DownloadSubscribed.
        IsDownloading = false;
    }

    /// <summary>
    /// Handles an item already on disk. It needs both a details entry from the sync's query and
    /// install info from Steam, whose folder path is read with a 1024-character limit.
    /// </summary>
    private static void ProcessDownloadedItem(PublishedFileId_t item)
    {
        if (!SubscribedItems.ContainsKey(item))
        {
            Debug.LogErrorFormat(
                "ProcesDownloadedItem is trying an item which is not in SubscribedItems list! {0}. Available: {1}",
                item.m_PublishedFileId,
                string.Join(", ", SubscribedItems.Keys.Select(i => i.m_PublishedFileId.ToString()))
            );
            return;
        }

        ulong sizeOnDisk;
        string fullFolderPath;
        uint timeStamp;
        if (SteamUGC.GetItemInstallInfo(item, out sizeOnDisk, out fullFolderPath, 1024, out timeStamp))
        {
            SteamUGCDetails_t details = SubscribedItems[item];

            // The type comes from the start of the tags string, which Steamworks returns
            // comma-separated: "Track,Desert" takes this branch and "Car" the next, while
            // "Desert,Track" or an empty string unsubscribes the item.
            if (details.m_rgchTags.StartsWith("Track"))
            {
                Debug.LogErrorFormat("CachedResources.LoadWorkshopTrack: {0} ({1})", details, fullFolderPath);
            }
            else if (details.m_rgchTags.StartsWith("Car"))
            {
                Debug.LogErrorFormat("CachedResources.LoadWorkshopCar: {0} ({1})", details, fullFolderPath);
            }
            else
            {
                Debug.LogWarningFormat("Unsubscribing unknown item: {0}", details.m_rgchTitle);
                UnsubscribeSilent(item);
            }
            Debug.LogError("load.loaded_mod: {0} ({1})");
        }
        else
        {
            Debug.LogErrorFormat("MOD: Failed downloading: {0} ({1})", fullFolderPath, item.m_PublishedFileId);
        }
    }
}
