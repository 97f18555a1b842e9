/*
 * Drives the level-complete screen. EnterEndSlate fills in times, par, medals, fonts and button
 * prompts from the save and translation singletons, checks achievements, and starts Slate to scale
 * the panel in. Setting enteredEndSlate lets Update run: after a countdown, Update pops in the
 * checkmark, the par star and the no-rotation badge along animation curves, and hands input to Nav
 * each frame. On confirm, Nav picks nextLevel and runs Slate again to scale out, save and load
 * that scene. An unlocked item slides in on its own coroutine and slides out when the player
 * leaves.
 */
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

public class EndSlateScript : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other scripts can reach the end screen; a second instance would overwrite
    /// it.
    /// </summary>
    public static EndSlateScript instance;
    [Header("Main Nodes")]
    public Transform normalLevelNode;
    public Transform timeTrialLevelNode;

    public TextMeshProUGUI tt_CurTimeText;
    public TextMeshProUGUI tt_BestTimeText;
    [Header("Time Trials")]
    public List<TextMeshProUGUI> medalTexts = new List<TextMeshProUGUI>();
    public List<Image> medalIcons = new List<Image>();
    [Space]
    public TextMeshProUGUI levelNameText;

    public Transform parentNode;

    public Transform starObj;
    public Transform checkmarkObj;
    public Transform rotationObj;

    /// <summary>
    /// rate is how long the checkmark pop takes. delay counts down in unscaled time once the screen
    /// is entered, so nothing animates and no input is read for the first 2.2 seconds.
    /// </summary>
    float rate = 0.3f;
    float delay = 2.2f;

    /// <summary>
    /// Length and extra wait for the star pop. rewardDelay only starts counting after delay has run
    /// out, so the star appears about 2.6 seconds after entry.
    /// </summary>
    float rewardRate = 0.3f;
    float rewardDelay = 0.4f;

    /// <summary>
    /// The same pattern for the no-rotation badge, which starts about 0.2 seconds after the
    /// checkmark.
    /// </summary>
    float rotRate = 0.3f;
    float rotDelay = 0.2f;

    bool rotVibration;
    float timer;
    float perc;
    float rewardTimer;
    float rewardPerc;
    float rotTimer;
    float rotPerc;

    /// <summary>
    /// Stays false until EnterEndSlate; while it is false, Update only hides the timer objects and
    /// returns.
    /// </summary>
    public bool enteredEndSlate;

    public AnimationCurve objScale;

    public AnimationCurve scaleUp;
    public AnimationCurve scaleDown;

    public TextMeshProUGUI curTimeText;
    public TextMeshProUGUI parTimeText;

    public GameObject leaderboardObject;

    /// <summary>
    /// Scene name chosen in Nav and loaded by Slate once the scale-out animation finishes.
    /// </summary>
    string nextLevel;

    LabelLocalization myLabel;

    [Space]
    public List<TextMeshProUGUI> navTexts = new List<TextMeshProUGUI>();

    public TextMeshProUGUI inGameTimerText;

    [Header("Leaderboard Stuff")]
    public Text[] icons;
    public TextMeshProUGUI globalFriendsText;
    int curLeaderboard;

    /// <summary>
    /// lbDelay gates the bumper buttons in Nav. lbTimer and rbTimer are reset to zero on a press so
    /// the matching icon replays its wobble.
    /// </summary>
    float lbDelay;
    float lbTimer;
    float lbRate = 0.3f;
    float lbPerc;

    float rbTimer;
    float rbPerc;

    public AnimationCurve iconWobble;

    public RectTransform contentBox;

    public List<GameObject> timerObjects = new List<GameObject>();

    public GameObject jumpTimeText;

    [Header("Audio")]
    public AudioFiles navSfx;
    public AudioFiles confSfx;

    public AudioFiles rewardSfx;
    public AudioFiles parTimerSfx;

    bool playedRewardSfx;
    bool secondRewardSfx;

    /// <summary>
    /// yIndex is the highlighted row in navTexts. iDelay is the cooldown shared by navigation steps
    /// and confirms.
    /// </summary>
    int yIndex;
    float iDelay;

    [Header("Unlock Item")]
    public Transform mainUnlockNode;
    public Transform unlockMoveNode;
    public Image itemImage;
    public AnimationCurve unlockCurve;

    public TextMeshProUGUI unlockText;
    /// <summary>
    /// Set by UnlockItem so that any confirm in Nav also starts MoveOutUnlock.
    /// </summary>
    bool showingItem;

    [Header("Custom Level Version")]
    public Transform noRotationDark;
    public Transform startDark;
    public Transform checkmarkDark;
    public GameObject parTimeObj;

    void Awake()
    {
        instance = this;

    }

    void Start()
    {
        myLabel = GetComponent<LabelLocalization>();

        // The test level name is shown first, then overwritten below by a translated campaign name
        // or a custom level name when those apply.
        if (SaveManager.instance.testLevelName != "")
            levelNameText.text = SaveManager.instance.testLevelName;

        if (SaveManager.instance.currentHolder != null)
        {
            // Font choice depends on language index and dyslexia setting. Indices 7 to 9 take the
            // alternate font ahead of the dyslexia font. Index 6 swaps in the Korean font only
            // when dyslexia is off.
            if (SystemSaveSettings.instance.languageIndex == 7 || SystemSaveSettings.instance.languageIndex == 8 || SystemSaveSettings.instance.languageIndex == 9)
            {
                levelNameText.font = TranslationsManager.instance.tmpAltFont;
            }
            else if (SystemSaveSettings.instance.dyslexiaIndex == 0)
            {
                levelNameText.font = TranslationsManager.instance.tmpNormalFont;

                if (SystemSaveSettings.instance.languageIndex == 6)
                    levelNameText.font = TranslationsManager.instance.koreanFont;
            }
            else
            {
                levelNameText.font = TranslationsManager.instance.tmpDyslexiaFont;
            }

            levelNameText.text = TranslationsManager.instance.FindOutput(SaveManager.instance.currentHolder.levelName);

            // Only one result layout stays visible: the time-trial node for time-trial levels, the
            // normal node otherwise.
            if (!SaveManager.instance.currentHolder.timeTrialLevel)
                timeTrialLevelNode.gameObject.SetActive(false);
            else
                normalLevelNode.gameObject.SetActive(false);
        }

        // For custom levels, the checkmark and its dark counterpart move into the no-rotation
        // slot; the other dark slots and the par time are hidden.
        if (SaveManager.instance.customLevelNames.Count > 0)
        {
            levelNameText.text = SaveManager.instance.customLevelNames[0];
            checkmarkObj.localPosition = noRotationDark.localPosition;
            checkmarkDark.localPosition = noRotationDark.localPosition;

            noRotationDark.gameObject.SetActive(false);
            startDark.gameObject.SetActive(false);

            parTimeObj.SetActive(false);
        }

        // With more than one controller the rotation badge and its dark slot are hidden; Update
        // animates that badge only when exactly one controller is assigned.
        if (AssignControllerTest.instance.controllerIds.Count > 1)
        {
            noRotationDark.gameObject.SetActive(false);
            rotationObj.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        // Runs every frame, even before the screen is entered, so the timer objects stay hidden
        // throughout time-trial levels.
        if (SaveManager.instance.currentHolder != null && SaveManager.instance.currentHolder.timeTrialLevel)
        {
            for (int i = 0; i < timerObjects.Count; i++)
            {
                timerObjects[i].SetActive(false);
            }
        }

        if (!enteredEndSlate)
            return;

        // Both countdowns use unscaled time, so they keep running when Time.timeScale is zero.
        lbDelay -= Time.unscaledDeltaTime;


        delay -= Time.unscaledDeltaTime;

        if (delay > 0)
            return;

        // Nav starts only after the 2.2 second delay, which is later than the 1.2 plus 0.3 second
        // scale-in started by EnterEndSlate, so no row can be chosen before the panel is fully
        // shown.
        Nav();

        // Pins the content box's y to zero every frame while keeping its x.
        contentBox.localPosition = new Vector2(contentBox.localPosition.x, 0f);

        // timer is clamped to rate so perc stops at exactly 1 and the checkmark holds the curve's
        // end value; for example, after 0.15 seconds perc is 0.5.
        timer += Time.unscaledDeltaTime;

        if (timer >= rate)
            timer = rate;

        perc = timer / rate;

        // One-shot flag so the reward sound plays on the first frame after the delay, not every
        // frame.
        if (!secondRewardSfx)
        {
            secondRewardSfx = true;
            SoundEffectManager.instance.PlaySound(rewardSfx);
        }

        checkmarkObj.localScale = Vector2.LerpUnclamped(Vector2.zero, Vector2.one, objScale.Evaluate(perc));

        rewardDelay -= Time.unscaledDeltaTime;

        // The star needs a time strictly below par plus the extra rewardDelay; with no
        // currentHolder, as on custom levels, it never shows.
        if (SaveManager.instance.currentHolder != null && SaveManager.instance.currentLevelTimer < SaveManager.instance.currentHolder.parTime && rewardDelay <= 0)
        {
            rewardTimer += Time.unscaledDeltaTime;

            if (rewardTimer >= rewardRate)
                rewardTimer = rewardRate;

            rewardPerc = rewardTimer / rewardRate;

            if (!playedRewardSfx)
            {
                playedRewardSfx = true;
                SoundEffectManager.instance.PlaySound(parTimerSfx);

                // The half-par check uses <=, so with a par of 120 a time of exactly 60 still
                // counts. It runs only once because it sits inside the one-shot sound branch.
                if (SaveManager.instance.currentLevelTimer <= SaveManager.instance.currentHolder.parTime / 2)
                {
                    AchievementManager.instance.CheckAchievement("HalfParTime");
                }
            }

            starObj.localScale = Vector2.LerpUnclamped(Vector2.zero, Vector2.one, objScale.Evaluate(rewardPerc));
        }

        if (AssignControllerTest.instance.controllerIds.Count == 1)
        {
            rotDelay -= Time.unscaledDeltaTime;

            // The badge shows only when the player never used rotation and the level is not
            // custom. rotDelay counts down only while exactly one controller is assigned.
            if (!PlayerMovement.instance.usedRotation && rotDelay <= 0 && SaveManager.instance.customLevelNames.Count == 0)
            {
                rotTimer += Time.unscaledDeltaTime;

                if (rotTimer >= rotRate)
                    rotTimer = rotRate;

                rotPerc = rotTimer / rotRate;

                rotationObj.localScale = Vector2.LerpUnclamped(Vector2.zero, Vector2.one, objScale.Evaluate(rotPerc));

                if (!rotVibration)
                {
                    rotVibration = true;
                }
            }
        }

        // Button prompts are rebuilt every frame from player one's input type, so the glyphs
        // follow any change of device. iconStrings 4, 6 and 3 feed icons 0, 1 and 2.
        Font fontUsed = AssignControllerTest.instance.GetIconFont(AssignControllerTest.instance.playerInputType[0]);

        for (int i = 0; i < icons.Length; i++)
        {
            if (i == 0)
            {
                icons[i].text = AssignControllerTest.instance.plIcons[0].iconStrings[4];
            }

            if (i == 1)
            {
                icons[i].text = AssignControllerTest.instance.plIcons[0].iconStrings[6];
            }

            if (i == 2)
            {
                icons[i].text = AssignControllerTest.instance.plIcons[0].iconStrings[3];
            }

            icons[i].font = fontUsed;
        }

        // The wobble timers use scaled Time.deltaTime, unlike the slate timers. Both icons play
        // once at screen start and again whenever Nav resets their timer; both clamp to lbRate.
        lbTimer += Time.deltaTime;

        if (lbTimer >= lbRate)
            lbTimer = lbRate;

        lbPerc = lbTimer / lbRate;

        icons[0].gameObject.transform.localScale = Vector2.LerpUnclamped(Vector2.zero, Vector2.one, (iconWobble.Evaluate(lbPerc)));

        rbTimer += Time.deltaTime;

        if (rbTimer >= lbRate)
            rbTimer = lbRate;

        rbPerc = rbTimer / lbRate;

        icons[1].gameObject.transform.localScale = Vector2.LerpUnclamped(Vector2.zero, Vector2.one, (iconWobble.Evaluate(rbPerc)));
    }

    void Nav()
    {
        // All rows are greyed, then the selected one is drawn white, so exactly one row is
        // highlighted each frame.
        for (int i = 0; i < navTexts.Count; i++)
        {
            navTexts[i].color = Color.gray;
        }

        navTexts[yIndex].color = Color.white;

        iDelay -= Time.unscaledDeltaTime;

        // Stick up (vMove above 0.1) moves toward row 0 and stick down moves toward the last row.
        // Each step sets a 0.2 second cooldown, so holding the stick moves about five rows a
        // second.
        if ( InputManager.instance.vMove > 0.1f && yIndex > 0 && iDelay <= 0)
        {
            iDelay = 0.2f;
            yIndex--;
            SoundEffectManager.instance.PlaySound(navSfx);
        }

        if(InputManager.instance.vMove < -0.1f && yIndex < navTexts.Count -1 && iDelay <= 0)
        {
            iDelay = 0.2f;
            yIndex++;
            SoundEffectManager.instance.PlaySound(navSfx);
        }

        // Each bumper resets its own wobble timer before calling SwapLeaderboard; both are ignored
        // while lbDelay is positive.
        if(InputManager.instance.lbBtnDwn && lbDelay <= 0)
        {
            lbTimer = 0;
            SwapLeaderboard();
        }

        if(InputManager.instance.rbBtnDwn && lbDelay <= 0)
        {
            rbTimer = 0;
            SwapLeaderboard();
        }

        // Y flips showInGameTimer between 0 and 1 and rebuilds the label, whose format argument is
        // multipleTranslations entry 4 or 5.
        if(InputManager.instance.yBtnDwn)
        {
            if (SaveManager.instance.showInGameTimer == 0)
            {
                SaveManager.instance.showInGameTimer = 1;
            }
            else
            {
                SaveManager.instance.showInGameTimer = 0;
            }

            inGameTimerText.text = string.Format(inGameTimerText.GetComponent<LabelLocalization>().translatedText, myLabel.multipleTranslations[SaveManager.instance.showInGameTimer + 4]);
        }

        // Either confirm input works only once the cooldown is over. Row 0 continues, row 1
        // reloads TestScene with the current level unchanged, and row 2 leaves for the menu or the
        // workshop.
        if (InputManager.instance.menuABtnDwn && iDelay <= 0 || Input.GetKeyDown(KeyCode.Return) && iDelay <= 0)
        {
            if (yIndex == 0)
            {
                // Branch order matters: a campaign level is handled before the editor and playlist
                // cases. Advancing updates currentHolder and currentLevel before the scene loads.
                if (SaveManager.instance.currentHolder != null && SaveManager.instance.currentHolder.nextLevel != null)
                {
                    SaveManager.instance.currentHolder = SaveManager.instance.currentHolder.nextLevel;
                    SaveManager.instance.currentLevel = SaveManager.instance.currentHolder.myLevelAsset;
                    nextLevel = "TestScene";

                    if (SaveManager.instance.currentHolder.cutsceneBeforeLevel)
                        nextLevel = SaveManager.instance.currentHolder.cutsceneBeforeName;
                }
                else if (SaveManager.instance.currentHolder != null && SaveManager.instance.currentHolder.nextLevel == null)
                {
                    // On the last level of a chain, a non-empty cutsceneAfterName replaces the
                    // main menu as the destination.
                    nextLevel = "MainMenu";

                    if (SaveManager.instance.currentHolder.cutsceneAfterName != "")
                        nextLevel = SaveManager.instance.currentHolder.cutsceneAfterName;
                }
                else if (SaveManager.instance.usingLevelEditor)
                {
                    // Going back to the editor sets returnToEditor and clears latestCheckpoint to
                    // Vector2.zero.
                    nextLevel = "LevelEditor";
                    SaveManager.instance.returnToEditor = true;
                    SaveManager.instance.latestCheckpoint = Vector2.zero;
                }
                else if (SaveManager.instance.customLevelPath.Count > 0)
                {
                    // Custom playlists are consumed from the front: removing index 0 from both
                    // parallel lists drops the level just played. With three queued, two remain
                    // and TestScene loads; with one queued, the lists empty and WorkshopTest
                    // loads.
                    SaveManager.instance.customLevelPath.RemoveAt(0);
                    SaveManager.instance.customLevelNames.RemoveAt(0);

                    if (SaveManager.instance.customLevelPath.Count > 0)
                        nextLevel = "TestScene";
                    else
                        nextLevel = "WorkshopTest";
                }

                // The scale-out starts at once; the scene change happens when that 0.3 second
                // animation ends.
                StartCoroutine(Slate(scaleDown, true, 0f));

                if (showingItem)
                {
                    StartCoroutine(MoveOutUnlock());
                }
            }
            else if (yIndex == 1)
            {
                nextLevel = "TestScene";
                StartCoroutine(Slate(scaleDown, true, 0f));

                if (showingItem)
                {
                    StartCoroutine(MoveOutUnlock());
                }
            }
            else if (yIndex == 2)
            {
                if(SaveManager.instance.customLevelPath.Count > 0)
                    nextLevel = "WorkshopTest";
                else
                    nextLevel = "MainMenu";
                StartCoroutine(Slate(scaleDown, true, 0f));

                if (showingItem)
                {
                    StartCoroutine(MoveOutUnlock());
                }
            }

            SoundEffectManager.instance.PlaySound(confSfx);

            // A 10 second cooldown blocks further navigation and confirms while the scale-out and
            // scene load run.
            iDelay = 10;
        }
    }

    void SwapLeaderboard()
    {
    }

    public void EnterEndSlate()
    {
        MusicManager.instance.currentTimeOfDayIndex = -2;
        MusicManager.instance.currentTimeOfDayOverrideIndex = -2;

        // Each medal time is shown, and a medal lights white only for a strictly faster run, for
        // example 85 against a 90 threshold. medalIcons and ttMedalTimes must have at least as
        // many entries as medalTexts.
        if (SaveManager.instance.currentHolder != null && SaveManager.instance.currentHolder.timeTrialLevel)
        {
            for (int i = 0; i < medalTexts.Count; i++)
            {
                medalTexts[i].text = ConvertTimer(SaveManager.instance.currentHolder.ttMedalTimes[i]);

                if (SaveManager.instance.currentLevelTimer < SaveManager.instance.currentHolder.ttMedalTimes[i])
                {
                    medalTexts[i].color = Color.white;
                    medalIcons[i].color = Color.white;
                }
            }
        }

        // The same font rule as Start, except that index 6 also takes the alternate font here; the
        // choice applies to all four time and leaderboard labels.
        if (SystemSaveSettings.instance.languageIndex == 6 || SystemSaveSettings.instance.languageIndex == 7 || SystemSaveSettings.instance.languageIndex == 8 || SystemSaveSettings.instance.languageIndex == 9)
        {
            curTimeText.font = TranslationsManager.instance.tmpAltFont;
            tt_CurTimeText.font = TranslationsManager.instance.tmpAltFont;
            parTimeText.font = TranslationsManager.instance.tmpAltFont;
            globalFriendsText.font = TranslationsManager.instance.tmpAltFont;
        }
        else if (SystemSaveSettings.instance.dyslexiaIndex == 0)
        {
            curTimeText.font = TranslationsManager.instance.tmpNormalFont;
            tt_CurTimeText.font = TranslationsManager.instance.tmpNormalFont;
            parTimeText.font = TranslationsManager.instance.tmpNormalFont;
            globalFriendsText.font = TranslationsManager.instance.tmpNormalFont;
        }
        else
        {
            curTimeText.font = TranslationsManager.instance.tmpDyslexiaFont;
            tt_CurTimeText.font = TranslationsManager.instance.tmpDyslexiaFont;
            parTimeText.font = TranslationsManager.instance.tmpDyslexiaFont;
            globalFriendsText.font = TranslationsManager.instance.tmpDyslexiaFont;
        }

        inGameTimerText.text = string.Format(inGameTimerText.GetComponent<LabelLocalization>().translatedText, myLabel.multipleTranslations[SaveManager.instance.showInGameTimer + 4]);

        StartCoroutine(MusicManager.instance.FadeDownSong());

        globalFriendsText.text = myLabel.multipleTranslations[1];

        if (PlayerMovement.instance.loopingSlide != null)
            PlayerMovement.instance.loopingSlide.Stop();

        // From here Update starts its countdown. The end screen is moved to draw above its
        // siblings, then the unlock node is moved above that.
        enteredEndSlate = true;
        transform.SetAsLastSibling();
        mainUnlockNode.SetAsLastSibling();

        Font fontUsed = AssignControllerTest.instance.GetIconFont(AssignControllerTest.instance.playerInputType[0]);

        for (int i = 0; i < icons.Length; i++)
        {
            if (i == 0)
            {
                icons[i].text = AssignControllerTest.instance.plIcons[0].iconStrings[4];
            }

            if (i == 1)
            {
                icons[i].text = AssignControllerTest.instance.plIcons[0].iconStrings[6];
            }

            if (i == 2)
            {
                icons[i].text = AssignControllerTest.instance.plIcons[0].iconStrings[3];
            }

            icons[i].font = fontUsed;
        }

        Debug.Log("turining off objects but not in steam");
        // The leaderboard panel is hidden every time the screen opens.
        leaderboardObject.SetActive(false);

        curTimeText.text = string.Empty;
        // The run time is copied as text from the camera's on-screen timer rather than formatted
        // again. Carriage returns in the combined label are replaced with spaces so it stays on
        // one line.
        var runTime = CameraScript.instance.timerText.text;
        var curTimeLabel = myLabel.multipleTranslations[3] + (" " + runTime);
        curTimeLabel = curTimeLabel.Replace('\r', ' ');
        curTimeText.text = curTimeLabel;
        tt_CurTimeText.text = runTime;

        // completedLevels and completedTimer are parallel lists, so the best time comes from the
        // matching index. If an id appears more than once the last match wins; with no match the
        // text is left unchanged.
        if (tt_BestTimeText != null && SaveManager.instance.currentHolder != null)
        {
            for (int i = 0; i < SaveManager.instance.completedLevels.Count; i++)
            {
                if (SaveManager.instance.currentHolder.levelId == SaveManager.instance.completedLevels[i])
                {
                    tt_BestTimeText.text = ConvertTimer(SaveManager.instance.completedTimer[i]);
                }
            }
        }

        if (SaveManager.instance.currentHolder != null)
        {
            string parTime = ConvertTimer(SaveManager.instance.currentHolder.parTime);
            string parTimeLabel = myLabel.multipleTranslations[2] + (" " + parTime);
            parTimeLabel = parTimeLabel.Replace('\r', ' ');
            parTimeText.text = parTimeLabel;
        }

        // jumpTimeText shows when either usingForceJump or usingGameSpeed is set.
        if (SaveManager.instance.usingForceJump || SaveManager.instance.usingGameSpeed)
        {
            jumpTimeText.SetActive(true);
        }
        else
        {
            jumpTimeText.SetActive(false);
        }

        CheckAchievement();

        // The panel scales in 1.2 seconds after entry without changing scenes.
        StartCoroutine(Slate(scaleUp, false, 1.2f));

        // An item unlocks only once: UnlockItem adds its id to unlockedItems, so the Contains
        // check skips it on later clears.
        if(SaveManager.instance.currentHolder != null && SaveManager.instance.currentHolder.itemToUnlock != null)
        {
            if (!SaveManager.instance.unlockedItems.Contains(SaveManager.instance.currentHolder.itemToUnlock.itemId))
            {
                StartCoroutine(UnlockItem(SaveManager.instance.currentHolder.itemToUnlock));
            }
        }

        AutoSplitterData.isRunning = 0;

        if (SaveManager.instance.currentHolder != null && SaveManager.instance.currentHolder.levelId == 126)
        {
            AutoSplitterData.levelID = -1;
        }
    }

    /// <summary>
    /// Waits secDelay real seconds, then scales parentNode between zero and one over 0.3 seconds of
    /// unscaled time. Clamping t to r makes the last frame evaluate the curve at exactly 1. With
    /// changeLevel it then saves, resets currentLevelTimer and loads nextLevel, which must already
    /// be set.
    /// </summary>
    IEnumerator Slate(AnimationCurve curve, bool changeLevel, float secDelay)
    {
        float t = 0;
        float r = .3f;
        float p = 0;

        yield return new WaitForSecondsRealtime(secDelay);

        while (p < 1)
        {
            t += Time.unscaledDeltaTime;

            if (t >= r)
                t = r;

            p = t / r;

            parentNode.localScale = Vector2.LerpUnclamped(Vector2.zero, Vector2.one, curve.Evaluate(p));

            yield return null;
        }

        if (changeLevel)
        {
            PlatformScript.instance.Save();
            SaveManager.instance.currentLevelTimer = 0;
            SceneManager.LoadScene(nextLevel);
        }
    }

    /// <summary>
    /// Formats seconds as HH:MM:SS.mmm. For 3725.5: 62 total minutes, 5.5 seconds, 500 ms, 1 hour
    /// and 2 minutes, giving 01:02:05.500. Hours are not wrapped, so 100 hours or more prints three
    /// digits.
    /// </summary>
    string ConvertTimer(float curTime)
    {
        float totalMinutes = Mathf.Floor(curTime / 60);
        float secondsPart = curTime % 60;
        float millisecondsPart = (int)(curTime * 1000) % 1000;
        float hoursPart = totalMinutes / 60;
        float minutesPart = totalMinutes % 60;

        int hours = (int)hoursPart;
        int minutes = (int)minutesPart;
        int seconds = (int)secondsPart;
        int milliseconds = (int)millisecondsPart;

        return hours.ToString("D2") + ":" + minutes.ToString("D2") + ":" + seconds.ToString("D2") + "." + milliseconds.ToString("D3");
    }


    #region Unlock Item

    /// <summary>
    /// Sets the sprite and marks the item unlocked in the save at once. After 1.1 real seconds it
    /// slides unlockMoveNode from x 400 to 230 over 0.3 seconds of scaled time. showingItem makes
    /// Nav slide it back out on confirm.
    /// </summary>
    public IEnumerator UnlockItem(Item item)
    {
        Vector2 outPos = new Vector2(400, 0);
        Vector2 inPos = new Vector2(230, 0);

        float iTimer = 0;
        float iRate = .3f;
        float iPerc = 0;

        if (SystemSaveSettings.instance.languageIndex == 6 || SystemSaveSettings.instance.languageIndex == 7 || SystemSaveSettings.instance.languageIndex == 8 || SystemSaveSettings.instance.languageIndex == 9)
        {
            unlockText.font = TranslationsManager.instance.tmpAltFont;
        }
        else if (SystemSaveSettings.instance.dyslexiaIndex == 0)
        {
            unlockText.font = TranslationsManager.instance.tmpNormalFont;
        }
        else
        {
            unlockText.font = TranslationsManager.instance.tmpDyslexiaFont;
        }

        showingItem = true;

        itemImage.sprite = item.itemSprite;
        SaveManager.instance.unlockedItems.Add(item.itemId);

        yield return new WaitForSecondsRealtime(1.1f);

        while(iPerc < 1)
        {
            iTimer += Time.deltaTime;

            if (iTimer >= iRate)
                iTimer = iRate;

            iPerc = iTimer / iRate;

            unlockMoveNode.localPosition = Vector2.LerpUnclamped(outPos, inPos, unlockCurve.Evaluate(iPerc));

            yield return null;
        }
    }

    /// <summary>
    /// Reverse of UnlockItem's slide, from x 230 back to 400 over 0.3 seconds; it runs alongside
    /// the Slate scale-out started in the same Nav branch.
    /// </summary>
    public IEnumerator MoveOutUnlock()
    {
        Vector2 outPos = new Vector2(400, 0);
        Vector2 inPos = new Vector2(230, 0);

        float iTimer = 0;
        float iRate = .3f;
        float iPerc = 0;

        while (iPerc < 1)
        {
            iTimer += Time.deltaTime;

            if (iTimer >= iRate)
                iTimer = iRate;

            iPerc = iTimer / iRate;

            unlockMoveNode.localPosition = Vector2.LerpUnclamped(inPos, outPos, unlockCurve.Evaluate(iPerc));

            yield return null;
        }
    }

    #endregion

    /// <summary>
    /// Recomputes progress achievements from the save lists on every finish, plus level-specific
    /// ones for ids 400, 126 and 210. AchievementManager is called whenever a threshold is met,
    /// even if it was met on an earlier clear.
    /// </summary>
    void CheckAchievement()
    {
        if (SaveManager.instance.currentHolder != null)
        {
            if (SaveManager.instance.currentHolder.levelId == 400)
            {
                AchievementManager.instance.CheckAchievement("BeatPeak");

                // currentLevelTimer is in the seconds that ConvertTimer formats, so 3600 is one
                // hour.
                if(SaveManager.instance.currentLevelTimer <= 3600)
                {
                    AchievementManager.instance.CheckAchievement("BeatPeakTimer");
                }
            }

            if (SaveManager.instance.currentHolder.levelId == 126)
            {
                AchievementManager.instance.CheckAchievement("BeatStory");
            }

            if (SaveManager.instance.currentHolder.levelId == 210)
            {
                AchievementManager.instance.CheckAchievement("AllCoop");
            }
        }

        // Counts list entries within each id range, so a repeated id counts again. The range 100
        // to 126 spans 27 ids, matching the threshold of 27 below.
        int coopParAmount = 0;

        for (int i = 0; i < SaveManager.instance.completedLevelsWithPar.Count; i++)
        {
            if(SaveManager.instance.completedLevelsWithPar[i] >= 200 && SaveManager.instance.completedLevelsWithPar[i] <= 211)
            {
                coopParAmount += 1;
            }
        }

        int parAmount = 0;

        for (int i = 0; i < SaveManager.instance.completedLevelsWithPar.Count; i++)
        {
            if (SaveManager.instance.completedLevelsWithPar[i] >= 100 && SaveManager.instance.completedLevelsWithPar[i] <= 126)
            {
                parAmount += 1;
            }
        }

        int noRotationAmount = 0;

        for (int i = 0; i < SaveManager.instance.completedLevelsWithNoRotation.Count; i++)
        {
            if (SaveManager.instance.completedLevelsWithNoRotation[i] >= 100 && SaveManager.instance.completedLevelsWithNoRotation[i] <= 126)
            {
                noRotationAmount += 1;
            }
        }

        int coopAmount = 0;

        for (int i = 0; i < SaveManager.instance.completedLevels.Count; i++)
        {
            if (SaveManager.instance.completedLevels[i] >= 200 && SaveManager.instance.completedLevels[i] <= 211)
            {
                coopAmount += 1;
            }
        }

        int coopParCount = 0;

        for (int i = 0; i < SaveManager.instance.completedLevelsWithPar.Count; i++)
        {
            if (SaveManager.instance.completedLevelsWithPar[i] >= 200 && SaveManager.instance.completedLevelsWithPar[i] <= 211)
            {
                coopParCount += 1;
            }
        }


        int tttAmount = 0;

        for (int i = 0; i < SaveManager.instance.completedLevels.Count; i++)
        {
            if (SaveManager.instance.completedLevels[i] >= 300 && SaveManager.instance.completedLevels[i] <= 311)
            {
                tttAmount += 1;
            }
        }

        int bronzeCompleted = 0;
        int silverCompleted = 0;
        int goldCompleted = 0;
        int tttCompleted = 0;

        // A level counts only if it lies in 300 to 311 and also appears in timeTrialLevels. Each
        // medal threshold is tested separately, so one time can count toward bronze, silver and
        // gold.
        for (int i = 0; i < SaveManager.instance.completedLevels.Count; i++)
        {
            if (SaveManager.instance.completedLevels[i] >= 300 && SaveManager.instance.completedLevels[i] <= 311)
            {
                for (int f = 0; f < AchievementManager.instance.timeTrialLevels.Count; f++)
                {
                    if (SaveManager.instance.completedLevels[i] == AchievementManager.instance.timeTrialLevels[f].levelId)
                    {
                        tttCompleted++;

                        if (SaveManager.instance.completedTimer[i] <= AchievementManager.instance.timeTrialLevels[f].ttMedalTimes[0])
                        {
                            bronzeCompleted += 1;
                        }

                        if (SaveManager.instance.completedTimer[i] <= AchievementManager.instance.timeTrialLevels[f].ttMedalTimes[1])
                        {
                            silverCompleted += 1;
                        }

                        if (SaveManager.instance.completedTimer[i] <= AchievementManager.instance.timeTrialLevels[f].ttMedalTimes[2])
                        {
                            goldCompleted += 1;
                        }

                        Debug.Log("Level ID: " + AchievementManager.instance.timeTrialLevels[f].levelId + " | Bronze: " + bronzeCompleted + " | Silver: " + silverCompleted + " | Gold: " + goldCompleted);
                    }
                }
            }
        }

        Debug.Log("TOTAL | Bronze: " + bronzeCompleted + " | Silver: " + silverCompleted + " | Gold: " + goldCompleted);

        // Each tier is awarded once its count reaches the number of time-trial levels that
        // AchievementManager knows.
        if (tttCompleted >= AchievementManager.instance.timeTrialLevels.Count)
        {
            Debug.LogError("reward completed all time trials");
            AchievementManager.instance.CheckAchievement("AllTimeTrials");
        }

        if (bronzeCompleted >= AchievementManager.instance.timeTrialLevels.Count)
        {
            Debug.LogError("reward BRONZE time trials");
            AchievementManager.instance.CheckAchievement("BronzeTimeTrials");
        }

        if (silverCompleted >= AchievementManager.instance.timeTrialLevels.Count)
        {
            Debug.LogError("reward SILVER time trials");
            AchievementManager.instance.CheckAchievement("SilverTimeTrials");
        }

        if (goldCompleted >= AchievementManager.instance.timeTrialLevels.Count)
        {
            Debug.LogError("reward GOLD time trials");
            AchievementManager.instance.CheckAchievement("GoldTimeTrials");
        }
        

        // StoryParLevels needs all 27 ids from 100 to 126; TenParLevels needs any 10 of them.
        if (parAmount >= 27)
        {
            AchievementManager.instance.CheckAchievement("StoryParLevels");
        }

        if (parAmount >= 10)
        {
            AchievementManager.instance.CheckAchievement("TenParLevels");
        }

        if (coopParCount >= 11)
        {
            AchievementManager.instance.CheckAchievement("AllParCoop");
        }

        if (noRotationAmount >= 27)
        {
            AchievementManager.instance.CheckAchievement("StoryRotationLevel");
        }

        if (coopAmount >= 11)
        {
            AchievementManager.instance.CheckAchievement("AllCoop");
        }
        
        if (coopParAmount >= 11)
        {
            AchievementManager.instance.CheckAchievement("AllParCoop");
        }
        
        // 12 is the size of the 300–311 id range, so every time trial must count.
        if(tttAmount >= 12)
        {
            AchievementManager.instance.CheckAchievement("AllTimeTrials");
        }
    }
}
