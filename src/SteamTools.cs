using System.Collections;
using Steamworks;
using UnityEngine;

/// <summary>
/// Helpers for Steam API calls.
/// </summary>
public static class SteamTools
{
    /// <summary>
    /// Keeps the call result referenced until it has fired (Steam drops a collected CallResult),
    /// then logs the call.
    /// </summary>
    public static void TrackApiCallStatus<T>(SteamAPICall_t call, CallResult<T> result, string label)
    {
        Debug.Log("Steam call started: " + label);
        SteamStats.Instance.StartCoroutine(WaitForResult(result, label));
    }

    static IEnumerator WaitForResult<T>(CallResult<T> result, string label)
    {
        while (result.IsActive())
        {
            yield return null;
        }
        Debug.Log("Steam call finished: " + label);
    }
}
