/*
 * Keeps the player's progress, stats, outfits and per-session state on one object that survives
 * scene loads, reached through the static instance. Save and Load pass the work to
 * PlatformScript.instance. InternalSave copies the persisted fields into a PlayerData, and
 * InternalLoad copies them back; both share list objects rather than copying them. Outfits are
 * stored separately as pretty-printed JSON in Outfits.json under Application.persistentDataPath,
 * through SaveOutfit and LoadOutfit. CheckAnalytics compares a play timer with a table of
 * thresholds and advances a per-area counter when one is passed.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System;

public class SaveManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake to run. SaveOutfit, LoadOutfit and CheckAnalytics work on this object
    /// even when they are called through another SaveManager component.
    /// </summary>
    public static SaveManager instance;

    public float editorVersion = 1f;

    /// <summary>
    /// InternalSave hands these progress lists to PlayerData by reference, and InternalLoad
    /// replaces them with PlayerData's own list objects.
    /// </summary>
    public List<int> completedLevels = new List<int>();
    public List<int> completedLevelsWithPar = new List<int>();
    public List<int> completedLevelsWithNoRotation = new List<int>();
    public List<float> completedTimer = new List<float>();
    public List<int> unlockedItems = new List<int>();
    public List<int> tokensGrabbed = new List<int>();
    public int amountOfTokens = 0;
    public float expToGive;
    public float curExp;
    /// <summary>
    /// Saved two ways: by reference into PlayerData, and as a deep copy into Outfits.json.
    /// LoadOutfit writes into entries that already exist, so this list must already hold one entry
    /// for each stored outfit.
    /// </summary>
    public List<PlayerOutfitData> outfitDatas = new List<PlayerOutfitData>();
    public Vector2 longLevelPos;
    /// <summary>
    /// Must be a unit quaternion, because only x, y and z are stored and w is rebuilt from them on
    /// load.
    /// </summary>
    public Quaternion longLevelRot;
    public float longLevelTimer;

    public List<int> seasonEventList = new List<int>();
    public int firstTimeShownUnlockText;
    public List<int> longLevelEventList = new List<int>();

    public List<string> customLevelPath = new List<string>();
    public List<string> customLevelNames = new List<string>();

    public int amountOfActivePlayers = 1;
    public List<int> listOfPickedUpUnlocks = new List<int>();
    public List<int> customSoundFilesPlayed = new List<int>();

    /// <summary>
    /// Thresholds read by CheckAnalytics, one per step, each compared with a timer using a strict
    /// greater-than. Only indices 0 to 4 have event names; a threshold passed beyond that still
    /// advances the area counter without sending anything.
    /// </summary>
    public List<int> analyticsTimeLevels = new List<int>();

    [Header("Versus")]
    public List<LevelHolder> versusLevels = new List<LevelHolder>();
    public List<int> playerVersusWins = new List<int>();
    public List<int> versusJumps = new List<int>();
    public List<int> versusFalls = new List<int>();

    //Custom
    public List<string> uTags = new List<string>();

    //Player Outifts
    public List<int> plOneOutfit = new List<int>();
    public List<int> plTwoOutfit = new List<int>();
    public List<int> plThreeOutfit = new List<int>();
    public List<int> plFourOutfit = new List<int>();

    [Header("Stats")]
    public int maxSoloLevels;
    public int maxCoopLevels;
    public float timeSpentInEditor;
    public int versusRoundsPlayed;

    /// <summary>
    /// InternalSave copies none of the fields under this header except editorTutorialClosed and
    /// showInGameTimer, which InternalSave and InternalLoad both carry.
    /// </summary>
    [Header("Session Only Saves")]
    public bool startup;
    public string steamUserName;
    public float currentLevelTimer;
    public bool debugActive;
    public Vector2 latestCheckpoint;
    public string testLevelName;
    public bool returnToEditor;
    public int editorTutorialClosed;
    public TextAsset currentLevel;
    public LevelHolder currentHolder;
    public bool currentTokenGrabbed;
    public Vector3 editorCamPos;
    public float editorCamZoom;
    public bool customPlayerSpawn;
    public bool usingLevelEditor;
    public int showInGameTimer;
    public bool usingForceJump;
    public bool usingGameSpeed;

    [Space]
    public float storyTimer;
    public float peakTimer;
    public float editorTimer;
    public float customTimer;
    /// <summary>
    /// CheckAnalytics raises the counter that matches the area name (StoryLevel, PeakLevel, Editor
    /// or CustomLevel), one step for each threshold that area passes.
    /// </summary>
    public int storyAnalyticsIndex;
    public int peakAnalyticsIndex;
    public int editorAnalyticsIndex;
    public int customAnalyticsIndex;

    [Header("Upload Sessions Variables")]
    public Sprite uLevelImage;
    public string uLevelName;
    public string uLevelDesc;

    /// <summary>
    /// Of the achievement fields, only achJumpThousand and achZeroGrav go through PlayerData;
    /// InternalSave does not write the rest.
    /// </summary>
    [Header("Achievement")]
    public int achJumpThousand;
    public int achZeroGrav;
    [Space]
    public int achJumpThousandIndex;
    public int achUnlockTenIndex;
    public int achUnlockFortyIndex;
    public int achFallFourSecondsIndex;
    public int achHalfParIndex;
    public int achJumpWithoutTouchingGround;
    public int beatPeak;
    public int beatPeakUnderTime;
    public int achBeatStory;
    public int achTenParTime;
    public int achStoryParTime;
    public int achTenCustom;
    public int achTenCustomIndex;
    public int achUploadLevel;
    public int achOneRotation;
    public int achStoryRotation;
    public int achAllRare;

    void Awake()
    {
        // Detached first because DontDestroyOnLoad only keeps root objects; a duplicate is also
        // detached before it is destroyed.
        transform.SetParent(null);

        // The first copy becomes the instance and survives scene loads; any later copy, such as
        // one in a scene loaded again, destroys its own GameObject.
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
            Destroy(gameObject);
    }

    public void Save()
    {
        // Needs PlatformScript.instance to be set.
        PlatformScript.instance.Save();
    }

    public void InternalSave(PlayerData data, MemoryStream ms)
    {
        // Lists are assigned, not copied, so data shares them with this manager, and later edits
        // here also appear in data.
        data.outfitDatas = outfitDatas;
        data.completedLevels = completedLevels;
        data.completedTimer = completedTimer;
        data.unlockedItems = unlockedItems;
        data.tokensGrabbed = tokensGrabbed;
        data.curExp = curExp;
        data.timeSpentInEditor = timeSpentInEditor;
        data.longLevelPosX = longLevelPos.x;
        data.longLevelPosY = longLevelPos.y;
        // Only x, y and z of the rotation are stored, turned so that w >= 0 (q and -q are the same turn);
        // loading works w out from them.
        float rotSign = longLevelRot.w < 0f ? -1f : 1f;
        // Example: a rotation held as (0, 0, -0.6, -0.8) has w < 0, so (0, 0, 0.6) is written;
        // loading rebuilds w as 0.8, which is the same turn.
        data.longLevelRotX = rotSign * longLevelRot.x;
        data.longLevelRotY = rotSign * longLevelRot.y;
        data.longLevelRotZ = rotSign * longLevelRot.z;
        data.amountOfTokens = amountOfTokens;
        data.seasonEventList = seasonEventList;
        data.firstTimeShownUnlockText = firstTimeShownUnlockText;
        data.longLevelEventList = longLevelEventList;
        data.completedLevelsNoRotation = completedLevelsWithNoRotation;
        data.completedLevelsWithPar = completedLevelsWithPar;
        data.achJumpThousand = achJumpThousand;
        data.longLevelTimer = longLevelTimer;
        data.achZeroGrav = achZeroGrav;
        data.editorTutorialClosed = editorTutorialClosed;
        data.showInGameTimer = showInGameTimer;
        data.versusRoundsPlayed = versusRoundsPlayed;
    }

    public void Load()
    {
        PlatformScript.instance.Load();
    }

    public void InternalLoad(PlayerData data)
    {
        // Takes data's list objects as they are, so a null list in data leaves the field null.
        completedLevels = data.completedLevels;
        completedTimer = data.completedTimer;
        unlockedItems = data.unlockedItems;
        tokensGrabbed = data.tokensGrabbed;
        curExp = data.curExp;
        timeSpentInEditor = data.timeSpentInEditor;
        longLevelPos.x = data.longLevelPosX;
        longLevelPos.y = data.longLevelPosY;
        // w follows from x, y and z, as InternalSave keeps it >= 0 for a unit quaternion.
        longLevelRot.x = data.longLevelRotX;
        longLevelRot.y = data.longLevelRotY;
        longLevelRot.z = data.longLevelRotZ;
        // Example: a stored (0, 0, 0.6) gives w = sqrt(1 - 0.36) = 0.8. Max(0, ...) stops rounding
        // on a near-unit quaternion from producing the square root of a negative number, which
        // would give NaN.
        longLevelRot.w = Mathf.Sqrt(Mathf.Max(0f, 1f - data.longLevelRotX * data.longLevelRotX - data.longLevelRotY * data.longLevelRotY - data.longLevelRotZ * data.longLevelRotZ));
        amountOfTokens = data.amountOfTokens;
        seasonEventList = data.seasonEventList;
        firstTimeShownUnlockText = data.firstTimeShownUnlockText;
        longLevelEventList = data.longLevelEventList;

        completedLevelsWithPar = data.completedLevelsWithPar;
        completedLevelsWithNoRotation = data.completedLevelsNoRotation;

        achJumpThousand = data.achJumpThousand;

        longLevelTimer = data.longLevelTimer;
        achZeroGrav = data.achZeroGrav;
        editorTutorialClosed = data.editorTutorialClosed;
        showInGameTimer = data.showInGameTimer;
        versusRoundsPlayed = data.versusRoundsPlayed;
    }

    public void ResetCurrentSave()
    {
        // Lists are cleared in place, so a PlayerData filled earlier by InternalSave, which shares
        // these lists, is emptied as well.
        completedLevels.Clear();
        completedTimer.Clear();
        completedLevelsWithNoRotation.Clear();
        completedLevelsWithPar.Clear();
        unlockedItems.Clear();
        tokensGrabbed.Clear();
        amountOfTokens = 0;
        curExp = 0f;
        longLevelPos = Vector2.zero;
        // Identity has x, y and z of 0 and w of 1, so it saves as three zeros and loads back as
        // identity.
        longLevelRot = Quaternion.identity;
        longLevelTimer = 0f;
        achZeroGrav = 0;
        editorTutorialClosed = 0;
        showInGameTimer = 0;
        versusRoundsPlayed = 0;
    }

    public void SaveOutfit()
    {
        Debug.Log("Save outfit");
        string fileName = "Outfits";

        if (File.Exists(Application.persistentDataPath + "/" + fileName + ".json"))
            File.Delete(Application.persistentDataPath + "/" + fileName + ".json");

        OutfitData outfitData = new OutfitData();

        List<PlayerOutfitData> playerOutfitData = new List<PlayerOutfitData>();

        // Each entry is rebuilt as a new PlayerOutfitData with its legs copied one by one, so the
        // written snapshot shares no lists with outfitDatas.
        for (int p = 0; p < instance.outfitDatas.Count; p++)
        {
            PlayerOutfitData playerData = new PlayerOutfitData();

            for(int q = 0; q < instance.outfitDatas[p].plLegs.Count; q++)
            {
                playerData.plLegs.Add(instance.outfitDatas[p].plLegs[q]);
            }

            playerData.plUi = instance.outfitDatas[p].plUi;
            playerData.plHat = instance.outfitDatas[p].plHat;
            playerData.plFace = instance.outfitDatas[p].plFace;
            playerData.plBox = instance.outfitDatas[p].plBox;

            playerOutfitData.Add(playerData);
        }

            outfitData.plOutfits = playerOutfitData.ToArray();

        // The second argument makes the JSON pretty-printed.
        string json = JsonUtility.ToJson(outfitData, true);
        File.WriteAllText(Application.persistentDataPath + "/" + fileName + ".json", json);
    }

    public void LoadOutfit()
    {
        string fileName = "Outfits";

        // With no file, the outfits keep their current values.
        if (!File.Exists(Application.persistentDataPath + "/" + fileName + ".json"))
            return;

        Debug.Log("Load outfit");

        string json = File.ReadAllText(Application.persistentDataPath + "/" + fileName + ".json");
        OutfitData outfitData = JsonUtility.FromJson<OutfitData>(json);

        // Writes into existing entries by index and never adds any. outfitDatas must hold at least
        // plOutfits.Length entries, and each plLegs at least as many items as the stored one;
        // otherwise the indexer throws ArgumentOutOfRangeException.
        for (int i = 0; i < outfitData.plOutfits.Length; i++)
        {
            instance.outfitDatas[i].plBox = outfitData.plOutfits[i].plBox;
            instance.outfitDatas[i].plFace = outfitData.plOutfits[i].plFace;
            instance.outfitDatas[i].plHat = outfitData.plOutfits[i].plHat;
            instance.outfitDatas[i].plUi = outfitData.plOutfits[i].plUi;

            for (int j = 0; j < outfitData.plOutfits[i].plLegs.Count; j++)
            {
                instance.outfitDatas[i].plLegs[j] = outfitData.plOutfits[i].plLegs[j];
            }
        }
    }

    public void CheckAnalytics(float areaTimer, int areaIndex, string areaName)
    {
        // An index past the end of analyticsTimeLevels means every threshold has been passed, so
        // nothing happens. Example: with five thresholds, index 5 returns here.
        if (areaIndex > analyticsTimeLevels.Count - 1)
            return;

        // Example: with thresholds {60, 600}, a timer of 61, index 0 and the name StoryLevel,
        // StoryLevelsOneMinute is sent and storyAnalyticsIndex rises to 1; a timer of exactly 60
        // sends nothing.
        if (areaTimer > analyticsTimeLevels[areaIndex])
        {
            // An areaName that matches none of the four blocks sends nothing and advances no
            // counter.
            if(areaName == "CustomLevel")
            {
                if(areaIndex == 0)
                {
                    SendAnalytics("CustomLevelsOneMinute");
                }
                if(areaIndex == 1)
                {
                    SendAnalytics("CustomLevelsTenMinute");
                }
                if(areaIndex == 2)
                {
                    SendAnalytics("CustomLevelsTwentyMinute");
                }
                if(areaIndex == 3)
                {
                    SendAnalytics("CustomLevelsThirtyMinute");
                }
                if(areaIndex == 4)
                {
                    SendAnalytics("CustomLevelsHour");
                }
                // The counter is raised on the singleton, not on the areaIndex argument; a caller
                // that passes this counter as areaIndex moves on to the next threshold at its next
                // call.
                instance.customAnalyticsIndex++;
            }

            if (areaName == "StoryLevel")
            {
                if (areaIndex == 0)
                {
                    SendAnalytics("StoryLevelsOneMinute");
                }
                if (areaIndex == 1)
                {
                    SendAnalytics("StoryLevelsTenMinute");
                }
                if (areaIndex == 2)
                {
                    SendAnalytics("StoryLevelsTwentyMinute");
                }
                if (areaIndex == 3)
                {
                    SendAnalytics("StoryLevelsThirtyMinute");
                }
                if (areaIndex == 4)
                {
                    SendAnalytics("StoryLevelsHour");
                }
                instance.storyAnalyticsIndex++;
            }

            if (areaName == "PeakLevel")
            {
                if (areaIndex == 0)
                {
                    SendAnalytics("PeakLevelsOneMinute");
                }
                if (areaIndex == 1)
                {
                    SendAnalytics("PeakLevelsTenMinute");
                }
                if (areaIndex == 2)
                {
                    SendAnalytics("PeakLevelsTwentyMinute");
                }
                if (areaIndex == 3)
                {
                    SendAnalytics("PeakLevelsThirtyMinute");
                }
                if (areaIndex == 4)
                {
                    SendAnalytics("PeakLevelsHour");
                }
                instance.peakAnalyticsIndex++;
            }

            if(areaName == "Editor")
            {
                if (areaIndex == 0)
                {
                    SendAnalytics("EditorOneMinute");
                }
                if (areaIndex == 1)
                {
                    SendAnalytics("EditorTenMinute");
                }
                if (areaIndex == 2)
                {
                    SendAnalytics("EditorTwentyMinute");
                }
                if (areaIndex == 3)
                {
                    SendAnalytics("EditorThirtyMinute");
                }
                if (areaIndex == 4)
                {
                    SendAnalytics("EditorHour");
                }
                instance.editorAnalyticsIndex++;
            }
        }
    }

    void SendAnalytics(string analyticsName)
    {
    }
}

/// <summary>
/// Serializable snapshot filled by InternalSave and read by InternalLoad, with the rotation kept as
/// x, y and z only. InternalLoad does not read outfitDatas; LoadOutfit restores outfits from
/// Outfits.json.
/// </summary>
[System.Serializable]
public class PlayerData
{
    public List<int> completedLevels;
    public List<int> completedLevelsWithPar;
    public List<int> completedLevelsNoRotation;
    public List<float> completedTimer;
    public List<int> unlockedItems;
    public List<int> tokensGrabbed;
    public int amountOfTokens;
    public float curExp;
    public List<PlayerOutfitData> outfitDatas;
    public float timeSpentInEditor;
    public float longLevelPosX;
    public float longLevelPosY;
    public float longLevelRotX;
    public float longLevelRotY;
    public float longLevelRotZ;
    public List<int> seasonEventList;
    public List<int> plOneOutfit;
    public List<int> plTwoOutfit;
    public List<int> plThreeOutfit;
    public List<int> plFourOutfit;
    public int firstTimeShownUnlockText;
    public List<int> longLevelEventList;

    public int achJumpThousand;

    public float longLevelTimer;
    public int achZeroGrav;
    public int editorTutorialClosed;
    public int showInGameTimer;
    public int versusRoundsPlayed;
}

[System.Serializable]
public class LevelData
{
    public string levelDescription;
    public string levelAuthor;
    public int levelSong;
    public int gameMode;
    public List<Vector2> parallaxVectors = new List<Vector2>();
    public List<string> levelTags = new List<string>();
    public int backgroundStartMood;
    public float editorVersion;
    public ObjectData[] objectDatas;
}

/// <summary>
/// One player's outfit choices as indices. plLegs starts as an empty list, so SaveOutfit can Add to
/// a fresh copy; plUi starts at 1 while the other fields start at 0.
/// </summary>
[System.Serializable]
public class PlayerOutfitData
{
    public int plFace;
    public int plBox;
    public int plHat;
    public List<int> plLegs = new List<int>();
    public int plUi = 1;
}

/// <summary>
/// Top-level object for Outfits.json, needed because JsonUtility serializes objects, not bare
/// arrays.
/// </summary>
[System.Serializable]
public class OutfitData
{
    public PlayerOutfitData[] plOutfits;
}
