/*
 * Holds player-facing settings on a singleton that survives scene loads, mostly as integer indices
 * that SetVolumeValue divides by 10 to get volumes. About 0.1 seconds after Start, it asks
 * PlatformScript.instance, if there is one, to load the settings. InternalSave copies the fields
 * into a SettingsData, and InternalLoad copies them back. InternalLoad then recomputes the master,
 * sound and music volumes and the rotation volumes from the loaded indices. SoundEffectManager
 * reads soundVolume and masterVolume each time it plays a sound.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class SystemSaveSettings : MonoBehaviour
{
    public static SystemSaveSettings instance;

    public int analyticsFirstStartup = 0;
    public int localAnalyticsOptOut = 0;
    public int firstControllerMode = 0;
    public int startup;
    public int languageIndex;
    /// <summary>
    /// The default of 10 gives a volume of 1.0 through SetVolumeValue.
    /// </summary>
    public int masterIndex = 10;
    public int soundEffectIndex = 10;
    public int musicIndex = 10;
    public int resolutionIndex;
    public int fullscreenIndex;
    public int vSyncIndex;
    public int vibrationIndex = 10;
    public int monoAudio; // 0 == off 1==on
    public int targetFps;

    //All player variables
    public List<int> plRotBtnAlong = new List<int>();
    /// <summary>
    /// When the saved copy is null, InternalLoad keeps the current list for these per-player lists;
    /// plRotBtnAlong, above them, is taken as it is.
    /// </summary>
    public List<int> plLockRot = new List<int>();
    public List<int> plVibStrength = new List<int>();
    public List<int> plJumpForce = new List<int>();
    public List<int> plRotStrength = new List<int>();
    public List<int> plBigBtn = new List<int>();
    public int rotationInputSpeed = 10;
    public int rotateButtonAlongPlayer;
    public int gameSpeed;
    public int jumpForce;
    public int camshake;
    public int hotSwap;

    [Header("Twitch Stuff")]
    public int twitchActive = 0;
    public string twitchName;
    public string twitchOauth;

    public int hideBackground = 0;

    [Header("Volume Stuff")]
    public float masterVolume;
    /// <summary>
    /// These volumes are 0 in code until InternalLoad sets master, music and sound from their
    /// indices; Start sets soundVolume to 1 before any load.
    /// </summary>
    public float musicVolume;
    public float soundVolume;
    public float rotationVolume;
    /// <summary>
    /// InternalLoad overwrites its entries from plRotStrength but never changes how many there are.
    /// </summary>
    public List<float> rotationVolumeList = new List<float>();
    public float vibrationVolume;

    public int dyslexiaIndex;
    public int bigIconIndex;
    public int noRotationIndex;

    //twitch stuff
    public int crowdControlEnabled;

    [Header("Session only")]
    public int editorWorldIndex;
    public bool optedOutAnalyticsDebug = false;

    void Awake()
    {
        if (instance == null)
        {
            // DontDestroyOnLoad keeps only a root object, so a child is taken out of its parent first.
            transform.parent = null;
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
            Destroy(gameObject);
    }

    void Start()
    {
        if(transform.parent != null)
        {
            transform.parent = null;
        }

        // soundVolume stays 1 until InternalLoad replaces it from soundEffectIndex.
        soundVolume = 1f;

        // Invoke takes the method name as a string, so renaming DelayStart stops the load without
        // a compile error.
        Invoke("DelayStart", 0.1f);
    }

    void DelayStart()
    {

        // Without a PlatformScript instance, no settings are loaded and the defaults stay.
        if(PlatformScript.instance != null)
            PlatformScript.instance.LoadSettings();
    }

    public float SetVolumeValue(int index)
    {
        // Dividing by 10f avoids integer division: 7 gives 0.7 and 10 gives 1.0. There is no
        // clamping, so 15 would give 1.5.
        return index / 10f;
    }

    /// <summary>
    /// Lists are handed over by reference. rotationVolumeList is not written, so it is not persisted;
    /// InternalLoad rebuilds it from plRotStrength.
    /// </summary>
    public void InternalSave(SettingsData data, MemoryStream ms)
    {
        // Several names differ between the two sides: soundEffectIndex is soundValue, musicIndex
        // is musicValue, vibrationIndex is vibrationValue and languageIndex is languageInt. A new
        // setting needs a line here and a line in InternalLoad.
        data.languageInt = languageIndex;
        data.soundValue = soundEffectIndex;
        data.musicValue = musicIndex;
        data.resolutionIndex = resolutionIndex;
        data.fullscreenIndex = fullscreenIndex;
        data.vSyncIndex = vSyncIndex;
        data.vibrationValue = vibrationIndex;
        data.monoAudio = monoAudio;
        data.analyticsFirstStartup = analyticsFirstStartup;
        data.firstControllerMode = firstControllerMode;
        data.masterIndex = masterIndex;
        data.targetFps = targetFps;
        data.plRotBtnAlong = plRotBtnAlong;
        data.gameSpeed = gameSpeed;
        data.jumpForce = jumpForce;
        data.camshake = camshake;
        data.twitchActive = twitchActive;
        data.twitchName = twitchName;
        data.twitchOauth = twitchOauth;
        data.hotSwap = hotSwap;
        data.hideBackground = hideBackground;
        data.rotationInputSpeed = rotationInputSpeed;
        data.dyslexiaIndex = dyslexiaIndex;
        data.bigIconIndex = bigIconIndex;
        data.noRotationIndex = noRotationIndex;
        data.plJumpForce = plJumpForce;
        data.plVibStrength = plVibStrength;
        data.plLockRot = plLockRot;
        data.plRotStrength = plRotStrength;
        data.plBigBtn = plBigBtn;
        data.crowdControlEnabled = crowdControlEnabled;
    }

    public void InternalLoad(SettingsData data)
    {
        languageIndex = data.languageInt;
        soundEffectIndex = data.soundValue;
        musicIndex = data.musicValue;
        resolutionIndex = data.resolutionIndex;
        fullscreenIndex = data.fullscreenIndex;
        vSyncIndex = data.vSyncIndex;
        vibrationIndex = data.vibrationValue;
        monoAudio = data.monoAudio;
        analyticsFirstStartup = data.analyticsFirstStartup;
        firstControllerMode = data.firstControllerMode;
        masterIndex = data.masterIndex;
        targetFps = data.targetFps;
        // Assigned without a null check, unlike the lists handled further down.
        plRotBtnAlong = data.plRotBtnAlong;
        gameSpeed = data.gameSpeed;
        jumpForce = data.jumpForce;
        camshake = data.camshake;
        twitchActive = data.twitchActive;
        twitchName = data.twitchName;
        twitchOauth = data.twitchOauth;
        hotSwap = data.hotSwap;
        hideBackground = data.hideBackground;
        rotationInputSpeed = data.rotationInputSpeed;
        dyslexiaIndex = data.dyslexiaIndex;
        bigIconIndex = data.bigIconIndex;
        noRotationIndex = data.noRotationIndex;

        //Set audio levels
        masterVolume = SetVolumeValue(masterIndex);
        // Only the master, sound and music volumes are recomputed in this method; vibrationVolume
        // and rotationVolume keep their values.
        soundVolume = SetVolumeValue(soundEffectIndex);
        musicVolume = SetVolumeValue(musicIndex);

        // plRotStrength is updated before the loop so the rotation volumes use the loaded values.
        // Example: strengths {10, 5} give rotation volumes {1.0, 0.5}.
        if (data.plRotStrength != null)
            plRotStrength = data.plRotStrength;

        // Needs plRotStrength to be at least as long as rotationVolumeList.
        for (int i = 0; i < rotationVolumeList.Count; i++)
        {
            rotationVolumeList[i] = SetVolumeValue(plRotStrength[i]);
        }

        // When the data lacks one of these lists, the current list is kept.
        if (data.plJumpForce != null)
            plJumpForce = data.plJumpForce;

        if (data.plVibStrength != null)
            plVibStrength = data.plVibStrength;

        if (data.plLockRot != null)
            plLockRot = data.plLockRot;

        if (data.plBigBtn != null)
            plBigBtn = data.plBigBtn;

        crowdControlEnabled = data.crowdControlEnabled;
    }
}

/// <summary>
/// Serializable copy of the settings, written by InternalSave and read by InternalLoad.
/// </summary>
[System.Serializable]
public class SettingsData
{
    public int languageInt;
    public int soundValue;
    public int musicValue;
    public int resolutionIndex;
    public int fullscreenIndex;
    public int vSyncIndex;
    public int vibrationValue;
    public int monoAudio;
    public int analyticsFirstStartup;
    public int masterIndex;
    public int targetFps;
    public int gameSpeed;
    public int jumpForce;
    public List<int> plRotBtnAlong;
    public int camshake;
    public List<int> plLockRot;
    public List<int> plVibStrength;
    public List<int> plJumpForce;
    public List<int> plRotStrength;
    public List<int> plBigBtn;
    public int hotSwap;
    public int twitchActive;
    public string twitchName;
    public string twitchOauth;
    public int hideBackground;
    public int rotationInputSpeed;
    public int dyslexiaIndex;
    public int bigIconIndex;
    public int noRotationIndex;
    public int crowdControlEnabled;
    public int firstControllerMode;
}
