/*
 * Drives one entry of a settings menu: a button that opens a submenu, runs an action such as input
 * remapping, or edits one saved setting shown in a value label it spawns. OnPress dispatches on
 * settingBtnType, while OnHorizNav, Confirm and the three label-refresh methods dispatch on
 * settingValueType. Edits are written straight into the SystemSaveSettings singleton, several of
 * them per player through SettingsScript.instance.curPlIndexNav, and SetValueString then redraws
 * the label and applies side effects. Resolution is the exception: it is staged in unsavedIndex
 * and only written and saved by Confirm. The label exists only after Start has created it, and
 * UpdateValueText is the only refresh that returns early when it is missing.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// Overrides three input hooks of MenuButtonBase: OnPress when the entry is selected, OnHorizNav
/// with a step that is added to the setting, and Confirm to commit a staged value.
/// </summary>
public class SettingsButton : MenuButtonBase
{

    /// <summary>
    /// Picks which saved setting this button edits and shows. OnHorizNav, CheckSavesAtStart,
    /// SetValueString and UpdateValueText each switch on it. For none and for members with no case,
    /// such as targetFps, those methods do nothing for this button.
    /// </summary>
    public enum SettingValueTypes
    {
        none,
        resolution,
        fullscreen,
        vSync,
        masterVolume,
        musicVolume,
        soundVolume,
        twitchActive,
        targetFps,
        rotateButtonAlongPlayer,
        gameSpeed,
        jumpForce,
        cameraShake,
        hotSwap,
        hideBackground,
        vibration,
        rotationInputSpeed,
        dyslexia,
        bigIcons,
        language,
        noRotation,
        crowdControlActive,
    };

    /// <summary>
    /// Picks what OnPress does. Most members open a submenu by passing the target node and mainNode
    /// to SettingsScript.EnterExitNode. Others run an action directly, such as checking a code,
    /// remapping, resetting bindings or opening a web page. Members without a case, such as none,
    /// howtoplay and openUnityAnalytics, make OnPress do nothing.
    /// </summary>
    public enum SettingsButtonTypes
    {
        none, graphics, audio, controller, patchNotes, credits, stats, twitch, howtoplay, datasafety, openUnityAnalytics, openTwitchOauth, keyboardRemap, controllerRemap, resetKeyboardToDefault, resetControllerToDefault, openTwitch, openTwitter, openDiscord, gameplay, unlockCodes, checkCode, accessibility, crowdControl
    }

    public SettingsButtonTypes settingBtnType;
    /// <summary>
    /// Set per button alongside settingBtnType. A button carries both fields, so pressing and
    /// horizontal stepping are handled independently of each other.
    /// </summary>
    [Header("Setting Values")]
    public SettingValueTypes settingValueType;
    /// <summary>
    /// Prefab for the value label. When it is assigned, Start clones it beside this button and
    /// schedules the first text. When it is empty, no label exists, and every value method other
    /// than UpdateValueText would write to a null label.
    /// </summary>
    public GameObject valueTextObject;
    /// <summary>
    /// Text component of the spawned label. It stays null until Start has run with valueTextObject
    /// set, and every value refresh writes to it.
    /// </summary>
    private Text myValueText;
    /// <summary>
    /// This button's own TextMeshPro text, found only when that component is on the same
    /// GameObject. Update copies its color to the value label, so a button that spawns a label also
    /// needs this component.
    /// </summary>
    TextMeshProUGUI myText;

    /// <summary>
    /// True while the staged resolution in unsavedIndex differs from the saved resolutionIndex.
    /// Confirm commits only when it is set. The field is public, so other code can read whether a
    /// change is pending.
    /// </summary>
    public bool unsavedValue;
    /// <summary>
    /// Staged resolution choice in the range 0 to 2. CheckSavesAtStart seeds it from the save, and
    /// OnHorizNav steps it without touching the save until Confirm.
    /// </summary>
    int unsavedIndex;

    // Start is called before the first frame update
    void Start()
    {
        // When the GameObject has no TextMeshProUGUI, myText stays null.
        if (GetComponent<TextMeshProUGUI>() != null)
        {
            myText = GetComponent<TextMeshProUGUI>();
        }

        if (valueTextObject != null)
        {
            // The clone starts at this button's world position with no rotation. It is then moved
            // under this button's parent, so it becomes a sibling rather than a child, and it
            // takes the parent's local scale.
            GameObject valueTextInstance = Instantiate(valueTextObject, transform.position, Quaternion.identity);
            valueTextInstance.transform.SetParent(transform.parent);
            valueTextInstance.transform.localScale = transform.parent.transform.localScale;

            // Only x is fixed, at 285 local units. y copies this button's local y, so the label
            // sits on the same row as the button.
            valueTextInstance.transform.localPosition = new Vector2(285, transform.localPosition.y);

            myValueText = valueTextInstance.GetComponent<Text>();

            // Invoke finds the method by its name string, so renaming CheckSavesAtStart without
            // changing this string gives no compile-time error and the first text never appears.
            // Because of the 0.1 second delay the label is blank for the first frames.
            // SystemSaveSettings.instance and SettingsScript.instance must exist by the time the
            // call fires.
            Invoke("CheckSavesAtStart", 0.1f);
        }
    }

    /// <summary>
    /// Fills the label once from the saved values after Start. Compared with SetValueString it
    /// applies less. vSync is pushed into QualitySettings here too, but fullscreen and language
    /// only set text. For resolution it also seeds unsavedIndex from the save, so later steps start
    /// from the stored choice.
    /// </summary>
    public void CheckSavesAtStart()
    {
        switch (settingValueType)
        {
            case SettingValueTypes.resolution:
                unsavedIndex = SystemSaveSettings.instance.resolutionIndex;
                // An index outside 0..2 leaves the label text unchanged, because each if matches
                // exactly one value.
                if (unsavedIndex == 0) myValueText.text = "< 640x360 >";
                if (unsavedIndex == 1) myValueText.text = "< 1280x720 >";
                if (unsavedIndex == 2) myValueText.text = "< 1920x1080 >";
                break;
            case SettingValueTypes.language:
                // The saved languageIndex is used directly as a list index, so it must lie within
                // languageFiles.
                myValueText.text = "< " + SettingsScript.instance.languageFiles[SystemSaveSettings.instance.languageIndex].languageString + " >";
                break;
            case SettingValueTypes.noRotation:
                // Most toggles use this mapping: a stored 0 shows multipleTranslations[1] and any
                // other value shows [0]. Fullscreen, cameraShake and vSync use the opposite
                // mapping, where 0 shows [0]. twitchActive tests for 1 instead of 0. All buttons
                // read the same myLabel array, so these indices are shared by every toggle.
                if (SystemSaveSettings.instance.plLockRot[SettingsScript.instance.curPlIndexNav] == 0) myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[1] + " >";
                else myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[0] + " >";
                break;
            case SettingValueTypes.crowdControlActive:
                if (SystemSaveSettings.instance.crowdControlEnabled == 0) myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[1] + " >";
                else myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[0] + " >";
                break;
            case SettingValueTypes.fullscreen:
                if (SystemSaveSettings.instance.fullscreenIndex == 0) myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[0] + " >";
                else myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[1] + " >";
                break;
            case SettingValueTypes.vSync:

                // vSyncIndex 0 maps to vSyncCount 1, which syncs to every vertical blank. Index 1
                // maps to vSyncCount 0, which turns syncing off. Any other value leaves
                // QualitySettings unchanged.
                if (SystemSaveSettings.instance.vSyncIndex == 0) QualitySettings.vSyncCount = 1;
                if (SystemSaveSettings.instance.vSyncIndex == 1) QualitySettings.vSyncCount = 0;


                if (SystemSaveSettings.instance.vSyncIndex == 0) myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[0] + " >";
                else if (SystemSaveSettings.instance.vSyncIndex == 1) myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[1] + " >";

                break;
            case SettingValueTypes.cameraShake:
                if (SystemSaveSettings.instance.camshake == 0) myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[0] + " >";
                else myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[1] + " >";

                break;
            case SettingValueTypes.rotateButtonAlongPlayer:
                // Per-player setting, indexed by the player currently chosen in the settings menu
                // (curPlIndexNav). When the value is 0, the player's buttons are reset through
                // PlayerMovement. The reset is skipped when no PlayerMovement instance exists.
                if (SystemSaveSettings.instance.plRotBtnAlong[SettingsScript.instance.curPlIndexNav] == 0)
                {
                    myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[1] + " >";
                    if (PlayerMovement.instance != null)
                    {
                        PlayerMovement.instance.ResetButtonPositions();
                    }
                }
                else
                {
                    myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[0] + " >";
                }

                break;
            case SettingValueTypes.hotSwap:
                if (SystemSaveSettings.instance.hotSwap == 0)
                {
                    myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[1] + " >";

                    // SetLbIconState is called in both branches, so the level's icon state is
                    // refreshed whatever the saved value is. The null check lets the menu run
                    // without a LevelManager.
                    if (LevelManager.instance != null)
                    {
                        LevelManager.instance.SetLbIconState();
                    }


                }
                else
                {
                    myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[0] + " >";
                    if (LevelManager.instance != null)
                    {
                        LevelManager.instance.SetLbIconState();
                    }
                }

                break;
            case SettingValueTypes.dyslexia:
                if (SystemSaveSettings.instance.dyslexiaIndex == 0)
                {
                    myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[1] + " >";
                }
                else
                {
                    myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[0] + " >";
                }

                break;
            case SettingValueTypes.bigIcons:
                if (SystemSaveSettings.instance.plBigBtn[SettingsScript.instance.curPlIndexNav] == 0)
                {
                    myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[1] + " >";
                }
                else
                {
                    myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[0] + " >";
                }

                break;
            case SettingValueTypes.hideBackground:
                if (SystemSaveSettings.instance.hideBackground == 0)
                {
                    myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[1] + " >";

                    if (LevelManager.instance != null)
                    {
                        LevelManager.instance.ToggleBackgroundVisibility();
                    }


                }
                else
                {
                    myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[0] + " >";
                    if (LevelManager.instance != null)
                    {
                        LevelManager.instance.SetLbIconState();
                    }
                }

                break;
            case SettingValueTypes.gameSpeed:

                // gameSpeed is stored as a count of steps at or below 0, and each step down shows
                // 10 percent less. For example, -2 shows 80%.
                if (SystemSaveSettings.instance.gameSpeed == 0) myValueText.text = "< 100% >";
                if (SystemSaveSettings.instance.gameSpeed == -1) myValueText.text = "< 90% >";
                if (SystemSaveSettings.instance.gameSpeed == -2) myValueText.text = "< 80% >";
                if (SystemSaveSettings.instance.gameSpeed == -3) myValueText.text = "< 70% >";

                break;
            case SettingValueTypes.jumpForce:

                // jumpForce steps run the other way, from 0 to 3, with each step adding 10
                // percent. For example, 2 shows 120%. The array slot belongs to the selected
                // player.
                if (SystemSaveSettings.instance.plJumpForce[SettingsScript.instance.curPlIndexNav] == 0) myValueText.text = "< 100% >";
                if (SystemSaveSettings.instance.plJumpForce[SettingsScript.instance.curPlIndexNav] == 1) myValueText.text = "< 110% >";
                if (SystemSaveSettings.instance.plJumpForce[SettingsScript.instance.curPlIndexNav] == 2) myValueText.text = "< 120% >";
                if (SystemSaveSettings.instance.plJumpForce[SettingsScript.instance.curPlIndexNav] == 3) myValueText.text = "< 130% >";

                break;
            case SettingValueTypes.masterVolume:
                // Volume indices are shown as raw numbers, in the range 0 to 10 that OnHorizNav
                // clamps them to.
                myValueText.text = "< " + SystemSaveSettings.instance.masterIndex + " >";
                break;
            case SettingValueTypes.musicVolume:
                myValueText.text = "< " + SystemSaveSettings.instance.musicIndex + " >";
                break;
            case SettingValueTypes.soundVolume:
                myValueText.text = "< " + SystemSaveSettings.instance.soundEffectIndex + " >";
                break;

            case SettingValueTypes.vibration:
                myValueText.text = "< " + SystemSaveSettings.instance.plVibStrength[SettingsScript.instance.curPlIndexNav] + " >";
                break;
            case SettingValueTypes.rotationInputSpeed:

                // Shows the raw step number first, then replaces it with multipleTranslations[2]
                // when the value is exactly 10. That value is the midpoint of the 5..15 range
                // OnHorizNav allows.
                myValueText.text = "< " + SystemSaveSettings.instance.plRotStrength[SettingsScript.instance.curPlIndexNav] + " >";

                if (SystemSaveSettings.instance.plRotStrength[SettingsScript.instance.curPlIndexNav] == 10) myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[2] + " >";


                break;
            case SettingValueTypes.twitchActive:
                if (SystemSaveSettings.instance.twitchActive == 1) myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[0] + " >";
                else myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[1] + " >";
                break;
        }
    }

    /// <summary>
    /// Each frame, copies this button's text color and local scale onto the value label. The label
    /// is not a child of the button, so without this it would not follow the button's color or
    /// scale.
    /// </summary>
    private void Update()
    {
        if (myValueText != null)
        {
            // The color is compared first and written only when it differs. The scale below is
            // written every frame.
            if (myValueText.color != myText.color)
            {
                myValueText.color = myText.color;
            }

            myValueText.transform.localScale = gameObject.transform.localScale;
        }

    }

    /// <summary>
    /// Runs the action for settingBtnType. The submenu cases only hand the target node to
    /// SettingsScript.EnterExitNode. The remaining cases act directly on singletons or the system
    /// browser.
    /// </summary>
    public override void OnPress()
    {
        switch (settingBtnType)
        {
            case SettingsButtonTypes.graphics:
                SettingsScript.instance.EnterExitNode(SettingsScript.instance.graphicsNode, SettingsScript.instance.mainNode);
                break;
            case SettingsButtonTypes.audio:
                SettingsScript.instance.EnterExitNode(SettingsScript.instance.audioNode, SettingsScript.instance.mainNode);
                break;
            case SettingsButtonTypes.controller:
                // Removes null entries from controllerNode's scaler list before entering that
                // submenu. After RemoveAt, the later items shift down one slot, so i-- makes the
                // loop test the same index again. Example: [A, null, null, B] loses index 1, the
                // second null moves into index 1, that one is removed too, and the result is [A,
                // B].
                for (int i = 0; i < SettingsScript.instance.controllerNode.myScalerChildren.Count; i++)
                {
                    if (SettingsScript.instance.controllerNode.myScalerChildren[i] == null)
                    {

                        SettingsScript.instance.controllerNode.myScalerChildren.RemoveAt(i);
                        i--;
                    }
                }
                SettingsScript.instance.EnterExitNode(SettingsScript.instance.controllerNode, SettingsScript.instance.mainNode);
                break;
            case SettingsButtonTypes.patchNotes:
                SettingsScript.instance.EnterExitNode(SettingsScript.instance.patchNotesNode, SettingsScript.instance.mainNode);
                break;
            case SettingsButtonTypes.credits:
                SettingsScript.instance.EnterExitNode(SettingsScript.instance.creditsNode, SettingsScript.instance.mainNode);
                // CreditsManager.instance is not null-checked, so it must exist whenever this
                // button is pressed.
                CreditsManager.instance.ResetPosition();
                break;
            case SettingsButtonTypes.stats:
                SettingsScript.instance.EnterExitNode(SettingsScript.instance.statsNode, SettingsScript.instance.mainNode);
                break;
            case SettingsButtonTypes.twitch:
                SettingsScript.instance.EnterExitNode(SettingsScript.instance.twitchNode, SettingsScript.instance.mainNode);
                break;

            case SettingsButtonTypes.datasafety:
                SettingsScript.instance.EnterExitNode(SettingsScript.instance.datasafetyNode, SettingsScript.instance.mainNode);
                break;
            case SettingsButtonTypes.unlockCodes:
                SettingsScript.instance.EnterExitNode(SettingsScript.instance.unlockCodeNode, SettingsScript.instance.mainNode);
                break;
            case SettingsButtonTypes.checkCode:
                CodeSystem.instance.CheckCode();
                break;
            case SettingsButtonTypes.openTwitchOauth:
                // Opens an external page in the system browser through Application.OpenURL. The
                // call returns at once, and the menu gets no result back.
                Application.OpenURL("https://twitchapps.com/tmi/");
                break;
            case SettingsButtonTypes.keyboardRemap:

                // Remapping does not start in this call. A name-based Invoke runs
                // DelayKeyboardChange 0.1 seconds later, which sets remapCheck and starts
                // SettingsScript's keyboard routine.
                Invoke("DelayKeyboardChange", 0.1f);

                break;
            case SettingsButtonTypes.resetKeyboardToDefault:
                // Restores default keyboard bindings and saves them through Rewired's user data
                // store. It then rebuilds the controller submenu's lists: the first two scaler
                // entries are kept, the old bind buttons are destroyed, and a fresh set is created
                // for the selected player.
                Debug.Log("Set keuyboard to default");
                RemapManagerKeyboard.instance.SetDefault();
                Rewired.ReInput.userDataStore.Save();

                //add back first buttons
                List<MenuScaler> keptButtonsKeyboard = new List<MenuScaler>();
                // controllerNode must hold at least two scaler children, or this indexing throws.
                // The two entries are copied out before both lists are cleared, so they survive
                // the rebuild.
                for (int i = 0; i < 2; i++)
                {
                    keptButtonsKeyboard.Add(SettingsScript.instance.controllerNode.myScalerChildren[i]);
                }

                SettingsScript.instance.controllerNode.myScalerChildren.Clear();
                // navigationList is rebuilt together with the scaler list. The kept entries take
                // indices 0 and 1, and the new bind buttons follow in bindButtons order.
                SettingsScript.instance.navigationList.Clear();

                for (int i = 0; i < keptButtonsKeyboard.Count; i++)
                {
                    SettingsScript.instance.controllerNode.myScalerChildren.Add(keptButtonsKeyboard[i]);
                    // If a kept entry has no SettingsButton component, GetComponent returns null
                    // and that null is still added to navigationList.
                    SettingsScript.instance.navigationList.Add(keptButtonsKeyboard[i].GetComponent<SettingsButton>());
                }

                //remove remap buttons
                for (int i = 0; i < RemapManagerKeyboard.instance.bindButtons.Count; i++)
                {
                    // Unity carries out Destroy at the end of the frame, so the old bind-button
                    // objects still exist while Initialize builds the new ones below.
                    Destroy(RemapManagerKeyboard.instance.bindButtons[i].gameObject);
                }

                //add back remap buttons
                RemapManagerKeyboard.instance.Initialize(SettingsScript.instance.curPlIndexNav);
                // Initialize receives the player index selected in the menu. Each new bind button
                // is then added to navigation and set to unit scale.
                for (int i = 0; i < (RemapManagerKeyboard.instance.bindButtons.Count); i++)
                {
                    SettingsScript.instance.navigationList.Add(RemapManagerKeyboard.instance.bindButtons[i].GetComponent<SettingsButton>());
                    RemapManagerKeyboard.instance.bindButtons[i].transform.localScale = Vector3.one;

                }

                // Called with index 0, the first navigation entry, once navigationList has been
                // rebuilt.
                SettingsScript.instance.ColorText(0);
                break;
            case SettingsButtonTypes.controllerRemap:
                Invoke("DelayControllerChange", 0.1f);
                break;
            case SettingsButtonTypes.resetControllerToDefault:
                Debug.Log("Set controller to default");
                // Runs the same sequence as the keyboard reset, but through RemapManagerT: set
                // defaults, save through Rewired, keep two scaler entries, then rebuild navigation
                // from the bind buttons that Initialize creates.
                RemapManagerT.instance.SetDefault();
                Rewired.ReInput.userDataStore.Save();

                //add back first buttons
                List<MenuScaler> keptButtonsController = new List<MenuScaler>();
                for (int i = 0; i < 2; i++)
                {
                    keptButtonsController.Add(SettingsScript.instance.controllerNode.myScalerChildren[i]);
                }

                SettingsScript.instance.controllerNode.myScalerChildren.Clear();
                SettingsScript.instance.navigationList.Clear();

                for (int i = 0; i < keptButtonsController.Count; i++)
                {
                    SettingsScript.instance.controllerNode.myScalerChildren.Add(keptButtonsController[i]);
                    SettingsScript.instance.navigationList.Add(keptButtonsController[i].GetComponent<SettingsButton>());
                }

                RemapManagerT.instance.Initialize(SettingsScript.instance.curPlIndexNav);
                for (int i = 0; i < (RemapManagerT.instance.bindButtons.Count); i++)
                {
                    SettingsScript.instance.navigationList.Add(RemapManagerT.instance.bindButtons[i].GetComponent<SettingsButton>());
                    RemapManagerT.instance.bindButtons[i].transform.localScale = Vector3.one;

                }

                SettingsScript.instance.ColorText(0);
                break;
            case SettingsButtonTypes.openTwitch:
                // Opens a fixed external page. Like the other link cases, it returns immediately
                // and changes no menu state.
                Application.OpenURL("https://www.twitch.tv/examplechannel");
                break;
            case SettingsButtonTypes.openDiscord:
                Application.OpenURL("https://discord.gg/exampleinvite");
                break;
            case SettingsButtonTypes.openTwitter:
                Application.OpenURL("https://twitter.com/ExampleChannel");
                break;
            case SettingsButtonTypes.gameplay:
                // The gameplay button opens gameplayAccessibilityNode, while the accessibility
                // button below opens accessibilityNode.
                SettingsScript.instance.EnterExitNode(SettingsScript.instance.gameplayAccessibilityNode, SettingsScript.instance.mainNode);
                break;
            case SettingsButtonTypes.accessibility:
                SettingsScript.instance.EnterExitNode(SettingsScript.instance.accessibilityNode, SettingsScript.instance.mainNode);
                break;
            case SettingsButtonTypes.crowdControl:

                SettingsScript.instance.EnterExitNode(SettingsScript.instance.crowdControlNode, SettingsScript.instance.mainNode);
                break;

        }
    }

    /// <summary>
    /// Called by name from OnPress after 0.1 seconds. remapCheck is set before the coroutine
    /// starts, so its first step, which runs inside StartCoroutine, already sees the new value. The
    /// coroutine runs on this button, so it stops if this GameObject is disabled or destroyed.
    /// </summary>
    void DelayControllerChange()
    {
        SettingsScript.instance.remapCheck = SettingsScript.RemapChecks.controller; StartCoroutine(SettingsScript.instance.RemapControllerRoutine());
    }

    /// <summary>
    /// Keyboard counterpart of DelayControllerChange. It marks the keyboard as the remap target and
    /// starts SettingsScript's keyboard routine on this button.
    /// </summary>
    void DelayKeyboardChange()
    {
        SettingsScript.instance.remapCheck = SettingsScript.RemapChecks.keyboard; StartCoroutine(SettingsScript.instance.RemapKeyboardRoutine());
    }

    void OnFailure(string reason)
    {
        Debug.Log("Failed to get data privacy page URL: " + reason);
    }

    void OnURLReceived(string url)
    {
        Application.OpenURL(url);
    }


    /// <summary>
    /// Adds value to the chosen setting, then always calls SetValueString to redraw the label and
    /// apply the change. Most two-state settings wrap: 1 + 1 gives 2, which is reset to 0, and 0 -
    /// 1 gives -1, which is reset to 1. The wrap assumes steps of one, so +3 from 0 gives 3, which
    /// is reset to 0. Ranged settings and vSync clamp at their ends instead.
    /// </summary>
    public override void OnHorizNav(int value)
    {
        switch (settingValueType)
        {
            case SettingValueTypes.fullscreen:
                SystemSaveSettings.instance.fullscreenIndex += value;

                if (SystemSaveSettings.instance.fullscreenIndex > 1) SystemSaveSettings.instance.fullscreenIndex = 0;
                if (SystemSaveSettings.instance.fullscreenIndex < 0) SystemSaveSettings.instance.fullscreenIndex = 1;

                break;
            case SettingValueTypes.noRotation:
                // Per-player toggles index by curPlIndexNav. SetValueString reads the same slot
                // right after, so the label always matches the player being edited.
                SystemSaveSettings.instance.plLockRot[SettingsScript.instance.curPlIndexNav] += value;

                if (SystemSaveSettings.instance.plLockRot[SettingsScript.instance.curPlIndexNav] > 1)
                {
                    SystemSaveSettings.instance.plLockRot[SettingsScript.instance.curPlIndexNav] = 0;
                }

                if (SystemSaveSettings.instance.plLockRot[SettingsScript.instance.curPlIndexNav] < 0)
                {
                    SystemSaveSettings.instance.plLockRot[SettingsScript.instance.curPlIndexNav] = 1;
                }
                break;
            case SettingValueTypes.crowdControlActive:
                SystemSaveSettings.instance.crowdControlEnabled += value;

                if (SystemSaveSettings.instance.crowdControlEnabled > 1)
                {
                    SystemSaveSettings.instance.crowdControlEnabled = 0;
                }

                if (SystemSaveSettings.instance.crowdControlEnabled < 0)
                {
                    SystemSaveSettings.instance.crowdControlEnabled = 1;
                }
                break;
            case SettingValueTypes.cameraShake:
                SystemSaveSettings.instance.camshake += value;

                if (SystemSaveSettings.instance.camshake > 1)
                {
                    SystemSaveSettings.instance.camshake = 0;
                }

                if (SystemSaveSettings.instance.camshake < 0)
                {
                    SystemSaveSettings.instance.camshake = 1;
                }
                break;
            case SettingValueTypes.rotateButtonAlongPlayer:
                SystemSaveSettings.instance.plRotBtnAlong[SettingsScript.instance.curPlIndexNav] += value;

                if (SystemSaveSettings.instance.plRotBtnAlong[SettingsScript.instance.curPlIndexNav] > 1)
                {
                    SystemSaveSettings.instance.plRotBtnAlong[SettingsScript.instance.curPlIndexNav] = 0;
                }

                if (SystemSaveSettings.instance.plRotBtnAlong[SettingsScript.instance.curPlIndexNav] < 0)
                {
                    SystemSaveSettings.instance.plRotBtnAlong[SettingsScript.instance.curPlIndexNav] = 1;
                }
                break;
            case SettingValueTypes.hotSwap:
                SystemSaveSettings.instance.hotSwap += value;

                if (SystemSaveSettings.instance.hotSwap > 1)
                {
                    SystemSaveSettings.instance.hotSwap = 0;
                }

                if (SystemSaveSettings.instance.hotSwap < 0)
                {
                    SystemSaveSettings.instance.hotSwap = 1;
                }

                if (LevelManager.instance != null)
                {
                    LevelManager.instance.SetLbIconState();
                }
                break;
            case SettingValueTypes.dyslexia:
                SystemSaveSettings.instance.dyslexiaIndex += value;
                if (SystemSaveSettings.instance.dyslexiaIndex > 1) SystemSaveSettings.instance.dyslexiaIndex = 0;
                if (SystemSaveSettings.instance.dyslexiaIndex < 0) SystemSaveSettings.instance.dyslexiaIndex = 1;
                // Fonts on all texts are replaced right after the value flips, before
                // SetValueString redraws this button's label.
                TranslationsManager.instance.ReplaceFontOnAllTexts();
                break;
            case SettingValueTypes.bigIcons:
                SystemSaveSettings.instance.plBigBtn[SettingsScript.instance.curPlIndexNav] += value;

                if (SystemSaveSettings.instance.plBigBtn[SettingsScript.instance.curPlIndexNav] > 1)
                {
                    SystemSaveSettings.instance.plBigBtn[SettingsScript.instance.curPlIndexNav] = 0;
                }

                if (SystemSaveSettings.instance.plBigBtn[SettingsScript.instance.curPlIndexNav] < 0)
                {
                    SystemSaveSettings.instance.plBigBtn[SettingsScript.instance.curPlIndexNav] = 1;
                }

                // A bigIcons change also triggers the font replacement, right after the selected
                // player's flag flips.
                TranslationsManager.instance.ReplaceFontOnAllTexts();
                break;
            case SettingValueTypes.hideBackground:
                SystemSaveSettings.instance.hideBackground += value;

                if (SystemSaveSettings.instance.hideBackground > 1)
                {
                    SystemSaveSettings.instance.hideBackground = 0;
                }

                if (SystemSaveSettings.instance.hideBackground < 0)
                {
                    SystemSaveSettings.instance.hideBackground = 1;
                }
                if (LevelManager.instance != null)
                {
                    LevelManager.instance.ToggleBackgroundVisibility();
                }
                break;
            case SettingValueTypes.gameSpeed:
                SystemSaveSettings.instance.gameSpeed += value;

                // Clamped to -3..0: at -3 a further -1 stays at -3, and at 0 a +1 stays at 0.
                if (SystemSaveSettings.instance.gameSpeed > 0)
                {
                    SystemSaveSettings.instance.gameSpeed = 0;
                }

                if (SystemSaveSettings.instance.gameSpeed < -3)
                {
                    SystemSaveSettings.instance.gameSpeed = -3;
                }
                break;
            case SettingValueTypes.jumpForce:
                SystemSaveSettings.instance.plJumpForce[SettingsScript.instance.curPlIndexNav] += value;

                // Clamped to 0..3, which are the four percentages the label can show.
                if (SystemSaveSettings.instance.plJumpForce[SettingsScript.instance.curPlIndexNav] > 3)
                {
                    SystemSaveSettings.instance.plJumpForce[SettingsScript.instance.curPlIndexNav] = 3;
                }

                if (SystemSaveSettings.instance.plJumpForce[SettingsScript.instance.curPlIndexNav] < 0)
                {
                    SystemSaveSettings.instance.plJumpForce[SettingsScript.instance.curPlIndexNav] = 0;
                }
                break;
            case SettingValueTypes.resolution:
                // Only the staged index moves; the saved resolutionIndex and the screen keep their
                // values until Confirm. The index is clamped to 0..2. Stepping back to the saved
                // value clears unsavedValue: with 1 saved, +1 then -1 ends at 1 with no pending
                // change.
                unsavedIndex += value;
                if (unsavedIndex > 2) unsavedIndex = 2;
                if (unsavedIndex < 0) unsavedIndex = 0;

                if(unsavedIndex != SystemSaveSettings.instance.resolutionIndex) //we have a change
                {
                    unsavedValue = true;
                }
                else unsavedValue = false;

                break;
            case SettingValueTypes.language:
                SystemSaveSettings.instance.languageIndex += value;
                if (SystemSaveSettings.instance.languageIndex < 0) SystemSaveSettings.instance.languageIndex = 0;
                // Clamped, not wrapped, to the range of languageFiles. SetValueString loads the
                // new language after this switch.
                if (SystemSaveSettings.instance.languageIndex >= SettingsScript.instance.languageFiles.Count) SystemSaveSettings.instance.languageIndex = SettingsScript.instance.languageFiles.Count - 1;
                Debug.Log(SystemSaveSettings.instance.languageIndex + " and languafile count is " + SettingsScript.instance.languageFiles.Count);
                break;
            case SettingValueTypes.vSync:
                SystemSaveSettings.instance.vSyncIndex += value;

                // vSync clamps to 0..1, so stepping past either end does not flip it, unlike the
                // wrapping toggles.
                if (SystemSaveSettings.instance.vSyncIndex > 1) SystemSaveSettings.instance.vSyncIndex = 1;
                if (SystemSaveSettings.instance.vSyncIndex < 0) SystemSaveSettings.instance.vSyncIndex = 0;

                break;
            case SettingValueTypes.masterVolume:
                SystemSaveSettings.instance.masterIndex += value;
                if (SystemSaveSettings.instance.masterIndex > 10) SystemSaveSettings.instance.masterIndex = 10;
                if (SystemSaveSettings.instance.masterIndex < 0) SystemSaveSettings.instance.masterIndex = 0;
                // The volume cases set their label text here, because SetValueString has no case
                // for them. SystemSaveSettings.SetVolumeValue turns the 0..10 index into the
                // stored volume.
                myValueText.text = "< " + SystemSaveSettings.instance.masterIndex + " >";
                SystemSaveSettings.instance.masterVolume = SystemSaveSettings.instance.SetVolumeValue(SystemSaveSettings.instance.masterIndex);

                // The MusicManager re-applies its volume only when an instance exists. Without
                // one, the new value is just kept in SystemSaveSettings.
                if(MusicManager.instance != null)
                {
                    MusicManager.instance.AdjustVolume(false);
                }
                break;
            case SettingValueTypes.musicVolume:
                SystemSaveSettings.instance.musicIndex += value;
                if (SystemSaveSettings.instance.musicIndex > 10) SystemSaveSettings.instance.musicIndex = 10;
                if (SystemSaveSettings.instance.musicIndex < 0) SystemSaveSettings.instance.musicIndex = 0;
                myValueText.text = "< " + SystemSaveSettings.instance.musicIndex + " >";
                SystemSaveSettings.instance.musicVolume = SystemSaveSettings.instance.SetVolumeValue(SystemSaveSettings.instance.musicIndex);
                if (MusicManager.instance != null)
                {
                    MusicManager.instance.AdjustVolume(false);
                }
                break;
            case SettingValueTypes.soundVolume:
                SystemSaveSettings.instance.soundEffectIndex += value;
                if (SystemSaveSettings.instance.soundEffectIndex > 10) SystemSaveSettings.instance.soundEffectIndex = 10;
                if (SystemSaveSettings.instance.soundEffectIndex < 0) SystemSaveSettings.instance.soundEffectIndex = 0;
                myValueText.text = "< " + SystemSaveSettings.instance.soundEffectIndex + " >";
                SystemSaveSettings.instance.soundVolume = SystemSaveSettings.instance.SetVolumeValue(SystemSaveSettings.instance.soundEffectIndex);


                break;
            case SettingValueTypes.vibration:
                SystemSaveSettings.instance.plVibStrength[SettingsScript.instance.curPlIndexNav] += value;

                // Clamped to 0..10 for the selected player and shown as the raw number.
                if (SystemSaveSettings.instance.plVibStrength[SettingsScript.instance.curPlIndexNav] > 10) SystemSaveSettings.instance.plVibStrength[SettingsScript.instance.curPlIndexNav] = 10;
                if (SystemSaveSettings.instance.plVibStrength[SettingsScript.instance.curPlIndexNav] < 0) SystemSaveSettings.instance.plVibStrength[SettingsScript.instance.curPlIndexNav] = 0;
                myValueText.text = "< " + SystemSaveSettings.instance.plVibStrength[SettingsScript.instance.curPlIndexNav] + " >";

                break;
            case SettingValueTypes.rotationInputSpeed:
                SystemSaveSettings.instance.plRotStrength[SettingsScript.instance.curPlIndexNav] += value;

                // Clamped to 5..15. The value is also passed through SetVolumeValue into this
                // player's rotationVolumeList slot. At exactly 10, the text set on the line above
                // is replaced by multipleTranslations[2].
                if (SystemSaveSettings.instance.plRotStrength[SettingsScript.instance.curPlIndexNav] > 15) SystemSaveSettings.instance.plRotStrength[SettingsScript.instance.curPlIndexNav] = 15;
                if (SystemSaveSettings.instance.plRotStrength[SettingsScript.instance.curPlIndexNav] < 5) SystemSaveSettings.instance.plRotStrength[SettingsScript.instance.curPlIndexNav] = 5;
                myValueText.text = "< " + SystemSaveSettings.instance.plRotStrength[SettingsScript.instance.curPlIndexNav] + " >";
                SystemSaveSettings.instance.rotationVolumeList[SettingsScript.instance.curPlIndexNav] = SystemSaveSettings.instance.SetVolumeValue(SystemSaveSettings.instance.plRotStrength[SettingsScript.instance.curPlIndexNav]);

                if (SystemSaveSettings.instance.plRotStrength[SettingsScript.instance.curPlIndexNav] == 10) myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[2] + " >";

                break;
            case SettingValueTypes.twitchActive:
                SystemSaveSettings.instance.twitchActive += value;

                if (SystemSaveSettings.instance.twitchActive > 1) SystemSaveSettings.instance.twitchActive = 0;
                if (SystemSaveSettings.instance.twitchActive < 0) SystemSaveSettings.instance.twitchActive = 1;

                break;
        }

        // Runs after every step, so the label and any applied effect follow the new value within
        // the same call.
        SetValueString();

    }

    /// <summary>
    /// Redraws the label after a horizontal step and applies effects that must follow the new
    /// value: SetResolution for fullscreen, the language reload, QualitySettings.vSyncCount, and
    /// level or player updates for hotSwap, hideBackground and rotateButtonAlongPlayer. Volumes,
    /// vibration and rotation speed have no case here, because OnHorizNav already set their text.
    /// </summary>
    private void SetValueString()
    {
        switch (settingValueType)
        {
            case SettingValueTypes.fullscreen:
                if (SystemSaveSettings.instance.fullscreenIndex == 0) myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[0] + " >";
                else myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[1] + " >";

                // A fullscreen change calls SetResolution straight away, without waiting for
                // Confirm.
                SettingsScript.instance.SetResolution();
                break;
            case SettingValueTypes.noRotation:
                if (SystemSaveSettings.instance.plLockRot[SettingsScript.instance.curPlIndexNav] == 0) myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[1] + " >";
                else myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[0] + " >";
                break;
            case SettingValueTypes.crowdControlActive:
                if (SystemSaveSettings.instance.crowdControlEnabled == 0) myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[1] + " >";
                else myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[0] + " >";
                break;
            case SettingValueTypes.language:
                // The order matters: NewLanguage runs before UpdateLabels and UpdateValueTexts, so
                // those redraws happen after the new language is loaded, and they include the
                // myLabel entries other buttons read.
                myValueText.text = "< " + SettingsScript.instance.languageFiles[SystemSaveSettings.instance.languageIndex].languageString + " >";
                TranslationsManager.instance.NewLanguage();
                TranslationsManager.instance.UpdateLabels();
                SettingsScript.instance.UpdateValueTexts();

                break;
            case SettingValueTypes.cameraShake:
                if (SystemSaveSettings.instance.camshake == 0) myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[0] + " >";
                else myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[1] + " >";
                break;
            case SettingValueTypes.rotateButtonAlongPlayer:
                if (SystemSaveSettings.instance.plRotBtnAlong[SettingsScript.instance.curPlIndexNav] == 0)
                {
                    myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[1] + " >";
                    if (PlayerMovement.instance != null)
                    {
                        PlayerMovement.instance.ResetButtonPositions();
                    }
                }
                else
                {
                    myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[0] + " >";
                }

                break;
            case SettingValueTypes.hotSwap:
                if (SystemSaveSettings.instance.hotSwap == 0)
                {
                    myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[1] + " >";

                    if (LevelManager.instance != null)
                    {
                        LevelManager.instance.SetLbIconState();
                    }


                }
                else
                {
                    myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[0] + " >";
                    if (LevelManager.instance != null)
                    {
                        LevelManager.instance.SetLbIconState();
                    }
                }

                break;
            case SettingValueTypes.dyslexia:
                if (SystemSaveSettings.instance.dyslexiaIndex == 0)
                {
                    myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[1] + " >";
                }
                else
                {
                    myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[0] + " >";
                }

                break;
            case SettingValueTypes.bigIcons:
                if (SystemSaveSettings.instance.plBigBtn[SettingsScript.instance.curPlIndexNav] == 0)
                {
                    myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[1] + " >";
                }
                else
                {
                    myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[0] + " >";
                }

                break;
            case SettingValueTypes.hideBackground:
                if (SystemSaveSettings.instance.hideBackground == 0)
                {
                    myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[1] + " >";

                    if (LevelManager.instance != null)
                    {
                        LevelManager.instance.ToggleBackgroundVisibility();
                    }


                }
                else
                {
                    myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[0] + " >";
                    if (LevelManager.instance != null)
                    {
                        LevelManager.instance.ToggleBackgroundVisibility();
                    }
                }

                break;
            case SettingValueTypes.gameSpeed:

                if (SystemSaveSettings.instance.gameSpeed == 0) myValueText.text = "< 100% >";
                if (SystemSaveSettings.instance.gameSpeed == -1) myValueText.text = "< 90% >";
                if (SystemSaveSettings.instance.gameSpeed == -2) myValueText.text = "< 80% >";
                if (SystemSaveSettings.instance.gameSpeed == -3) myValueText.text = "< 70% >";

                break;
            case SettingValueTypes.jumpForce:

                if (SystemSaveSettings.instance.plJumpForce[SettingsScript.instance.curPlIndexNav] == 0) myValueText.text = "< 100% >";
                if (SystemSaveSettings.instance.plJumpForce[SettingsScript.instance.curPlIndexNav] == 1) myValueText.text = "< 110% >";
                if (SystemSaveSettings.instance.plJumpForce[SettingsScript.instance.curPlIndexNav] == 2) myValueText.text = "< 120% >";
                if (SystemSaveSettings.instance.plJumpForce[SettingsScript.instance.curPlIndexNav] == 3) myValueText.text = "< 130% >";

                break;
            case SettingValueTypes.resolution:

                // Shows the staged unsavedIndex rather than the saved value, so the label can show
                // a resolution that has not been applied yet.
                if (unsavedIndex == 0) myValueText.text = "< 640x360 >";
                if (unsavedIndex == 1) myValueText.text = "< 1280x720 >";
                if (unsavedIndex == 2) myValueText.text = "< 1920x1080 >";


                break;
            case SettingValueTypes.vSync:

                if (SystemSaveSettings.instance.vSyncIndex == 0) myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[0] + " >";
                else if (SystemSaveSettings.instance.vSyncIndex == 1) myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[1] + " >";

                // vSync takes effect on every step, unlike resolution, which waits for Confirm.
                if (SystemSaveSettings.instance.vSyncIndex == 0) QualitySettings.vSyncCount = 1;
                if (SystemSaveSettings.instance.vSyncIndex == 1) QualitySettings.vSyncCount = 0;
                break;
            case SettingValueTypes.twitchActive:
                if (SystemSaveSettings.instance.twitchActive == 1) myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[0] + " >";
                else myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[1] + " >";
                break;
        }
    }

    /// <summary>
    /// Redraws this button's label without changing any value. It returns early when no label
    /// exists, so it can be called on every button, including ones without a label. Only settings
    /// whose text comes from translations are covered. Numeric labels such as volumes, speeds and
    /// resolution are left as they are.
    /// </summary>
    public void UpdateValueText()
    {
        // This log runs before the null check, so it also fires for buttons without a label.
        Debug.Log(myValueText + " and " + SettingsScript.instance.myLabel.multipleStrings.Length);
        if (myValueText == null) return;
        switch (settingValueType)
        {
            case SettingValueTypes.fullscreen:
                if (SystemSaveSettings.instance.fullscreenIndex == 0) myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[0] +" >";
                else myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[1] + " >";

                // Also calls SetResolution, so refreshing a fullscreen button re-applies the
                // display mode.
                SettingsScript.instance.SetResolution();
                break;
            case SettingValueTypes.noRotation:
                if (SystemSaveSettings.instance.plLockRot[SettingsScript.instance.curPlIndexNav] == 0) myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[1] + " >";
                else myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[0] + " >";
                break;
            case SettingValueTypes.crowdControlActive:
                if (SystemSaveSettings.instance.crowdControlEnabled == 0) myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[1] + " >";
                else myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[0] + " >";
                break;
            case SettingValueTypes.cameraShake:
                if (SystemSaveSettings.instance.camshake == 0) myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[0] + " >";
                else myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[1] + " >";
                break;
            case SettingValueTypes.rotateButtonAlongPlayer:
                if (SystemSaveSettings.instance.plRotBtnAlong[SettingsScript.instance.curPlIndexNav] == 0)
                {
                    myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[1] + " >";
                    if (PlayerMovement.instance != null)
                    {
                        PlayerMovement.instance.ResetButtonPositions();
                    }
                }
                else
                {
                    myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[0] + " >";
                }

                break;
            case SettingValueTypes.hotSwap:
                if (SystemSaveSettings.instance.hotSwap == 0)
                {
                    myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[1] + " >";

                    if (LevelManager.instance != null)
                    {
                        LevelManager.instance.SetLbIconState();
                    }


                }
                else
                {
                    myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[0] + " >";
                    if (LevelManager.instance != null)
                    {
                        LevelManager.instance.SetLbIconState();
                    }
                }

                break;
            case SettingValueTypes.dyslexia:
                if (SystemSaveSettings.instance.dyslexiaIndex == 0)
                {
                    myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[1] + " >";
                }
                else
                {
                    myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[0] + " >";
                }

                break;
            case SettingValueTypes.bigIcons:
                if (SystemSaveSettings.instance.plBigBtn[SettingsScript.instance.curPlIndexNav] == 0)
                {
                    myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[1] + " >";
                }
                else
                {
                    myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[0] + " >";
                }

                break;
            case SettingValueTypes.hideBackground:
                if (SystemSaveSettings.instance.hideBackground == 0)
                {
                    myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[1] + " >";

                    if (LevelManager.instance != null)
                    {
                        LevelManager.instance.ToggleBackgroundVisibility();
                    }


                }
                else
                {
                    myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[0] + " >";
                    if (LevelManager.instance != null)
                    {
                        LevelManager.instance.ToggleBackgroundVisibility();
                    }
                }

                break;
            case SettingValueTypes.vSync:

                if (SystemSaveSettings.instance.vSyncIndex == 0) myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[0] + " >";
                else if (SystemSaveSettings.instance.vSyncIndex == 1) myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[1] + " >";
                break;
            case SettingValueTypes.twitchActive:
                if (SystemSaveSettings.instance.twitchActive == 1) myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[0] + " >";
                else myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[1] + " >";
                break;
            case SettingValueTypes.rotationInputSpeed:
                // Only the value 10 is redrawn, because only that value is shown as translated
                // text. Other values keep their numeric label.
                if (SystemSaveSettings.instance.plRotStrength[SettingsScript.instance.curPlIndexNav] == 10) myValueText.text = "< " + SettingsScript.instance.myLabel.multipleTranslations[2] + " >";
                break;
        }
    }

    /// <summary>
    /// Commits the staged resolution. It acts only when a change is pending: it writes unsavedIndex
    /// to the save and clears the flag, then runs SetResolution and PlatformScript's save, so both
    /// see the new index in place. Other setting types do nothing on Confirm.
    /// </summary>
    public override void Confirm()
    {
        switch (settingValueType)
        {
            case SettingValueTypes.resolution:
                if(unsavedValue == true)
                {
                    SystemSaveSettings.instance.resolutionIndex = unsavedIndex;
                    unsavedValue = false;
                    SettingsScript.instance.SetResolution();
                    PlatformScript.instance.SaveSettings();
                }
                break;
        }
    }
}
