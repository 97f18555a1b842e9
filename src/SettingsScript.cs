/*
 * Runs the settings menu. Update reads menu input each frame and, while insideSettings is set,
 * moves a highlight through navigationList, presses or confirms the selected SettingsButton, and
 * handles going back. navigationList is rebuilt from a MenuNodeScript's children whenever a node
 * is entered, and yIndex is the selected index into it. Entering and leaving nodes runs scale
 * coroutines and saves settings. The two remap coroutines step through the remap managers' bind
 * buttons one at a time, are advanced by NextRemap or NextKeyboardRemap, and suspend normal
 * navigation until they finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using Rewired;
using UnityEngine.UI;

public class SettingsScript : MonoBehaviour
{
    /// <summary>
    /// Points at the instance whose Awake ran most recently.
    /// </summary>
    public static SettingsScript instance;
    public bool insideSettings;
    /// <summary>
    /// Index of the highlighted entry in navigationList. Callers must keep it within 0 to Count-1,
    /// because ColorText and the press checks index the list directly.
    /// </summary>
    public int yIndex;
    /// <summary>
    /// Selected position on the main node, saved when an entry there is pressed and restored by
    /// EnterExitNode on return.
    /// </summary>
    public int mainIndex;
    public List<GameObject> objectsToHideWhenNotInSettings = new List<GameObject>();

    public AnimationCurve scaleUpCurve;
    public AnimationCurve scaleDownCurve;
    public GameObject bgObj;

    public List<MenuNodeScript> settingNodes = new List<MenuNodeScript>();

    /// <summary>
    /// Progress of ScaleBg, kept in fields, so each ScaleBg call restarts them at zero.
    /// </summary>
    float timer;
    float perc;
    /// <summary>
    /// Length of a ScaleBg animation, in seconds.
    /// </summary>
    float rate = 0.5f;
    /// <summary>
    /// Scale given to the save icon while the selected entry holds an unsaved value.
    /// </summary>
    Vector2 unsavedScale = new Vector2(0.3f, 0.3f);

    public List<SettingsButton> navigationList = new List<SettingsButton>();
    /// <summary>
    /// Player slot whose input type and icon set choose the save icon's font and glyph.
    /// </summary>
    public int curPlIndexNav;
    [Header("Navigation")]
    public int navIndex;
    public MenuNodeScript previousMenuNode;
    public MenuNodeScript currentMenuNode;
    public Player rewiredPlayer; // The Rewired Player
    public int playerId = 0; // The Rewired player id of this character
    /// <summary>
    /// Seconds left before A, B, X or Return are accepted again. It counts down with unscaled time,
    /// so it still runs when the time scale is zero.
    /// </summary>
    float myInputDelay;
    /// <summary>
    /// Rewired action ids, looked up once in Start by action name.
    /// </summary>
    int verticalInt;
    int aButtonInt;
    int bButtonInt;
    int xButtonInt;
    int yButtonInt;
    float verticalAxis;
    bool aBtnDwn;
    bool bBtnDwn;
    bool xBtnDwn;
    bool yBtnDwn;

    public bool insideRemap;
    /// <summary>
    /// Position in the remap managers' bindButtons list; the remap routines finish once it reaches
    /// 13.
    /// </summary>
    int remapIndex;
    public RemapChecks remapCheck;
    /// <summary>
    /// Set once the current bind button has been activated. NextRemap or NextKeyboardRemap clears
    /// it, so the routine activates the next one.
    /// </summary>
    bool triggerNextRemap;
    public SettingsButton startRemapButton;
    public SettingsButton resetRemapDefault;

    [Header("Language")]
    public List<LanguageFile> languageFiles = new List<LanguageFile>();
    
    [Header("All Nodes")]
    public MenuNodeScript mainNode;
    public MenuNodeScript graphicsNode;
    public MenuNodeScript audioNode;
    public MenuNodeScript controllerNode;
    public MenuNodeScript patchNotesNode;
    public MenuNodeScript creditsNode;
    public MenuNodeScript statsNode;
    public MenuNodeScript twitchNode;
    public MenuNodeScript datasafetyNode;
    public MenuNodeScript gameplayAccessibilityNode;
    public MenuNodeScript unlockCodeNode;
    public MenuNodeScript accessibilityNode;
    public MenuNodeScript crowdControlNode;

    [Space(30)]
    public LabelLocalization myLabel;
    public TextMeshProUGUI saveUnsavedSettingsText;
    public Text saveUnsavedIcon;
    [Header("Stats")]
    public TextMeshProUGUI soloLevelStatsText;
    public TextMeshProUGUI coopLevelStatsText;
    public TextMeshProUGUI timeSpentEditorText;

    [Header("Twitch")] 
    public bool adjustingTwitch;
    public TMP_InputField twitchNameInput;
    public TMP_InputField twitchOauthInput;

    [Header("Audio")]
    public AudioFiles navSfx;
    public AudioFiles confirmSfx;

    /// <summary>
    /// While true, Update returns before any menu handling and leaves input to the remap routine.
    /// </summary>
    bool inRemapRoutine;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        myLabel = GetComponent<LabelLocalization>();
        // The menu starts hidden: the background and every settings node are scaled to zero until
        // SettingsStart.
        bgObj.transform.localScale = Vector2.zero;
        for (int i = 0; i < settingNodes.Count; i++)
        {
            settingNodes[i].InstantScaleToZero();
        }

        // Restores saved Twitch values into the input fields; the Apply calls then write the same
        // text back.
        if(SystemSaveSettings.instance.twitchName != "")
        {
            twitchNameInput.text = SystemSaveSettings.instance.twitchName;
            ApplyTwitchName();
        }

        if (SystemSaveSettings.instance.twitchOauth != "")
        {
            twitchOauthInput.text = SystemSaveSettings.instance.twitchOauth;
            ApplyTwitchOauth();
        }

        if (SystemSaveSettings.instance.twitchName != "" && SystemSaveSettings.instance.twitchOauth != "")
        {
            Debug.Log("Connecting");
        }

        // With the action ids cached, Update can query Rewired by integer each frame instead of by
        // name.
        verticalInt = ReInput.mapping.GetActionId("Vertical");
        aButtonInt = ReInput.mapping.GetActionId("aButton");
        bButtonInt = ReInput.mapping.GetActionId("bButton");
        xButtonInt = ReInput.mapping.GetActionId("xButton");
        yButtonInt = ReInput.mapping.GetActionId("yButton");
    }

    public void NextRemap()
    {
        // Advances the controller remap and clears the trigger, so the next frame of
        // RemapControllerRoutine activates the following bind button.
        remapIndex++;

        triggerNextRemap = false;

        // Once remapIndex reaches 11, each further call also empties the controller manager's
        // pressed-button list.
        if (remapIndex >= 11)
        {
            RemapManagerT.instance.pressedButtons.Clear();
        }
    }

    public void NextKeyboardRemap()
    {
        // Same step for RemapKeyboardRoutine, clearing the keyboard manager's list instead.
        remapIndex++;

        triggerNextRemap = false;

        if (remapIndex >= 11)
        {
            RemapManagerKeyboard.instance.pressedButtons.Clear();
        }
    }

    public void ApplyTwitchName()
    {
        SystemSaveSettings.instance.twitchName = twitchNameInput.text;
    }

    public void ApplyTwitchOauth()
    {
        SystemSaveSettings.instance.twitchOauth = twitchOauthInput.text;
    }

    public void ChangingTwitchValues()
    {
        // While this is set, Update skips all menu handling, so keys typed into a Twitch field do
        // not also navigate.
        adjustingTwitch = true;
    }

    public void StopChangingTwitchValues()
    {
        adjustingTwitch = false;
    }

    public void SettingsStart()
    {
        // Rebuilds the selection list from the main node's children, one SettingsButton per child.
        navigationList.Clear();
        for (int i = 0; i < mainNode.myScalerChildren.Count; i++)
        {
            navigationList.Add(mainNode.myScalerChildren[i].GetComponent<SettingsButton>());
        }
        // 0.52 s is just over the 0.5 s background scale-up, so A, B and Return are ignored until
        // that animation ends.
        myInputDelay = 0.52f;
        currentMenuNode = mainNode;
        // ColorText(0) highlights the current yIndex without moving it.
        ColorText(0);
        StartCoroutine(currentMenuNode.ScaleChildren(currentMenuNode.scaleUpCurve));
        StartCoroutine(ScaleBg(Vector2.zero, Vector2.one, scaleUpCurve));
        // Lets every active SettingsButton in the scene read its saved value.
        SettingsButton[] buttons = FindObjectsOfType<SettingsButton>();
        foreach (SettingsButton button in buttons)
        {
            button.CheckSavesAtStart();
        }
    }

    private void Update()
    {
        rewiredPlayer = ReInput.players.GetPlayer(playerId);
        verticalAxis = rewiredPlayer.GetAxis(verticalInt);
        aBtnDwn = rewiredPlayer.GetButtonDown(aButtonInt);
        bBtnDwn = rewiredPlayer.GetButtonDown(bButtonInt);
        xBtnDwn = rewiredPlayer.GetButtonDown(xButtonInt);
        yBtnDwn = rewiredPlayer.GetButtonDown(yButtonInt);

        // The delay counts down every frame, even while menu handling is suspended below.
        myInputDelay -= Time.unscaledDeltaTime;

        if (insideSettings == true)
        {
            // Typing in a Twitch field or a running remap routine suspends all menu handling.
            if(adjustingTwitch == true)
            {
                return;
            }
            
            if(inRemapRoutine == true)
            {
                return;
            }

            // Inside settings these objects are shown at full scale; the else branch hides them
            // again.
            for (int i = 0; i < objectsToHideWhenNotInSettings.Count; i++)
            {
                objectsToHideWhenNotInSettings[i].transform.localScale = Vector3.one;
            }

            // The save icon's font and glyph follow the input type of player curPlIndexNav, using
            // that player's third icon string.
            Font myFont = AssignControllerTest.instance.GetIconFont(AssignControllerTest.instance.playerInputType[curPlIndexNav]);
            saveUnsavedIcon.font = myFont;
            saveUnsavedIcon.text = AssignControllerTest.instance.plIcons[curPlIndexNav].iconStrings[2];
            Navigation();

            // The menu A button presses the selected entry in every case. Return presses it only
            // when the entry has no unsaved value; otherwise Return confirms the value (see
            // below).
            if ((InputManager.instance.menuABtnDwn && myInputDelay <= 0 && navigationList.Count > 0) || (Input.GetKeyDown(KeyCode.Return) && myInputDelay <= 0 && navigationList.Count > 0 && navigationList[yIndex].unsavedValue == false))
            {
                // Saving the main-node index lets EnterExitNode restore it when the player comes
                // back.
                if(currentMenuNode == mainNode)
                {
                    mainIndex = yIndex;
                }

                SoundEffectManager.instance.PlaySound(confirmSfx);
                navigationList[yIndex].OnPress();

                myInputDelay = 0.4f;
            }


            //B button goes back
            if (InputManager.instance.menuBBtnDwn == true && currentMenuNode != mainNode && myInputDelay <= 0 || (Input.GetKeyDown(KeyCode.Escape) && currentMenuNode != mainNode && myInputDelay <= 0))
            {
                EnterExitNode(previousMenuNode, currentMenuNode);
                myInputDelay = 0.4f;
            }
            else if (InputManager.instance.menuBBtnDwn == true && currentMenuNode == mainNode && myInputDelay <= 0 || (Input.GetKeyDown(KeyCode.Escape) && currentMenuNode == mainNode && myInputDelay <= 0))
            {
                if (PauseManager.instance != null)
                {
                    PauseManager.instance.delay = 0.2f;
                    PauseManager.instance.btnDelay = 0.2f;
                }
                insideSettings = false;
                InputManager.instance.ChangePlayer(0);
                for (int i = 1; i < settingNodes.Count; i++)
                {
                    settingNodes[i].InstantScaleToZero();
                }
                Debug.Log("Leaving Settings");
                StartCoroutine(mainNode.ScaleChildren(mainNode.scaleDownCurve));
                if (MainMenu.instance != null)
                {
                    MainMenu.instance.EnterNode(MainMenu.instance.mainNode);
                }
                StartCoroutine(ScaleBg(Vector2.one, Vector2.zero, scaleDownCurve));
                myInputDelay = 0.4f;
            }


            // X, or Return on an entry with an unsaved value, confirms that value.
            if ((InputManager.instance.xBtnDwn == true && myInputDelay <= 0 && navigationList.Count > 0) || (Input.GetKeyDown(KeyCode.Return) && myInputDelay <= 0 && navigationList.Count > 0 && navigationList[yIndex].unsavedValue == true))
            {
                navigationList[yIndex].Confirm();
                InputManager.instance.ResetInputDelay();
            }

            if (navigationList.Count > 0)
            {
                // The save prompt and icon are visible only while the selected entry holds an
                // unsaved value.
                if (navigationList[yIndex].unsavedValue == true)
                {
                    saveUnsavedSettingsText.transform.localScale = Vector2.one;
                    saveUnsavedIcon.transform.localScale = unsavedScale;
                }
                else
                {
                    saveUnsavedSettingsText.transform.localScale = Vector2.zero;
                    saveUnsavedIcon.transform.localScale = Vector2.zero;
                }
            }

            // Stats refresh every frame in settings, but only when a main menu exists, since
            // SetStats reads MainMenu.instance.
            if(MainMenu.instance != null)
            {
                SetStats();
            }
            
            
        }
        else
        {
            // Outside settings, the save prompt and the listed objects are kept hidden.
            saveUnsavedSettingsText.transform.localScale = Vector2.zero;
            saveUnsavedIcon.transform.localScale = Vector2.zero;
            for (int i = 0; i < objectsToHideWhenNotInSettings.Count; i++)
            {
                objectsToHideWhenNotInSettings[i].transform.localScale = Vector3.zero;
            }
        }
    }

    public IEnumerator RemapControllerRoutine()
    {
        // Setting this flag first makes Update stop menu handling while remapping runs.
        inRemapRoutine = true;
        Debug.Log("Entered remap controller");
        for (int i = 0; i < RemapManagerT.instance.bindButtons.Count; i++)
        {
            // Moves each bind button's remap icon to local (1000, 1000) before any button is
            // activated.
            RemapManagerT.instance.bindButtons[i].myRemapIcon.transform.localPosition = new Vector2(1000, 1000);
        }

        for (int i = 0; i < navigationList.Count; i++)
        {
            // Greys the whole menu; ColorText restores a highlight when the routine ends.
            navigationList[i].GetComponent<TextMeshProUGUI>().color = Color.grey;
        }


        remapIndex = 0;
        // Each frame, if no bind button is waiting, bindButtons[remapIndex] is activated as
        // Primary; NextRemap then raises the index and clears the trigger. Because the steps run
        // from index 0 to 12, the manager needs at least 13 bind buttons.
        while (true)
        {
            if (triggerNextRemap == false && remapIndex < 13)
            {
                triggerNextRemap = true;
                RemapManagerT.instance.bindButtons[remapIndex].OnActivateMe(RemapManagerT.BindState.Primary);
                Debug.Log("Remapping " + remapIndex);
            }

            // After step 12 is advanced, selection goes back to the top entry and the pressed list
            // is emptied before the loop exits.
            if (remapIndex >= 13)
            {
                Debug.Log("Finished remapping controller");
                inRemapRoutine = false;
                yIndex = 0;
                RemapManagerT.instance.pressedButtons.Clear();
                ColorText(yIndex);
                break;
            }
            
            yield return null;
        }
    }

    /// <summary>
    /// Keyboard counterpart of RemapControllerRoutine, driven by NextKeyboardRemap and the keyboard
    /// remap manager.
    /// </summary>
    public IEnumerator RemapKeyboardRoutine()
    {
        inRemapRoutine = true;
        for (int i = 0; i < RemapManagerKeyboard.instance.bindButtons.Count; i++)
        {
            RemapManagerKeyboard.instance.bindButtons[i].myRemapIcon.transform.localPosition = new Vector2(1000, 1000);
        }

        for (int i = 0; i < navigationList.Count; i++)
        {
            navigationList[i].GetComponent<TextMeshProUGUI>().color = Color.grey;
        }

        remapIndex = 0;
        while (true)
        {
            if (triggerNextRemap == false && remapIndex < 13)
            {
                triggerNextRemap = true;
                RemapManagerKeyboard.instance.bindButtons[remapIndex].OnActivateMe(RemapManagerKeyboard.BindState.Primary);
            }

            if (remapIndex >= 13)
            {
                inRemapRoutine = false;
                yIndex = 0;
                RemapManagerKeyboard.instance.pressedButtons.Clear();
                ColorText(yIndex);
                break;
            }
            
            yield return null;
        }
    }

    /// <summary>
    /// On the main node, entries 0 to bottomNav form a vertical column and the last three entries
    /// form a horizontal row starting at bottomNav. Example with 10 entries: bottomNav is 7, up and
    /// down move within 0 to 7, left and right move within 7 to 9, and up from the row jumps to 6.
    /// </summary>
    void MainNodeNav(int bottomNav)
    {
        // Up is blocked at 0 and on the row itself; the row has its own up handling below.
        if (InputManager.instance.vMove > 0.2f && InputManager.instance.inputDelay < 0 && yIndex > 0 && yIndex < bottomNav)
        {
            Nav(-1);
        }
        else if (InputManager.instance.vMove < -0.2f && InputManager.instance.inputDelay < 0 && yIndex < bottomNav)
        {
            Nav(1);
        }

        if (yIndex >= bottomNav)
        {
            // Horizontal moves require vMove within ±0.5, so diagonal stick input is not taken as
            // sideways.
            if (InputManager.instance.hMove > 0.2f && InputManager.instance.vMove > -0.5f && InputManager.instance.vMove < 0.5f && InputManager.instance.inputDelay < 0 && yIndex < navigationList.Count - 1)
            {
                Nav(1);
                InputManager.instance.ResetInputDelay();
                SoundEffectManager.instance.PlaySound(navSfx);
            }
            else if (InputManager.instance.hMove < -0.2f && InputManager.instance.vMove > -0.5f && InputManager.instance.vMove < 0.5f && InputManager.instance.inputDelay < 0 && yIndex > navigationList.Count - 3)
            {
                Nav(-1);
                InputManager.instance.ResetInputDelay();
                SoundEffectManager.instance.PlaySound(navSfx);
            }

            // Up from anywhere on the row greys all entries and selects Count-4, the column entry
            // just above the row.
            if (InputManager.instance.vMove > 0.2f && InputManager.instance.inputDelay < 0)
            {
                Debug.LogError("moving up");
                for (int i = 0; i < navigationList.Count; i++)
                {
                    if (navigationList[i].GetComponent<TextMeshProUGUI>() != null)
                    {
                        navigationList[i].GetComponent<TextMeshProUGUI>().color = Color.gray;
                    }
                    else if (navigationList[i].GetComponent<Image>() != null)
                    {
                        navigationList[i].GetComponent<Image>().color = Color.gray;
                    }
                }
                yIndex = navigationList.Count - 4;
                if (navigationList[yIndex].GetComponent<TextMeshProUGUI>() != null)
                {
                    navigationList[yIndex].GetComponent<TextMeshProUGUI>().color = Color.white;
                }
                else if (navigationList[yIndex].GetComponent<Image>() != null)
                {
                    navigationList[yIndex].GetComponent<Image>().color = Color.white;
                }

                SoundEffectManager.instance.PlaySound(navSfx);
                InputManager.instance.ResetInputDelay();
            }
        }
    }

    void Navigation()
    {
        // bottomNav is the lowest index that vertical moves can reach. On the main node it is
        // raised by two, which leaves the bottom row to MainNodeNav.
        int bottomNav = navigationList.Count - 1;
        
        if(currentMenuNode == mainNode)
        {
            bottomNav -= 2;
        }

        if (currentMenuNode == mainNode)
        {
            MainNodeNav(bottomNav);
            return;
        }
        if (InputManager.instance.vMove > 0.2f && InputManager.instance.inputDelay < 0 && yIndex > 0)
        {
            Nav(-1);
        }
        else if (InputManager.instance.vMove < -0.2f && InputManager.instance.inputDelay < 0 && yIndex < bottomNav)
        {
            Nav(1);
        }

        // On submenus, left and right change the selected button's value through OnHorizNav
        // instead of moving the selection.
        if (InputManager.instance.hMove > 0.2f && InputManager.instance.vMove > -0.5f && InputManager.instance.vMove < 0.5f && InputManager.instance.inputDelay < 0)
        {
            navigationList[yIndex].OnHorizNav(1);
            InputManager.instance.ResetInputDelay();
            SoundEffectManager.instance.PlaySound(navSfx);
        }
        else if (InputManager.instance.hMove < -0.2f && InputManager.instance.vMove > -0.5f && InputManager.instance.vMove < 0.5f && InputManager.instance.inputDelay < 0)
        {
            navigationList[yIndex].OnHorizNav(-1);
            InputManager.instance.ResetInputDelay();
            SoundEffectManager.instance.PlaySound(navSfx);
        }
    }

    /// <summary>
    /// One selection step: the highlight moves by value (−1 up, +1 down), the navigation sound
    /// plays, and the shared input delay restarts.
    /// </summary>
    void Nav(int value)
    {
        ColorText(value);
        SoundEffectManager.instance.PlaySound(navSfx);
        InputManager.instance.ResetInputDelay();
    }

    /// <summary>
    /// Greys every entry's text or image, adds value to yIndex and turns the new entry white. It
    /// does nothing on an empty list, and callers must keep yIndex + value inside the list.
    /// </summary>
    public void ColorText(int value)
    {
        if (navigationList.Count > 0)
        {
            for (int i = 0; i < navigationList.Count; i++)
            {
                if (navigationList[i].GetComponent<TextMeshProUGUI>() != null)
                {
                    navigationList[i].GetComponent<TextMeshProUGUI>().color = Color.gray;
                }
                else if (navigationList[i].GetComponent<Image>() != null)
                {
                    navigationList[i].GetComponent<Image>().color = Color.gray;
                }
            }

            yIndex += value;
            if (navigationList[yIndex].GetComponent<TextMeshProUGUI>() != null)
            {
                navigationList[yIndex].GetComponent<TextMeshProUGUI>().color = Color.white;
            }
            else if (navigationList[yIndex].GetComponent<Image>() != null)
            {
                navigationList[yIndex].GetComponent<Image>().color = Color.white;
            }
        }
    }

    /// <summary>
    /// Switches the selectable list to enterNode's children, skipping null ones. yIndex starts at
    /// 0, or at mainIndex when returning to the main node.
    /// </summary>
    public void EnterExitNode(MenuNodeScript enterNode, MenuNodeScript exitNode)
    {
        navigationList.Clear();
        yIndex = 0;

        if(enterNode == mainNode)
        {
            yIndex = mainIndex;
        }

        for (int i = 0; i < enterNode.myScalerChildren.Count; i++)
        {
            if(enterNode.myScalerChildren[i] != null)
            {
                navigationList.Add(enterNode.myScalerChildren[i].GetComponent<SettingsButton>());
            }
        }
        
        ColorText(0);
        
        currentMenuNode = enterNode;
        // This must follow the assignment of currentMenuNode, because it decides from the new
        // node: any submenu gets mainNode as its back target, and the main node gets none.
        ManagePreviousNode();
        StartCoroutine(enterNode.ScaleChildren(enterNode.scaleUpCurve));
        StartCoroutine(exitNode.ScaleChildren(exitNode.scaleDownCurve));

        // Every node change saves settings through PlatformScript.
        PlatformScript.instance.SaveSettings();
    }

    void ManagePreviousNode()
    {
        if (currentMenuNode != mainNode)
        {
            previousMenuNode = mainNode;
        }
        else
        {
            previousMenuNode = null;
        }
    }

    /// <summary>
    /// Scales bgObj from startScale to endScale over rate seconds of unscaled time; LerpUnclamped
    /// lets the curve overshoot. Example: after 0.25 s, perc is 0.5 and the scale is the curve's
    /// value at 0.5.
    /// </summary>
    IEnumerator ScaleBg(Vector2 startScale, Vector2 endScale, AnimationCurve curve)
    {
        timer = 0;
        perc = 0;

        while (perc < 1)
        {
            timer += Time.unscaledDeltaTime;
            // Clamping timer to rate makes the last frame land exactly on perc 1, which ends the
            // loop.
            if (timer >= rate)
            {
                timer = rate;
            }
            perc = timer / rate;

            bgObj.transform.localScale = Vector2.LerpUnclamped(startScale, endScale, curve.Evaluate(perc));

            yield return null;
        }
    }

    public void SetResolution()
    {
        // fullscreenIndex 1 means windowed; any other value means fullscreen.
        bool isFullscreen = true;

        if(SystemSaveSettings.instance.fullscreenIndex == 1)
        {
            isFullscreen = false;
        }

        // resolutionIndex 0, 1 and 2 map to 640x360, 1280x720 and 1920x1080; any other value
        // leaves the resolution unchanged.
        if(SystemSaveSettings.instance.resolutionIndex == 0)
        {
            Screen.SetResolution(640, 360, isFullscreen);
        }
        if(SystemSaveSettings.instance.resolutionIndex == 1)
        {
            Screen.SetResolution(1280, 720, isFullscreen);

        }
        if (SystemSaveSettings.instance.resolutionIndex == 2)
        {
            Screen.SetResolution(1920, 1080, isFullscreen);
        }
    }

    void SetStats()
    {
        // Shows completed solo levels against the maximum, for example "Solo Levels Completed:
        // 4/20".
        soloLevelStatsText.text = "Solo Levels Completed: " + SaveManager.instance.completedLevels.Count + "/" + SaveManager.instance.maxSoloLevels;
        string timerText = MainMenu.instance.ConvertTimer(SaveManager.instance.timeSpentInEditor);
        timeSpentEditorText.text = "Time Spent In Level Editor: " + timerText;
    }

    public void UpdateValueTexts()
    {
        // Asks every active SettingsButton to redraw its value text.
        SettingsButton[] buttons = FindObjectsOfType<SettingsButton>();
        foreach (SettingsButton button in buttons)
        {
            button.UpdateValueText();
        }
    }

    /// <summary>
    /// Which kind of remap is in progress, if any.
    /// </summary>
    public enum RemapChecks
    {
        none,
        keyboard,
        controller,
    }
}
