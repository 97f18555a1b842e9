/*
 * Declares the achievement and stat identifier strings, plus small records for achievements and
 * for integer and float stats. Each stat keeps two values: SteamValue, the reference copy, and
 * DirtyValue, the working copy that Value reports and that increments change. Load copies the
 * reference into the working copy, and Flush copies it back once IsFlushNeeded says they differ.
 * SteamStats is the MonoBehaviour that publishes itself as the static Instance when it wakes.
 */
using System;
using I2.Loc;
using MoreMountains.NiceVibrations;
using Sigtrap.Relays;
using Steamworks;
using UnityEngine;
using Random = UnityEngine.Random;
using static SteamTools;

/// <summary>
/// Achievement identifier constants, each prefixed ACH_. An instance holds one achievement's id
/// plus display and unlock fields, of which the constructor sets only Id; the rest stay at their
/// defaults until filled in.
/// </summary>
public class Achievement
{
	public const string TRACK_ED_1_TRACK = "ACH_TRACK_ED_1_TRACK";
    public const string TRACK_ED_10_TRACKS = "ACH_TRACK_ED_10_TRACKS";
    public const string TRACK_ED_100_TRACKS = "ACH_TRACK_ED_100_TRACKS";
    public const string HIT_1_PEOPLE = "ACH_HIT_1_PEOPLE";
    public const string HIT_100_PEOPLE = "ACH_HIT_100_PEOPLE";
    public const string HIT_1000_PEOPLE = "ACH_HIT_1000_PEOPLE";
    public const string HIT_10000_PEOPLE = "ACH_HIT_10000_PEOPLE";
    public const string MENU_GRAB_CAR = "ACH_MENU_GRAB_CAR";
    public const string FAIL_CAMPAIGN = "ACH_FAIL_CAMPAIGN";
    public const string WIN_1_CAMPAIGN = "ACH_WIN_1_CAMPAIGN";
    public const string WIN_5_CAMPAIGNS = "ACH_WIN_5_CAMPAIGNS";
    public const string WIN_CAMPAIGN_50_DIFF = "ACH_WIN_CAMPAIGN_50_DIFF";
    public const string WIN_CAMPAIGN_100_DIFF = "ACH_WIN_CAMPAIGN_100_DIFF";
    public const string WIN_CAMPAIGN_HARDCORE = "ACH_WIN_CAMPAIGN_HARDCORE";
    public const string WIN_CAMPAIGN_ALL_GOLD = "ACH_WIN_CAMPAIGN_ALL_GOLD";
    public const string COSMOS = "ACH_COSMOS";
    public const string MASS_SQUISH = "ACH_MASS_SQUISH";
    public const string WIN_DAMAGED_CAR = "ACH_WIN_DAMAGED_CAR";
    public const string WRECK_CAR = "ACH_WRECK_CAR";
    public const string REPAIR_90_CAR = "ACH_REPAIR_90_CAR";
    public const string CAMPAIGN_COOP_WIN = "ACH_CAMPAIGN_COOP_WIN";
    public const string PARTY = "ACH_PARTY";
    public const string FINISH_100_LAPS = "ACH_FINISH_100_LAPS";
    public const string DRIFT_10_SECONDS = "ACH_DRIFT_10_SECONDS";
    public const string DRIFT_30_SECONDS = "ACH_DRIFT_30_SECONDS";
    public const string DRIFT_60_SECONDS = "ACH_DRIFT_60_SECONDS";
    public const string JUMP_50_METERS = "ACH_JUMP_50_M";
    public const string JUMP_100_METERS = "ACH_JUMP_100_M";
    public const string JUMP_150_METERS = "ACH_JUMP_150_M";
    public const string DRIVE_1_KM = "ACH_DRIVE_1_KM";
    public const string DRIVE_5_KM = "ACH_DRIVE_5_KM";
    public const string DRIVE_10_KM = "ACH_DRIVE_10_KM";
    public const string DRIVE_21_KM = "ACH_DRIVE_21_KM";
    public const string DRIVE_42_KM = "ACH_DRIVE_42_KM";
    public const string DRIVE_100_KM = "ACH_DRIVE_100_KM";
    public const string DRIVE_1000_KM = "ACH_DRIVE_1000_KM";
    public const string DRIVE_10000_KM = "ACH_DRIVE_10000_KM";
    public const string GRAND_THEFT_AUTO = "ACH_GRAND_THEFT_AUTO";
    public const string PEDESTRIAN = "ACH_PEDESTRIAN";
    public const string RESURRECTION = "ACH_RESURRECTION";
    public const string MILLIONAIRE = "ACH_MILLIONAIRE";
    public const string TRANSCENDED = "ACH_TRANSCENDED";
    public const string PHOTOGRAPHER = "ACH_PHOTOGRAPHER";
    public const string MECHANIC = "ACH_MECHANIC";
    public const string FRAG_1 = "ACH_FRAG_1";
    public const string FRAG_100 = "ACH_FRAG_100";
    public const string FREEDOM = "ACH_FREEDOM";
    public string Id;
    public string Name;
    public string Description;
    public bool IsAchieved;
    public float AchievedPercent;
    public string AchievedImage;
    public string LockedImage;
    public string Hidden;
    public uint UnlockTime;
    public bool SkipPercentages;

    public Achievement(string id)
    {
        Id = id;
    }
}

/// <summary>
/// Float stat with the same two-value scheme as GameStat, but compared with a tolerance:
/// IsFlushNeeded is true only when the values differ by more than 0.001. Example: SteamValue 10
/// with DirtyValue 10.0005 needs no flush, while 10.002 does.
/// </summary>
public class GameStatFloat
{
    public const string NUM_KM_DRIVEN = "STAT_KM_DRIVEN";

    public string Id;
    public float SteamValue;
    private bool isLoaded;
    public float DirtyValue;
    public bool IsLoaded => isLoaded;
    public float Value => DirtyValue;
    public bool IsFlushNeeded => Mathf.Abs(DirtyValue - SteamValue) > 0.001f;

    /// <summary>
    /// Copies the working value into SteamValue, after which IsFlushNeeded is false; it sends
    /// nothing by itself.
    /// </summary>
    public void Flush()
    {
        SteamValue = DirtyValue;
    }

    /// <summary>
    /// Zeroes both values and clears the loaded flag, so IsLoaded stays false until the next Load.
    /// </summary>
    public void Reset()
    {
        SteamValue = DirtyValue = 0f;
        isLoaded = false;
    }

    /// <summary>
    /// Call only after SteamValue has been set, since any earlier changes to DirtyValue are
    /// overwritten here.
    /// </summary>
    public void Load()
    {
        DirtyValue = SteamValue;
        isLoaded = true;
    }

    public void IncrementBy(float amount)
    {
        DirtyValue += amount;
    }

    public void SetValue(float val)
    {
        DirtyValue = val;
    }

    public GameStatFloat(string id)
    {
        Id = id;
    }
}

/// <summary>
/// Integer stat whose IsFlushNeeded compares exactly. Example: after a flush, Increment() makes a
/// flush needed, but a following IncrementBy(-1) makes it unneeded again.
/// </summary>
public class GameStat
{
    public const string NUM_PEOPLE_HIT = "STAT_NUM_PEOPLE_HIT";
    public const string NUM_LONGEST_JUMP = "STAT_LONGEST_JUMP";
    public const string NUM_METERS_JUMPED = "STAT_METERS_JUMPED";
    public const string NUM_TRACKS_CREATED = "STAT_NUM_TRACKS_CREATED";
    public const string NUM_WINS = "STAT_NUM_WINS";
    public const string NUM_WINS_1ST = "STAT_NUM_WINS_1ST";
    public const string NUM_CAMPAIGNS_WON = "STAT_NUM_CAMPAIGNS_WON";
    public const string NUM_LEVEL_REACHED = "STAT_LEVEL_REACHED";
    public const string NUM_SEASON_REACHED = "STAT_SEASON_REACHED";
    public const string NUM_CASH_EARNED = "STAT_CASH_EARNED";
    public const string NUM_XP_GAINED = "STAT_XP_GAINED";
    public const string NUM_FRAGS = "STAT_FRAGS";
    public const string NUM_SECONDS_DRIFTED = "STAT_SECONDS_DRIFTED";
    public const string VERSION = "STAT_VERSION";

    public string Id;
    public int SteamValue = 0;
    public int DirtyValue = 0;
    private bool isLoaded;
    public bool IsLoaded => isLoaded;
    public int Value => DirtyValue;
    public bool IsFlushNeeded => DirtyValue != SteamValue;

    public void Flush()
    {
        SteamValue = DirtyValue;
    }

    /// <summary>
    /// As in GameStatFloat, this overwrites DirtyValue, so increments made before loading are lost.
    /// </summary>
    public void Load()
    {
        DirtyValue = SteamValue;
        isLoaded = true;
    }

    public void Reset()
    {
        DirtyValue = SteamValue = 0;
        isLoaded = false;
    }

    public void Increment()
    {
        DirtyValue++;
    }

    public void IncrementBy(int amount)
    {
        DirtyValue += amount;
    }

    public void SetValue(int val)
    {
        DirtyValue = val;
    }

    public GameStat(string id)
    {
        Id = id;
    }
}

/// <summary>
/// The Steam manager's MonoBehaviour: SteamMods runs its coroutines here, and AppId is the game's
/// own app id, the one its workshop items are made for.
/// </summary>
public class SteamStats : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and null until a SteamStats object has woken. SteamMods.DownloadSubscribed
    /// starts its coroutine through it, so a sync must not begin before then. A second instance
    /// waking replaces the first.
    /// </summary>
    public static SteamStats Instance;
    /// <summary>
    /// Set once at type initialisation, so FindUsersItemByTitle passes the same id as both creator
    /// and consumer app.
    /// </summary>
    public static AppId_t AppId = SteamMods.WorkshopAppId;

    void Awake()
    {
        Instance = this;
    }
}
