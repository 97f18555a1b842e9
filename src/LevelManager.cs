/*
 * Runs the per-level HUD, audio and visual state for the level scene through one static instance.
 * Start sets up the UI from SaveManager and SystemSaveSettings and starts the level-name fade.
 * Update then runs each frame: it adds to the analytics play timers, handles the editor screenshot
 * mode and its keys, shows the in-game timer, ducks music while players are in zero gravity and
 * updates the next-medal display. Other code calls in for background and mood changes, the LB mode
 * animation and narrator lines. FillInstance must run before ChangeMood, because ChangeColor
 * writes to the ColorGrading settings that FillInstance fetches.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Rewired;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.Rendering.PostProcessing;

public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake and again in FillInstance, so whichever LevelManager ran either of them
    /// last is the one other code reaches.
    /// </summary>
    public static LevelManager instance;

    Player rewiredPlayer;
    /// <summary>
    /// Holds the Rewired action id for "LeftJoystickClick", looked up in Start rather than stored
    /// as a fixed number.
    /// </summary>
    public int leftStick;

    public GameObject controllerHint;
    bool controllerVisible = true;

    public GameObject levelTimerObject;
    public TextMeshProUGUI ttNextMedalText;
    public GameObject ttNextMedalIcon;
    public List<Sprite> medalSprites = new List<Sprite>();
    Image medalIcon;

    public Transform realCanvas;

    public TextMeshProUGUI levelNameText;
    public TextMeshProUGUI authorName;
    public Color lvlFillColor;
    public Color lvlClearColor;
    /// <summary>
    /// Shared by both loops in FadeLevelName; colRate of 1 makes each colour fade take one second
    /// of scaled time.
    /// </summary>
    float colTimer;
    float colRate = 1f;
    float colPerc;

    public GameObject[] hideObjectsDuringPhoto;

    public TextMeshProUGUI narratorText;
    public bool narratorInUse;

    public string levelAuthor;

    public AudioFiles loopSound;
    public AudioSource loopingZeroGravityAudio;

    [Header("Zero G")]
    public List<GameObject> playersInZeroG = new List<GameObject>();

    bool fadeMusic;

    [Header("Temp Settings Adjustments")]
    public SpriteRenderer bgObject;
    public Sprite[] bgSprites;
    public Color[] colorFilters;
    ColorGrading colorGrading;
    public PostProcessVolume volume;
    public Transform bgGradient;
    public Sprite[] bgGradientSprites;


    bool playerVisible = true;

    [Header("Screenshot Mode")]
    public bool inScreenshotMode;
    public GameObject screenshotNode;
    public GameObject[] iconsInScreenshot;
    public TextMeshProUGUI[] textsInScreenshot;

    public AudioFiles cameraClickSfx;

    [Header("Lb Icon")]
    public Transform lbRootNode;
    public Transform lbIcon;
    Text lbIconText;
    public Image lbMode;
    public AnimationCurve lbIconCurve;
    public AnimationCurve lbModeCurve;
    /// <summary>
    /// Progress state for ChangedLbMode; rate of .2 makes its animation last 0.2 unscaled seconds.
    /// </summary>
    float timer;
    float perc;
    float rate = .2f;
    public bool allowedToSwap = true;
    public Sprite staticIcon;
    public Sprite rotIcon;
    public Sprite targetIcon;

    public Transform jumpForcePrompt;

    [Header("Accessibility")]
    List<SortOrderCheck> allOrderChecks = new List<SortOrderCheck>();
    bool backgroundVisible = true;

    void Awake()
    {
        instance = this;
    }

    public void FillInstance()
    {
        instance = this;

        // Caches the ColorGrading layer from the volume profile and switches it off, so no grading
        // shows until ChangeMood enables it.
        volume.profile.TryGetSettings(out colorGrading);
        colorGrading.enabled.value = false;
    }



    void Start()
    {
        rewiredPlayer = ReInput.players.GetPlayer(0);
        leftStick = ReInput.mapping.GetActionId("LeftJoystickClick");

        if(!MusicManager.instance.myLevelSongSource.isPlaying)
        {
            MusicManager.instance.myLevelSongSource.Play();
        }

        medalIcon = ttNextMedalIcon.GetComponent<Image>();

        // The next-medal icon and text stay visible only when a level holder exists and is marked
        // as a time-trial level.
        if((SaveManager.instance.currentHolder != null && !SaveManager.instance.currentHolder.timeTrialLevel) 
            || SaveManager.instance.currentHolder == null)
        {
            ttNextMedalIcon.SetActive(false);
            ttNextMedalText.text = "";
        }

        // The screenshot prompt shows only in the level editor, and only while uLevelName is
        // empty.
        screenshotNode.SetActive(SaveManager.instance.usingLevelEditor);
        if (SaveManager.instance.uLevelName != "")
        {
            screenshotNode.SetActive(false);
        }

        for(int i = 0; i < iconsInScreenshot.Length; i++)
        {
            iconsInScreenshot[i].SetActive(false);
        }

        for(int i = 0; i < textsInScreenshot.Length; i++)
        {
            textsInScreenshot[i].transform.localScale = Vector2.zero;
        }

        jumpForcePrompt.localScale = Vector3.zero;

        lbIconText = lbIcon.GetComponent<Text>();
        // When the first player's saved rotate-button setting is 1, the LB mode icon starts as the
        // rotation sprite.
        if(SystemSaveSettings.instance.plRotBtnAlong[0] == 1)
        {
            lbMode.sprite = rotIcon;
        }

        if (SaveManager.instance.currentHolder != null)
        {
            StartCoroutine(FadeLevelName());
        }

        // Applies the saved hide-background setting when the level starts.
        ToggleBackgroundVisibility();
    }

    /// <summary>
    /// Fades the level name and author in over colRate seconds, holds them for 3 seconds, then
    /// fades them back out. All of these waits use scaled time, so the fade stalls while timeScale
    /// is 0.
    /// </summary>
    IEnumerator FadeLevelName()
    {
        yield return new WaitForSeconds(.3f);

        if (SaveManager.instance.customLevelPath.Count > 0)
        {
            levelNameText.text = SaveManager.instance.customLevelNames[0];

            if (levelAuthor != "")
            {
                authorName.text = levelAuthor;
                authorName.color = lvlClearColor;
            }
        }
        
        // Runs after the custom-level branch, so a level holder's translated name and author
        // replace any custom name set above.
        if (SaveManager.instance.currentHolder != null)
        {
            levelNameText.text = TranslationsManager.instance.FindOutput(SaveManager.instance.currentHolder.levelName);

            authorName.text = SaveManager.instance.currentHolder.overrideAuthor;
            authorName.color = lvlClearColor;
            levelAuthor = SaveManager.instance.currentHolder.overrideAuthor;
        }
        levelNameText.color = lvlClearColor;

        // Language indices 6 to 9 use the alternate font, and index 6 then switches to the Korean
        // font. Other languages choose the normal or dyslexia font from dyslexiaIndex.
        if(SystemSaveSettings.instance.languageIndex == 6 
            || SystemSaveSettings.instance.languageIndex == 7 
            || SystemSaveSettings.instance.languageIndex == 8 
            || SystemSaveSettings.instance.languageIndex == 9)
        {
            levelNameText.font = TranslationsManager.instance.tmpAltFont;
            authorName.font = TranslationsManager.instance.tmpAltFont;

            if(SystemSaveSettings.instance.languageIndex == 6)
            {
                levelNameText.font = TranslationsManager.instance.koreanFont;
                authorName.font = TranslationsManager.instance.koreanFont;
            }
        }
        else
        {
            if (SystemSaveSettings.instance.dyslexiaIndex == 0)
            {
                levelNameText.font = TranslationsManager.instance.tmpNormalFont;
                authorName.font = TranslationsManager.instance.tmpNormalFont;
            }
            else
            {
                levelNameText.font = TranslationsManager.instance.tmpDyslexiaFont;
                authorName.font = TranslationsManager.instance.tmpDyslexiaFont;
            }
        }

        // colPerc starts at 0 on the first run, so this loop takes the clear-to-fill fade from the
        // start. The author text changes colour only when levelAuthor is not empty.
        while (colPerc < 1)
        {
            colTimer += Time.deltaTime;

            if (colTimer >= colRate)
            {
                colTimer = colRate;
            }

            colPerc = colTimer / colRate;

            levelNameText.color = Color.Lerp(lvlClearColor, lvlFillColor, colPerc);
            if (levelAuthor != "")
            {
                authorName.color = Color.Lerp(lvlClearColor, lvlFillColor, colPerc);
            }
            yield return null;
        }

        yield return new WaitForSeconds(3f);

        // Both counters are reset here so the second loop runs a full fade back to the clear
        // colour.
        colTimer = 0;
        colPerc = 0;
        while (colPerc < 1)
        {
            colTimer += Time.deltaTime;

            if (colTimer >= colRate)
            {
                colTimer = colRate;
            }

            colPerc = colTimer / colRate;

            levelNameText.color = Color.Lerp(lvlFillColor, lvlClearColor, colPerc);
            if (levelAuthor != "")
            {
                authorName.color = Color.Lerp(lvlFillColor, lvlClearColor, colPerc);
            }
            yield return null;
        }
    }

    /// <summary>
    /// Hides the LB icon group in the level editor whatever the setting says. Otherwise it shows
    /// the group only when hotSwap is not 0.
    /// </summary>
    public void SetLbIconState()
    {
        if(SaveManager.instance.usingLevelEditor)
        {
            lbRootNode.transform.localScale = Vector3.zero;
            return;
        }

        if(SystemSaveSettings.instance.hotSwap == 0)
        {
            lbRootNode.transform.localScale = Vector3.zero;
        }
        else
        {
            lbRootNode.transform.localScale = Vector3.one;
        }
    }

    public void ToggleBackgroundVisibility()
    {
        if(SystemSaveSettings.instance.hideBackground == 0)
        {
            backgroundVisible = true;
        }
        else
        {
            backgroundVisible = false;
        }

        // FindObjectsOfType returns only active objects, so once these objects have been hidden a
        // new search would not find them. The list is cached on the first call so that later calls
        // can show them again.
        if(allOrderChecks.Count < 1)
        {
            var allChecks = GameObject.FindObjectsOfType<SortOrderCheck>();
            for (int i = 0; i < allChecks.Length; i++)
            {
                allOrderChecks.Add(allChecks[i]);
            }
        }

        for (int i = 0; i < allOrderChecks.Count; i++)
        {
            allOrderChecks[i].gameObject.SetActive(backgroundVisible);
        }
    }

    /// <summary>
    /// Adds unscaled frame time to each analytics timer that matches the current context, so the
    /// timers keep counting while timeScale is 0. A level id of 400 and ids from 100 to 199 go to
    /// separate timers. Custom-level and editor time are counted separately, and more than one
    /// timer can grow in the same frame.
    /// </summary>
    void ManageTimers()
    {
        if (SaveManager.instance.currentHolder != null)
        {
            if (SaveManager.instance.currentHolder.levelId == 400)
            {
                SaveManager.instance.peakTimer += Time.unscaledDeltaTime;
                SaveManager.instance.CheckAnalytics(SaveManager.instance.peakTimer, SaveManager.instance.peakAnalyticsIndex, "PeakLevel");
            }

            if (SaveManager.instance.currentHolder.levelId >= 100 && SaveManager.instance.currentHolder.levelId <= 199)
            {
                SaveManager.instance.storyTimer += Time.unscaledDeltaTime;
                SaveManager.instance.CheckAnalytics(SaveManager.instance.storyTimer, SaveManager.instance.storyAnalyticsIndex, "StoryLevel");
            }
        }

        if (SaveManager.instance.customLevelPath.Count > 0)
        {
            SaveManager.instance.customTimer += Time.unscaledDeltaTime;
            SaveManager.instance.CheckAnalytics(SaveManager.instance.customTimer, SaveManager.instance.customAnalyticsIndex, "CustomLevel");
        }

        if (SaveManager.instance.usingLevelEditor)
        {
            SaveManager.instance.editorTimer += Time.unscaledDeltaTime;
            SaveManager.instance.CheckAnalytics(SaveManager.instance.editorTimer, SaveManager.instance.editorAnalyticsIndex, "Editor");
        }
    }

    void Update()
    {
        ManageTimers();

        if (SaveManager.instance.usingLevelEditor)
        {
            // Assumes plJumpForce has at least as many entries as controllerIds. The prompt is
            // never scaled back to zero inside this branch, so once it is shown in the editor it
            // stays until the editor is left.
            for (int i = 0; i < AssignControllerTest.instance.controllerIds.Count; i++)
            {
                if(SystemSaveSettings.instance.plJumpForce[i] != 0)
                {
                    jumpForcePrompt.localScale = Vector3.one;
                    Debug.LogError("SCALING TO 1");
                }
            }
        }
        else
        {
            jumpForcePrompt.localScale = Vector3.zero;
        }

        //turn off the ui and take a pic
        if ((SaveManager.instance.usingLevelEditor
            && Input.GetKeyDown(KeyCode.Tab)
            && SaveManager.instance.uLevelName == "")
            || (SaveManager.instance.usingLevelEditor
            && InputManager.instance.rbBtnDwn
            && SaveManager.instance.uLevelName == ""))
        {
            // Entering screenshot mode freezes the game with timeScale 0; leaving it restores 1,
            // unless the pause menu is open and keeps it at 0.
            inScreenshotMode = !inScreenshotMode;
            PlayerMovement.instance.gameObject.GetComponent<PlayerAccessibility>().HideButtons(!inScreenshotMode);

            for (int i = 0; i < iconsInScreenshot.Length; i++)
            {
                iconsInScreenshot[i].SetActive(inScreenshotMode);
            }

            if (inScreenshotMode)
            {
                for(int i = 0; i < textsInScreenshot.Length; i++)
                {
                    textsInScreenshot[i].transform.localScale = Vector2.one;
                }

                // Copies the current target zoom into editorZoom so that the 1 and 2 zoom keys
                // start from the view already on screen.
                CameraScript.instance.editorZoom = CameraScript.instance.targetZoom;

                Time.timeScale = 0;
            }
            else
            {
                for (int i = 0; i < textsInScreenshot.Length; i++)
                {
                    textsInScreenshot[i].transform.localScale = Vector2.zero;
                }

                if (!PauseManager.instance.pauseActive)
                    Time.timeScale = 1;

                // Turns every player sprite back on when leaving screenshot mode, in case
                // LeftControl had hidden them.
                SpriteRenderer[] allObjs = PlayerMovement.instance.gameObject.GetComponentsInChildren<SpriteRenderer>();
                for (int j = 0; j < allObjs.Length; j++)
                {
                    allObjs[j].enabled = true;
                }
            }
        }

        // The timer shows when showInGameTimer is not 0. When it is 0, the timer still shows on
        // time-trial levels.
        if(SaveManager.instance.showInGameTimer == 0)
        {
            levelTimerObject.SetActive(false);
            if (SaveManager.instance.currentHolder != null
                && SaveManager.instance.currentHolder.timeTrialLevel)
            {
                levelTimerObject.SetActive(true);
            }
        }
        else
        {
            levelTimerObject.SetActive(true);
        }

        if(inScreenshotMode && SaveManager.instance.usingLevelEditor
            && Input.GetKeyDown(KeyCode.Space))
        {
            // The click sound plays at once, while TakePhoto finishes its capture over the next
            // frames.
            StartCoroutine(TakePhoto());
            SoundEffectManager.instance.PlaySound(cameraClickSfx);
        }

        if(inScreenshotMode && SaveManager.instance.usingLevelEditor
            && Input.GetKeyDown(KeyCode.LeftControl))
        {
            playerVisible = !playerVisible;

            SpriteRenderer[] allObjs = PlayerMovement.instance.gameObject.GetComponentsInChildren<SpriteRenderer>();
            for (int i = 0; i < allObjs.Length; i++)
            {
                allObjs[i].enabled = playerVisible;
            }
        }

        if(inScreenshotMode && Input.GetKeyDown(KeyCode.Alpha1))
        {
            // Zoom moves in steps of 5. With editorZoom on a multiple of 5 it stays between 10 and
            // 40; from 12, one press of 1 gives 7.
            if(CameraScript.instance.editorZoom > 10)
            {
                CameraScript.instance.editorZoom -= 5;
            }
        }

        if (inScreenshotMode && Input.GetKeyDown(KeyCode.Alpha2))
        {
            if (CameraScript.instance.editorZoom < 40)
            {
                CameraScript.instance.editorZoom += 5;
            }
        }

        // Sets the LB label's font and glyph every frame from the first player's input type, so
        // the label follows a change of controller.
        Font myFont = AssignControllerTest.instance.GetIconFont(AssignControllerTest.instance.playerInputType[0]);
        lbIconText.font = myFont;
        lbIconText.text = AssignControllerTest.instance.plIcons[0].iconStrings[4];

        // Lerping with Time.deltaTime as t moves the volume part of the way to the target each
        // frame. At 60 fps that is about 1/60 of the remaining gap, which makes a smooth fade
        // rather than a jump.
        float targetVol = loopSound.volume * SystemSaveSettings.instance.soundVolume * SystemSaveSettings.instance.masterVolume;
        if(playersInZeroG.Count == 0)
        {
            targetVol = 0;
        }
        loopingZeroGravityAudio.volume = Mathf.Lerp(loopingZeroGravityAudio.volume, targetVol, 1 * Time.deltaTime);

        // While anyone is in zero gravity, music moves toward 40% of its normal volume; otherwise
        // it moves back to full. Both use unscaled time, so the change goes on during a pause, and
        // neither runs once the end slate has been entered.
        if(playersInZeroG.Count > 0 && !EndSlateScript.instance.enteredEndSlate)
        {
            fadeMusic = true;
            float targetMusicVol = SystemSaveSettings.instance.musicVolume * MusicManager.instance.myMusicFile.volume * SystemSaveSettings.instance.masterVolume;
            targetMusicVol *= .4f;
            MusicManager.instance.myLevelSongSource.volume = Mathf.Lerp(MusicManager.instance.myLevelSongSource.volume, targetMusicVol, 1 * Time.unscaledDeltaTime);
        }

        if (playersInZeroG.Count == 0 && !EndSlateScript.instance.enteredEndSlate)
        {
            float targetMusicVol = SystemSaveSettings.instance.musicVolume * MusicManager.instance.myMusicFile.volume * SystemSaveSettings.instance.masterVolume;
            MusicManager.instance.myLevelSongSource.volume = Mathf.Lerp(MusicManager.instance.myLevelSongSource.volume, targetMusicVol, 1 * Time.unscaledDeltaTime);
        }

        if (SaveManager.instance.currentHolder != null
            && SaveManager.instance.currentHolder.timeTrialLevel)
        {
            // Each medal time still ahead of the timer writes the icon and text, so the highest
            // such index wins. For example, with the timer at 50 and times of 90, 70 and 40, index
            // 1 (70) is shown.
            for (int i = 0; i < SaveManager.instance.currentHolder.ttMedalTimes.Count; i++)
            {
                if (SaveManager.instance.currentLevelTimer < SaveManager.instance.currentHolder.ttMedalTimes[i])
                {
                    medalIcon.sprite = medalSprites[i];
                    ttNextMedalText.text = ConvertTimer(SaveManager.instance.currentHolder.ttMedalTimes[i]);

                    // Compares the seconds left against ttTicks, which each TimeTick lowers by one
                    // before its first wait. With 4.9 seconds left a tick starts and ttTicks drops
                    // to 4, so the next tick waits until fewer than 4 seconds are left, and so on
                    // down to 1.
                    if(SaveManager.instance.currentHolder.ttMedalTimes[i] - SaveManager.instance.currentLevelTimer < ttTicks)
                    {
                        StartCoroutine(TimeTick(i));
                    }
                }
            }

            // Once the timer passes the first medal time, the medal icon and text are hidden.
            if(SaveManager.instance.currentLevelTimer > SaveManager.instance.currentHolder.ttMedalTimes[0])
            {
                ttNextMedalIcon.SetActive(false);
                ttNextMedalText.gameObject.SetActive(false);
            }
        }
    }

    int latestTimeIndex = 2;

    int ttTicks = 5;
    public Color ttTickColor;
    public AudioFiles ttTickAudio;
    /// <summary>
    /// Flashes the medal text in the tick colour for 0.2 seconds and plays the tick sound. After
    /// the fifth tick it waits one second and then resets the countdown to 5.
    /// </summary>
    IEnumerator TimeTick(int medalIndex)
    {
        ttTicks--;

        ttNextMedalText.color = ttTickColor;
        SoundEffectManager.instance.PlaySound(ttTickAudio);
        yield return new WaitForSeconds(.2f);
        ttNextMedalText.color = Color.black;

        if(ttTicks <= 0)
        {
            yield return new WaitForSeconds(1);
            ttTicks = 5;
        }
    }

    /// <summary>
    /// Formats seconds as hh:mm:ss.fff. For example, 3725.5 gives hours 1, minutes 62 % 60 = 2,
    /// seconds 5 and fraction 500, so the result is "01:02:05.500".
    /// </summary>
    string ConvertTimer(float curTime)
    {
        float hours = Mathf.Floor(curTime / 3600);
        string hourStr = hours.ToString("00");

        float minutes = Mathf.Floor(curTime / 60) % 60;
        string minStr = minutes.ToString("00");

        float seconds = Mathf.Floor(curTime % 60);
        string secStr = seconds.ToString("00");

        // The fraction is milliseconds (0 to 999), padded to three digits.
        float fraction = Mathf.Floor(curTime * 1000) % 1000;
        string fracStr = fraction.ToString("000");

        return string.Format("{0}:{1}:{2}.{3}", hourStr, minStr, secStr, fracStr);
    }

    /// <summary>
    /// Blocks further swaps through allowedToSwap for the 0.2 unscaled seconds of the animation. It
    /// sets targetIcon during the first half, and the two curves drive the scales. LerpUnclamped
    /// lets a curve value outside 0 to 1 overshoot or invert the scale.
    /// </summary>
    public IEnumerator ChangedLbMode()
    {
        allowedToSwap = false;

        timer = 0;
        perc = 0;
        while (perc < 1)
        {
            timer += Time.unscaledDeltaTime;

            if (timer >= rate)
            {
                timer = rate;
            }

            perc = timer / rate;

            if (perc < .5f)
            {
                if (lbMode.sprite != targetIcon)
                {
                    lbMode.sprite = targetIcon;
                }
            }

            lbIcon.transform.localScale = Vector2.LerpUnclamped(Vector2.one, Vector2.zero, lbIconCurve.Evaluate(perc));
            lbMode.transform.localScale = Vector2.LerpUnclamped(Vector2.one, Vector2.zero, lbModeCurve.Evaluate(perc));

            yield return null;
        }

        allowedToSwap = true;
    }

    #region Visual Changes
    /// <summary>
    /// Mood indices 0 to 4 each set a background sprite, a gradient sprite and a colour grade; any
    /// other index changes nothing. Both sprite arrays need at least five entries. Mood 0 turns
    /// colour grading off, and the others turn it on with filter index 1 or 2.
    /// </summary>
    public void ChangeMood(int moodIndex)
    {
        ///Temp settings:
        ///float temperature, int colIndex, float hueValue, float redMixRed, float redMixBlue, float blueMixRed, float saturationValue

        if(moodIndex == 0)
        {
            bgObject.sprite = bgSprites[0];
            ChangeColor(false, 0, 0, 0, 0, 0, 0, 0);

            bgGradient.GetComponent<SpriteRenderer>().sprite = bgGradientSprites[0];
        }
        else if (moodIndex == 1)
        {
            bgObject.sprite = bgSprites[1];
            ChangeColor(true, 17, 1, -3, 74, 20, 0, 0);

            bgGradient.GetComponent<SpriteRenderer>().sprite = bgGradientSprites[1];
        }
        else if (moodIndex == 2)
        {
            bgObject.sprite = bgSprites[2];
            ChangeColor(true, 0, 2, 0, 69, 0, 30, 0);

            bgGradient.GetComponent<SpriteRenderer>().sprite = bgGradientSprites[2];
        }
        else if (moodIndex == 3)
        {
            bgObject.sprite = bgSprites[3];
            ChangeColor(true, 6, 1, 0, 60, 17, 0, 0);

            bgGradient.GetComponent<SpriteRenderer>().sprite = bgGradientSprites[3];
        }
        else if (moodIndex == 4)
        {
            bgObject.sprite = bgSprites[4];
            ChangeColor(true, -40, 2, 0, 69, 0, 30, 0);

            bgGradient.GetComponent<SpriteRenderer>().sprite = bgGradientSprites[4];
        }
    }

    /// <summary>
    /// colIndex must be a valid index into colorFilters.
    /// </summary>
    void ChangeColor(bool enableIt, float temperature, int colIndex, float hueValue, float redMixRed, float redMixBlue, float blueMixRed, float saturationValue)
    {
        // colorGrading comes from FillInstance, so calling this before FillInstance has run would
        // find nothing to set.
        colorGrading.enabled.value = enableIt;

        colorGrading.temperature.value = temperature;
        colorGrading.colorFilter.value = colorFilters[colIndex];
        colorGrading.hueShift.value = hueValue;
        colorGrading.saturation.value = saturationValue;

        colorGrading.mixerRedOutBlueIn.value = redMixBlue;
        colorGrading.mixerRedOutRedIn.value = redMixRed;
        colorGrading.mixerBlueOutRedIn.value = blueMixRed;
    }
    #endregion

    /// <summary>
    /// Hides the screenshot prompt and waits one frame so that it is not in the picture. The image
    /// goes to a .jpg named after the level, inside a folder of the same name under
    /// persistentDataPath. ScreenCapture saves at the end of a frame, so the second wait keeps the
    /// prompt hidden until the capture has been taken.
    /// </summary>
    IEnumerator TakePhoto()
    {
        screenshotNode.SetActive(false);

        yield return null;

        ScreenCapture.CaptureScreenshot(Application.persistentDataPath + "/" + LevelEditor.instance.currentLevelName
            + "/" + LevelEditor.instance.currentLevelName + ".jpg");
        yield return null;

        screenshotNode.SetActive(true);
    }

    /// <summary>
    /// Picks the narrator font with the same language and dyslexia rules as the level name, but
    /// uses the outline variants for the normal fonts. It then shows each translated id for the
    /// matching textTimers entry in scaled seconds, so textTimers needs at least as many entries as
    /// ids.
    /// </summary>
    public IEnumerator PlayNarrator(string[] ids, float[] textTimers)
    {
        if (SystemSaveSettings.instance.languageIndex == 6
            || SystemSaveSettings.instance.languageIndex == 7
            || SystemSaveSettings.instance.languageIndex == 8
            || SystemSaveSettings.instance.languageIndex == 9)
        {
            narratorText.font = TranslationsManager.instance.tmpAltFont;

            if (SystemSaveSettings.instance.languageIndex == 6)
            {
                narratorText.font = TranslationsManager.instance.koreanFont;
            }
        }
        else
        {
            if (SystemSaveSettings.instance.dyslexiaIndex == 0)
            {
                narratorText.font = TranslationsManager.instance.tmpNormalFontOutline;
            }
            else
            {
                narratorText.font = TranslationsManager.instance.tmpDyslexiaFontOutline;
            }
        }

        // narratorInUse stays true while the lines play; when all of them have been shown, the
        // text is cleared and the flag is set back to false.
        narratorInUse = true;
        for (int i = 0; i < ids.Length; i++)
        {
            narratorText.text = TranslationsManager.instance.FindOutput(ids[i]);

            yield return new WaitForSeconds(textTimers[i]);
        }

        narratorInUse = false;
        narratorText.text = "";
    }
}
