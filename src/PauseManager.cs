/*
 * Runs the in-game pause menu. TogglePause flips pauseActive, freezes or restores Time.timeScale
 * and moves the panel on or off screen. While paused, Update reads Rewired input on unscaled time
 * to move yIndex and press the chosen PauseButton. ArrangeButtons rebuilds pauseBtnList from the
 * copy taken in Awake, so buttons hidden by RemoveButtonFromList come back on the next pause.
 * textList holds each visible button's text at the same index as pauseBtnList, and ColorText
 * paints them by yIndex. ReturnToEditor, BackToMenu and ExitGame set lockInput, which stops input
 * and toggling before a scene fade or quit.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using Rewired;
using UnityEngine;
using UnityEngine.UI;

public class PauseManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the latest instance, so other scripts reach the menu without a reference.
    /// </summary>
    public static PauseManager instance;
    public Player rewiredPlayer;
    public int playerId = 0;

    /// <summary>
    /// Visible, selectable buttons in screen order, indexed by yIndex and rebuilt by
    /// ArrangeButtons.
    /// </summary>
    public List<PauseButton> pauseBtnList = new List<PauseButton>();
    List<TextMeshProUGUI> textList = new List<TextMeshProUGUI>();
    /// <summary>
    /// Full button set captured in Awake; ArrangeButtons refills pauseBtnList from it.
    /// </summary>
    List<PauseButton> storedPauseBtnList = new List<PauseButton>();
    /// <summary>
    /// Cleared at the start of ArrangeButtons, then read once every button's CheckMyAvailability
    /// has run; each listed button still in pauseBtnList is removed and hidden.
    /// </summary>
    public List<PauseButton> buttonsToHide = new List<PauseButton>();

    int verticalInt;
    int aButtonInt;
    int bButtonInt;

    public bool pauseActive = false;

    public GameObject parentNode;
    int yIndex;
    /// <summary>
    /// Parks the panel off screen while unpaused; InternalPauseCheck switches between this and
    /// zero.
    /// </summary>
    Vector2 outsidePos = new Vector2(0, 720);

    bool lockInput;

    /// <summary>
    /// Countdowns in unscaled seconds. delay throttles vertical steps and btnDelay throttles
    /// presses; both keep falling below zero while idle.
    /// </summary>
    public float delay;
    public float btnDelay;

    public GameObject settingsNode;
    public AnimationCurve settingSlideIn;
    public AnimationCurve settingsSlideOut;
    /// <summary>
    /// Shared by every SlideSettings run.
    /// </summary>
    float setTimer;
    float setRate = 0.5f;
    float setPerc;
    Vector2 setStart, setEnd;

    public Color extraDarkColor;
    public Color extraDarkSelectColor;

    public TextMeshProUGUI inGameTimerText;
    LabelLocalization myLabel;
    public Text icon;

    /// <summary>
    /// TogglePause refuses while this is above zero.
    /// </summary>
    public float resetTimer;

    [Header("Audio")]
    public AudioFiles navSfx;
    public AudioFiles confirmSfx;

    void Awake()
    {
        instance = this;

        // The copy is taken before ArrangeButtons first clears pauseBtnList, so the full set
        // survives.
        for (int i = 0; i < pauseBtnList.Count; i++)
        {
            storedPauseBtnList.Add(pauseBtnList[i]);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        verticalInt = ReInput.mapping.GetActionId("Vertical");
        aButtonInt = ReInput.mapping.GetActionId("aButton");
        bButtonInt = ReInput.mapping.GetActionId("bButton");

        myLabel = GetComponent<LabelLocalization>();

        // Time-trial levels hide the timer label and its icon.
        if (SaveManager.instance.currentHolder != null)
        {
            if (SaveManager.instance.currentHolder.timeTrialLevel)
            {
                icon.gameObject.SetActive(false);
                inGameTimerText.gameObject.SetActive(false);
            }
        }

        ArrangeButtons();
    }

    public void ArrangeButtons()
    {
        pauseBtnList.Clear();
        buttonsToHide.Clear();

        for (int i = 0; i < storedPauseBtnList.Count; i++)
        {
            pauseBtnList.Add(storedPauseBtnList[i]);
            storedPauseBtnList[i].gameObject.SetActive(true);
        }

        // Availability is checked on every button before any removal, so this loop runs over the
        // full list.
        for (int i = 0; i < pauseBtnList.Count; i++)
        {
            pauseBtnList[i].CheckMyAvailability();
        }
        for (int i = 0; i < buttonsToHide.Count; i++)
        {
            // Contains skips a button listed twice or already removed.
            if (pauseBtnList.Contains(buttonsToHide[i]))
            {
                RemoveButtonFromList(buttonsToHide[i]);
            }
        }

        // Stacks buttons 20 units apart, going down from the first one's position; a first button
        // at y 40 gives 40, 20, 0. pauseBtnList must hold at least one button here.
        Vector2 pos;
        pos = pauseBtnList[0].gameObject.transform.localPosition;
        for (int i = 0; i < pauseBtnList.Count; i++)
        {
            pauseBtnList[i].gameObject.transform.localPosition = pos;
            pos.y -= 20f;
        }

        // textList is filled again from the visible buttons each time. ColorText indexes both
        // lists by the same position, so they must stay in step.
        textList.Clear();
        for (int i = 0; i < pauseBtnList.Count; i++)
        {
            textList.Add(pauseBtnList[i].GetComponent<TextMeshProUGUI>());
        }

        ColorText();
    }

    // Update is called once per frame
    void Update()
    {
        // Ticks on unscaled time because timeScale is 0 while paused.
        delay -= Time.unscaledDeltaTime;
        btnDelay -= Time.unscaledDeltaTime;

        if (!pauseActive || lockInput)
        {
            // lockInput shuts input out once a scene change has started, even with pauseActive
            // still set.
            return;
        }

        // The settings panel takes input while it is open.
        if (SettingsScript.instance.insideSettings) { return; }

        // Fetched each frame because TogglePause can change playerId.
        rewiredPlayer = ReInput.players.GetPlayer(playerId);

        float ver = rewiredPlayer.GetAxisRaw(verticalInt); 
        bool aBtn = rewiredPlayer.GetButtonDown(aButtonInt);
        bool bBtn = rewiredPlayer.GetButtonDown(bButtonInt);

        // Releasing the stick clears delay, so the next tap moves at once; holding the stick
        // repeats every 0.2 s.
        if (ver == 0f)
        {
            delay = 0;
        }

        // Positive axis moves up toward index 0. The bounds stop at the first and last buttons
        // without wrapping.
        if(ver > 0.1f && yIndex > 0 && delay < 0f)
        {
            yIndex--;
            ColorText();
            delay = 0.2f;
            SoundEffectManager.instance.PlaySound(navSfx);
        }
        if(ver < -0.1f && yIndex < (pauseBtnList.Count - 1) && delay < 0f)
        {
            yIndex++;
            ColorText();
            delay = 0.2f;
            SoundEffectManager.instance.PlaySound(navSfx);
        }

        // aButton confirms, except when versionIndex is 5, where bButton confirms instead; Return
        // always confirms. Each path needs btnDelay below zero, and TogglePause sets it to 0.2 s.
        if ((aBtn && btnDelay < 0f && PlatformScript.instance.versionIndex != 5) || (bBtn && btnDelay < 0f && PlatformScript.instance.versionIndex == 5) || (Input.GetKeyDown(KeyCode.Return) && btnDelay < 0f))
        {
            //Press the proper Button @ yIndex
            pauseBtnList[yIndex].OnPress();
            btnDelay = 0.2f;
            SoundEffectManager.instance.PlaySound(confirmSfx);
        }

        // Y toggles showInGameTimer between 0 and 1 and refreshes the label; time-trial levels
        // return before any change.
        if (InputManager.instance.yBtnDwn)
        {

            if (SaveManager.instance.currentHolder != null)
            {
                if (SaveManager.instance.currentHolder.timeTrialLevel) { return; }
            }

            if (SaveManager.instance.showInGameTimer == 0)
            {
                SaveManager.instance.showInGameTimer = 1;
            }
            else
            {
                SaveManager.instance.showInGameTimer = 0;
            }

            // showInGameTimer picks the entry of this object's multipleTranslations that is
            // formatted into the timer label's translated text.
            inGameTimerText.text = string.Format(inGameTimerText.GetComponent<LabelLocalization>().translatedText, myLabel.multipleTranslations[SaveManager.instance.showInGameTimer]);
            // The icon font follows the first player's input type, and the glyph is entry 3 of
            // that player's icon strings.
            Font iconFont = AssignControllerTest.instance.GetIconFont(AssignControllerTest.instance.playerInputType[0]);
            icon.text = AssignControllerTest.instance.plIcons[0].iconStrings[3];
            icon.font = iconFont;
        }
    }

    /// <summary>
    /// Every text is reset to gray, or to extraDarkColor on extraDark buttons, and then the text at
    /// yIndex turns white, or extraDarkSelectColor.
    /// </summary>
    void ColorText()
    {
        for (int i = 0; i < textList.Count; i++)
        {
            textList[i].color = Color.gray;

            if (pauseBtnList[i].extraDark)
            {
                textList[i].color = extraDarkColor;
            }
        }

        textList[yIndex].color = Color.white;

        if (pauseBtnList[yIndex].extraDark)
        {
            textList[yIndex].color = extraDarkSelectColor;
        }
    }

    public void TogglePause(int playerIndex)
    {
        // Refuses while a scene change is locked, settings are open, a fade is unfinished (perc
        // below 1) or resetTimer is positive.
        if (lockInput || SettingsScript.instance.insideSettings || FadeManager.instance.perc < 1 || resetTimer > 0)
        {
            Debug.Log("Inside settings so can't skip pause");
            return;
        }

        inGameTimerText.text = string.Format(inGameTimerText.GetComponent<LabelLocalization>().translatedText, myLabel.multipleTranslations[SaveManager.instance.showInGameTimer]);
        Font iconFont = AssignControllerTest.instance.GetIconFont(AssignControllerTest.instance.playerInputType[0]);
        icon.text = AssignControllerTest.instance.plIcons[0].iconStrings[3];
        icon.font = iconFont;

        btnDelay = 0.2f;

        Debug.Log("Pause was " + pauseActive + " and the active player is " + playerIndex);
        pauseActive = !pauseActive;
        // Update then reads the player who toggled.
        playerId = playerIndex;

        // Opening rebuilds the buttons; closing resumes each narrator whose trigger has
        // pausedNarrator set.
        if (pauseActive)
        {
            ArrangeButtons();
        }
        else
        {
            EventAudioTrigger[] audioTriggers = FindObjectsOfType<EventAudioTrigger>();
            for (int i = 0; i < audioTriggers.Length; i++)
            {
                if (audioTriggers[i].pausedNarrator)
                {
                    audioTriggers[i].ResumeNarrator();
                }

            }
        }

        // Fills textList from the current buttons only when it is empty.
        if (textList.Count == 0)
        {
            for (int i = 0; i < pauseBtnList.Count; i++)
            {
                textList.Add(pauseBtnList[i].GetComponent<TextMeshProUGUI>());
            }
        }

        // isRunning is 0 while paused and becomes 1 on resume only if the camera timer runs;
        // otherwise it is left as it was.
        if(pauseActive)
        {
            AutoSplitterData.isRunning = 0;
        }
        else if(CameraScript.instance.timerActive)
        {
            AutoSplitterData.isRunning = 1;
        }

        PlayerMovement.instance.plAcc.CheckIcons();
        SoundEffectManager.instance.PlaySound(confirmSfx);

        // Within the first half second of level time, any controller slot with plJumpForce 0
        // clears usingForceJump, and a gameSpeed of 0 clears usingGameSpeed.
        if(SaveManager.instance.currentLevelTimer < 0.5f)
        {
            for (int i = 0; i < AssignControllerTest.instance.controllerIds.Count; i++)
            {
                if (SystemSaveSettings.instance.plJumpForce[i] == 0)
                {
                    SaveManager.instance.usingForceJump = false;
                }
            }
        }

        if (SaveManager.instance.currentLevelTimer < 0.5f)
        {
            if (SystemSaveSettings.instance.gameSpeed == 0)
            {
                SaveManager.instance.usingGameSpeed = false;
            }
        }

        // InternalPauseCheck resets yIndex to 0 before ColorText runs, so the menu opens on the
        // first button; ColorText is also scheduled again through Invoke.
        InternalPauseCheck();
        ColorText();
        Invoke("ColorText", 0.1f);
    }

    void InternalPauseCheck()
    {
        yIndex = 0;

        if (pauseActive)
        {
            // Freezes scaled time; this script's own timers use unscaled time.
            Time.timeScale = 0f;
            parentNode.transform.localPosition = Vector2.zero;
        }

        if (!pauseActive)
        {
            Time.timeScale = 1f;
            Cursor.visible = false;
            parentNode.transform.localPosition = outsidePos;
        }
    }

    public void ReturnToEditor()
    {
        // lockInput is set before the fade so Update takes no input and TogglePause refuses during
        // the scene transition.
        lockInput = true;
        pauseActive = false;
        Cursor.visible = true;
        InternalPauseCheck();
        SaveManager.instance.returnToEditor = true;
        // The checkpoint is cleared before fading to the editor scene.
        SaveManager.instance.latestCheckpoint = Vector2.zero;
        FadeManager.instance.SetNewFade(false, "LevelEditor");
    }

    public void ReportBug()
    {
        Cursor.visible = true;
    }

    public void BackToMenu()
    {
        if (PlayerMovement.instance.loopingSlide != null)
        {
            PlayerMovement.instance.loopingSlide.Stop();
        }
        CameraScript.instance.timerActive = false;
        SendQuitAnalytics();

        if(SaveManager.instance.currentHolder != null)
        {
            if (SaveManager.instance.currentHolder.saveLongLevel)
            {
                CameraScript.instance.SaveLongLevel();
            }
        }

        // Restores time before the fade, because the pause froze it.
        Time.timeScale = 1f;
        lockInput = true;

        // Loaded custom level names send the fade to WorkshopTest instead of MainMenu. They are
        // cleared just below, so this choice must come first.
        if(SaveManager.instance.customLevelNames.Count > 0)
        {
            FadeManager.instance.SetNewFade(false, "WorkshopTest");
        }
        else
        {
            FadeManager.instance.SetNewFade(false, "MainMenu");
        }

        // Clears the custom level paths, names and tags and the uLevel fields.
        SaveManager.instance.uLevelImage = null;
        SaveManager.instance.customLevelPath.Clear();
        SaveManager.instance.customLevelNames.Clear();
        SaveManager.instance.uTags.Clear();
        SaveManager.instance.uLevelName = "";
        SaveManager.instance.uLevelDesc = "";
    }

    public void ExitGame()
    {
        CameraScript.instance.timerActive = false;
        SendQuitAnalytics();

        if (SaveManager.instance.currentHolder != null)
        {
            if (SaveManager.instance.currentHolder.saveLongLevel)
            {
                CameraScript.instance.SaveLongLevel();
            }
        }

        lockInput = true;
        Time.timeScale = 1f;
        Application.Quit();
    }

    /// <summary>
    /// Keeps textList in step with pauseBtnList and hides the object; ArrangeButtons shows it again
    /// on the next rebuild.
    /// </summary>
    public void RemoveButtonFromList(PauseButton pb)
    {
        pauseBtnList.Remove(pb);
        textList.Remove(pb.GetComponent<TextMeshProUGUI>());
        pb.gameObject.SetActive(false);
    }

    /// <summary>
    /// Restacks the current buttons 20 units apart without rebuilding the lists.
    /// </summary>
    public void ReorderList()
    {
        Vector2 pos;
        pos = pauseBtnList[0].gameObject.transform.localPosition;
        for (int i = 0; i < pauseBtnList.Count; i++)
        {
            pauseBtnList[i].gameObject.transform.localPosition = pos;
            pos.y -= 20f;
        }
    }

    /// <summary>
    /// Passing settingSlideIn slides the node from y 1500 to 0; any other curve slides it from 0 to
    /// 1500. The slide runs on unscaled time over setRate (0.5 s). setTimer is clamped, so the last
    /// frame evaluates the curve at exactly 1 and the loop ends, and LerpUnclamped lets the curve
    /// overshoot.
    /// </summary>
    public IEnumerator SlideSettings(AnimationCurve curve)
    {
        setTimer = 0f;
        setPerc = 0f;
        if (curve == settingSlideIn)
        {
            setEnd = Vector2.zero;
            setStart = new Vector2(0f, 1500f);
        }
        else
        {
            setStart = Vector2.zero;
            setEnd = new Vector2(0f, 1500f);
        }

    while (setPerc < 1f)
        {
            setTimer += Time.unscaledDeltaTime;

            if(setTimer >= setRate)
            {
                setTimer = setRate;
            }

            setPerc = setTimer / setRate;

            settingsNode.transform.localPosition = Vector2.LerpUnclamped(setStart, setEnd, curve.Evaluate(setPerc));

            yield return null;
        }
    }

    void SendQuitAnalytics()
    {
    }
}
