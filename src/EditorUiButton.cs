/*
 * Handles clicks on level-editor buttons, with the action chosen by the button's enum type, and
 * animates each button's scale and hover colour. OnPress reads and flips flags on the LevelEditor
 * singleton, then starts popup and tab coroutines from EditorExtras on this button's own
 * MonoBehaviour, so those animations stop if this object is deactivated. Update plays the
 * hover-scale animation for some types and, for the layer toggles, shows or hides an eye icon from
 * a LevelEditor lock flag. The four file-tab types start busy, which blocks their hover scaling
 * until ScaleMe finishes with openCurve.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EditorUiButton : UiButton
{
	/// <summary>
	/// Selects both the action OnPress performs and what Update does each frame; none and
	/// uploadButton have no case in OnPress, so pressing them only plays the click sound.
	/// </summary>
	public enum UiButtonTypes
	{
		none,
		tab,
		file,
		fileTabSave,
		fileTabLoad,
		fileTabNew,
		testLevel,
		fileLoadedLevelBox,
		savePopupOk,
		savePopupCancel,
		toggleDecorationLayer,
		toggleTerrainLayer,
		toggleGrid,
		toggleVegetationLayer,
		destroySelection,
		groupMode,
		moveMode,
		toggleCollision,
		fileTabDelete,
		copySelection,
		lvlProp,
		undo,
		redo,
		testLevelCustomSpawn,
		uploadWindow,
		uploadButton,
		toggleForeground,
		closeLoadLevel,
		levelTag,
		tutorialCross,
		leaveEditor,
		closeLeaveEditorWindow,
		deleteLevelPopup,
		closeDeleteLevelPopup,
		toggleTrigger,
		openLeaveEditorWindow,
		renameLevel
	}

	public UiButtonTypes uiButtonType;

	/// <summary>
	/// Checked before the delete and new-level actions are allowed to run.
	/// </summary>
	private bool canBePressed = true;

	/// <summary>
	/// Set by Start for the four file-tab types and by every ScaleMe call; while true, those types
	/// and fileLoadedLevelBox skip hover scaling, and only a ScaleMe run with openCurve clears it.
	/// </summary>
	private bool busy;

	/// <summary>
	/// Length in seconds of the hover-scale animation; timer runs from 0 up to this value.
	/// </summary>
	private float rate = 0.2f;

	/// <summary>
	/// Length in seconds of each ScaleMe animation.
	/// </summary>
	private float openRate = 0.2f;

	/// <summary>
	/// When true, hovering never triggers a colour change, both here and in OnSetColor.
	/// </summary>
	public bool skipColorOnHover;

	/// <summary>
	/// Filled in Awake from this object's own Image component and tinted by SetColor.
	/// </summary>
	[HideInInspector]
	public Image myImage;

	/// <summary>
	/// Awake replaces any Inspector value with the first TextMeshProUGUI on this object or its
	/// children; fileLoadedLevelBox uses that text as the level name to load.
	/// </summary>
	public TextMeshProUGUI myText;

	/// <summary>
	/// Shown by Update while the matching layer lock flag is true, or, for toggleGrid, while
	/// gridMode is false.
	/// </summary>
	public GameObject eyeObject;

	public int buttonValue;

	/// <summary>
	/// Sampled at perc from 0 to 1 to give the x and y scale; because the hover types call
	/// ScaleOnHover every frame, a button at rest sits at the curves' value at 1.
	/// </summary>
	[Header("Hover Variables")]
	public AnimationCurve hoverCurveX;

	public AnimationCurve hoverCurveY;

	/// <summary>
	/// Seconds into the hover animation, clamped to rate.
	/// </summary>
	private float timer;

	private float perc;

	/// <summary>
	/// Makes Update call ScaleOnHover regardless of type; for types that Update already scales,
	/// timer then advances twice per frame.
	/// </summary>
	public bool forceHover;

	/// <summary>
	/// Given to ScaleMe by its callers; ScaleMe compares the curve by reference and clears busy
	/// only for openCurve.
	/// </summary>
	[Header("OpenClose Variables")]
	public AnimationCurve openCurve;

	public AnimationCurve closeCurve;

	/// <summary>
	/// Seconds into the current ScaleMe run, clamped to openRate.
	/// </summary>
	private float openTimer;

	private float openPerc;

	/// <summary>
	/// Looks up the Image and label here, before any Start or OnPress runs.
	/// </summary>
	private void Awake()
	{
		myImage = GetComponent<Image>();
		myText = GetComponentInChildren<TextMeshProUGUI>();
	}

	/// <summary>
	/// Setting timer to rate starts every button at the end of its hover animation, so its first
	/// frame shows the rest scale rather than replaying the hover.
	/// </summary>
	private void Start()
	{
		timer = rate;
		// The file-tab buttons stay busy, with no hover scaling, until a ScaleMe call with
		// openCurve clears the flag.
		if (uiButtonType == UiButtonTypes.fileTabLoad || uiButtonType == UiButtonTypes.fileTabNew || uiButtonType == UiButtonTypes.fileTabSave || uiButtonType == UiButtonTypes.fileTabDelete)
		{
			busy = true;
		}
	}

	/// <summary>
	/// Plays the click sound if one is set, then runs the action for uiButtonType. Most popups are
	/// opened or closed by handing LevelEditor's scaleUpCurve or scaleDownCurve to the same
	/// EditorExtras coroutine.
	/// </summary>
	public override void OnPress()
    {
        if (audioOnClick != null)
        {
            SoundEffectManager.instance.PlaySound(audioOnClick);
        }
        switch (uiButtonType)
        {
            case UiButtonTypes.tab:
                EditorExtras.instance.SelectNewTab(this);
                break;
            // Opens or closes the file tabs depending on LevelEditor.fileTabOpen; this method does
            // not change that flag itself.
            case UiButtonTypes.file:
                if (!LevelEditor.instance.fileTabOpen)
                {
                    StartCoroutine(EditorExtras.instance.OpenFileTabs());
                }
                else
                {
                    StartCoroutine(EditorExtras.instance.CloseFileTabs());
                }
                break;
            // A named level with no rename pending is saved at once; otherwise the save popup
            // opens to ask for a name. The else-if condition is the exact negation of the first,
            // so one branch always runs.
            case UiButtonTypes.fileTabSave:
                if (LevelEditor.instance.currentLevelName != "" && !LevelEditor.instance.renameLevel)
                {
                    JasonManager.instance.Save();
                }
                else if (LevelEditor.instance.currentLevelName == "" || LevelEditor.instance.renameLevel)
                {
                    StartCoroutine(EditorExtras.instance.SavePopup(LevelEditor.instance.scaleUpCurve));
                }
                if (LevelEditor.instance.fileTabOpen)
                {
                    StartCoroutine(EditorExtras.instance.CloseFileTabs());
                }
                break;
            case UiButtonTypes.leaveEditor:
                // loadedMenu is set before the fade to the MainMenu scene starts.
                LevelEditor.instance.loadedMenu = true;
                FadeManager.instance.SetNewFade(tutorialScene: false, "MainMenu");
                break;
            case UiButtonTypes.closeLeaveEditorWindow:
                LevelEditor.instance.leaveWindowOpen = false;
                StartCoroutine(EditorExtras.instance.LeavePopup(LevelEditor.instance.scaleDownCurve));
                break;
            case UiButtonTypes.openLeaveEditorWindow:
                LevelEditor.instance.leaveWindowOpen = true;
                StartCoroutine(EditorExtras.instance.LeavePopup(LevelEditor.instance.scaleUpCurve));
                break;
            // Opens only when the flag is false, so repeated clicks do not restart the scale-up
            // animation.
            case UiButtonTypes.deleteLevelPopup:
                if (!LevelEditor.instance.deleteLevelWindow)
                {
                    LevelEditor.instance.deleteLevelWindow = true;
                    StartCoroutine(EditorExtras.instance.DeleteLevelPopup(LevelEditor.instance.scaleUpCurve));
                }
                break;
            case UiButtonTypes.closeDeleteLevelPopup:
                LevelEditor.instance.deleteLevelWindow = false;
                StartCoroutine(EditorExtras.instance.DeleteLevelPopup(LevelEditor.instance.scaleDownCurve));
                break;
            // The list of level boxes is built once. instantiatedLevels is set right after
            // starting the coroutine, so a second click before it finishes does not start another
            // build. savePopupOk clears the flag after a rename so the list is rebuilt.
            case UiButtonTypes.fileTabLoad:
                if (!LevelEditor.instance.loadLevelOpen)
                {
                    if (!LevelEditor.instance.instantiatedLevels)
                    {
                        StartCoroutine(EditorExtras.instance.GetListOfAvailableLevels());
                        LevelEditor.instance.instantiatedLevels = true;
                    }
                    StartCoroutine(EditorExtras.instance.LoadLevelWindowCurve(LevelEditor.instance.scaleUpCurve));
                }
                break;
            case UiButtonTypes.closeLoadLevel:
                if (LevelEditor.instance.loadLevelOpen)
                {
                    StartCoroutine(EditorExtras.instance.LoadLevelWindowCurve(LevelEditor.instance.scaleDownCurve));
                }
                break;
            // Clears undo history, deletes through JasonManager, then blanks the current name;
            // with the name empty, the next fileTabSave goes through the name popup.
            case UiButtonTypes.fileTabDelete:
                if (!canBePressed)
                {
                    break;
                }
                UndoManager.ResetCommands();
                JasonManager.instance.DeleteLevel();
                if (LevelEditor.instance.fileTabOpen)
                {
                    StartCoroutine(EditorExtras.instance.CloseFileTabs());
                }
                LevelEditor.instance.currentLevelName = "";
                LevelEditor.instance.currentLevelNameText.text = "";
                LevelEditor.instance.deleteLevelWindow = false;
                StartCoroutine(EditorExtras.instance.DeleteLevelPopup(LevelEditor.instance.scaleDownCurve));
                break;
            // Clears the level and its name, closes the tabs, drops undo history, then spawns a
            // first player, so a new level always starts with one spawn.
            case UiButtonTypes.fileTabNew:
                if (!canBePressed)
                {
                    break;
                }
                JasonManager.instance.ClearLevel();
                LevelEditor.instance.currentLevelName = "";
                LevelEditor.instance.currentLevelNameText.text = "";
                if (LevelEditor.instance.fileTabOpen)
                {
                    StartCoroutine(EditorExtras.instance.CloseFileTabs());
                }
                UndoManager.ResetCommands();
                LevelEditor.instance.SpawnFirstPlayer();
                break;
            // Requires at least one live player spawn. An unnamed level opens the save popup
            // instead of being tested. This case and testLevelCustomSpawn differ only in the
            // customPlayerSpawn value.
            case UiButtonTypes.testLevel:
                if (!PlayerSpawnInScene())
                {
                    break;
                }
                if (LevelEditor.instance.currentLevelName != "")
                {
                    SaveManager.instance.customPlayerSpawn = false;
                    UndoManager.ResetCommands();
                    LevelEditor.instance.TestLevel();
                }
                else
                {
                    StartCoroutine(EditorExtras.instance.SavePopup(LevelEditor.instance.scaleUpCurve));
                }
                break;
            case UiButtonTypes.testLevelCustomSpawn:
                if (!PlayerSpawnInScene())
                {
                    break;
                }
                if (LevelEditor.instance.currentLevelName != "")
                {
                    SaveManager.instance.customPlayerSpawn = true;
                    UndoManager.ResetCommands();
                    LevelEditor.instance.TestLevel();
                }
                else
                {
                    StartCoroutine(EditorExtras.instance.SavePopup(LevelEditor.instance.scaleUpCurve));
                }
                break;
            // The box's own label is the level name: it is loaded and becomes the current name.
            // Undo history is cleared and CheckTags runs before the load.
            case UiButtonTypes.fileLoadedLevelBox:
                UndoManager.ResetCommands();
                LevelEditor.instance.CheckTags();
                JasonManager.instance.Load(myText.text);
                LevelEditor.instance.currentLevelNameText.text = myText.text;
                LevelEditor.instance.currentLevelName = myText.text;
                break;
            // Clearing renameLevel here keeps a later OK from renaming a file.
            case UiButtonTypes.savePopupCancel:
                StartCoroutine(EditorExtras.instance.SavePopup(LevelEditor.instance.scaleDownCurve));
                LevelEditor.instance.renameLevel = false;
                break;
            // A name containing ".", "Outfits" or "outfits" shows the error text and leaves the
            // popup open; Contains is case-sensitive, so "OUTFITS" is accepted.
            case UiButtonTypes.savePopupOk:
                {
                    if (LevelEditor.instance.savePopupInputNameText.text.Contains(".") ||
                        LevelEditor.instance.savePopupInputNameText.text.Contains("Outfits") ||
                        LevelEditor.instance.savePopupInputNameText.text.Contains("outfits"))
                    {
                        LevelEditor.instance.savePopupErrorText.transform.localScale = Vector3.one;
                        break;
                    }

                    // Captured before the name is overwritten. Example: renaming "A" to "B" saves
                    // under "B", then calls RenamedLevel("A").
                    var oldName = LevelEditor.instance.currentLevelName;
                    LevelEditor.instance.savePopupErrorText.transform.localScale = Vector3.zero;
                    LevelEditor.instance.currentLevelName = LevelEditor.instance.savePopupInputNameText.text;
                    LevelEditor.instance.currentLevelNameText.text = LevelEditor.instance.currentLevelName;
                    JasonManager.instance.Save();

                    if (LevelEditor.instance.renameLevel)
                    {
                        JasonManager.instance.RenamedLevel(oldName);
                        LevelEditor.instance.renameLevel = false;
                        // Clearing the flag and destroying the old boxes makes the next
                        // fileTabLoad rebuild the list, so it shows the new name.
                        LevelEditor.instance.instantiatedLevels = false;
                        for (int i = 0; i < LevelEditor.instance.listOfLoadLevelBoxes.Count; i++)
                        {
                            Destroy(LevelEditor.instance.listOfLoadLevelBoxes[i].gameObject);
                        }
                        LevelEditor.instance.listOfLoadLevelBoxes.Clear();
                    }
                    StartCoroutine(EditorExtras.instance.SavePopup(LevelEditor.instance.scaleDownCurve));
                    break;
                }
            // Sets the flag before opening the popup; savePopupOk and fileTabSave read it to
            // decide whether to rename.
            case UiButtonTypes.renameLevel:
                {
                    LevelEditor.instance.renameLevel = true;
                    StartCoroutine(EditorExtras.instance.SavePopup(LevelEditor.instance.scaleUpCurve));
                    if (LevelEditor.instance.fileTabOpen)
                    {
                        StartCoroutine(EditorExtras.instance.CloseFileTabs());
                    }
                } break;
            // Passes the lock flag's value from before the flip, then flips it; the integer is a
            // layer index handed to EditorExtras.
            case UiButtonTypes.toggleDecorationLayer:
                EditorExtras.instance.ToggleCollisionOnLayer(1, LevelEditor.instance.decorationLocked);
                LevelEditor.instance.decorationLocked = !LevelEditor.instance.decorationLocked;
                break;
            case UiButtonTypes.toggleTerrainLayer:
                EditorExtras.instance.ToggleCollisionOnLayer(0, LevelEditor.instance.terrainLocked);
                LevelEditor.instance.terrainLocked = !LevelEditor.instance.terrainLocked;
                break;
            case UiButtonTypes.toggleGrid:
                LevelEditor.instance.gridMode = !LevelEditor.instance.gridMode;
                break;
            case UiButtonTypes.toggleVegetationLayer:
                EditorExtras.instance.ToggleCollisionOnLayer(4, LevelEditor.instance.vegetationLocked);
                LevelEditor.instance.vegetationLocked = !LevelEditor.instance.vegetationLocked;
                break;
            case UiButtonTypes.toggleForeground:
                EditorExtras.instance.ToggleCollisionOnLayer(6, LevelEditor.instance.foregroundLocked);
                LevelEditor.instance.foregroundLocked = !LevelEditor.instance.foregroundLocked;
                break;
            case UiButtonTypes.toggleTrigger:
                EditorExtras.instance.ToggleCollisionOnLayer(3, LevelEditor.instance.triggerLocked);
                LevelEditor.instance.triggerLocked = !LevelEditor.instance.triggerLocked;
                break;
            // Delete, group and move modes exclude each other: turning one on turns the other two
            // off, and turning it off leaves all three off. EnterEditorMode runs in either case.
            case UiButtonTypes.destroySelection:
                LevelEditor.instance.deleteMode = !LevelEditor.instance.deleteMode;
                if (LevelEditor.instance.deleteMode)
                {
                    LevelEditor.instance.moveMode = false;
                    LevelEditor.instance.groupMode = false;
                }
                LevelEditor.instance.EnterEditorMode();
                break;
            case UiButtonTypes.groupMode:
                LevelEditor.instance.groupMode = !LevelEditor.instance.groupMode;
                if (LevelEditor.instance.groupMode)
                {
                    LevelEditor.instance.moveMode = false;
                    LevelEditor.instance.deleteMode = false;
                }
                LevelEditor.instance.EnterEditorMode();
                break;
            case UiButtonTypes.moveMode:
                LevelEditor.instance.moveMode = !LevelEditor.instance.moveMode;
                if (LevelEditor.instance.moveMode)
                {
                    LevelEditor.instance.groupMode = false;
                    LevelEditor.instance.deleteMode = false;
                }
                LevelEditor.instance.EnterEditorMode();
                break;
            case UiButtonTypes.toggleCollision:
                EditorExtras.instance.ToggleCollision();
                break;
            case UiButtonTypes.copySelection:
                EditorExtras.instance.CopySelection(cut: false);
                break;
            case UiButtonTypes.undo:
                UndoManager.Undo();
                break;
            case UiButtonTypes.redo:
                UndoManager.Redo();
                break;
            // The direction depends on lvlPropWindowOpen, which this method never changes.
            case UiButtonTypes.lvlProp:
                if (LevelEditor.instance.lvlPropWindowOpen)
                {
                    StartCoroutine(EditorExtras.instance.LevelPropWindowCurve(LevelEditor.instance.scaleDownCurve));
                }
                else
                {
                    StartCoroutine(EditorExtras.instance.LevelPropWindowCurve(LevelEditor.instance.scaleUpCurve));
                }
                break;
            // In this class the button only closes the file tabs.
            case UiButtonTypes.uploadWindow:
                if (LevelEditor.instance.fileTabOpen)
                {
                    StartCoroutine(EditorExtras.instance.CloseFileTabs());
                }
                break;
            // Toggles whether buttonDesc is in uTags, so a tag is never added twice, then
            // CheckTags refreshes.
            case UiButtonTypes.levelTag:
                {
                    if (LevelEditor.instance.uTags.Contains(buttonDesc))
                    {
                        LevelEditor.instance.uTags.Remove(buttonDesc);
                    }
                    else
                    {
                        LevelEditor.instance.uTags.Add(buttonDesc);
                    }
                    LevelEditor.instance.CheckTags();
                }
                break;
            case UiButtonTypes.tutorialCross:
                if (LevelEditor.instance.tutorialOpen)
                {
                    StartCoroutine(EditorExtras.instance.ShowHideTutorial(LevelEditor.instance.scaleDownCurve));
                }
                else
                {
                    StartCoroutine(EditorExtras.instance.ShowHideTutorial(LevelEditor.instance.scaleUpCurve));
                }
                break;
        }
    }

	/// <summary>
	/// Restarts the hover animation only if the last one had finished. perc can equal 1 exactly
	/// because timer is clamped to rate, so a quick re-entry does not restart an animation that is
	/// still playing.
	/// </summary>
	public override void OnHoverEnter()
	{
		if (!skipColorOnHover)
		{
			OnSetColor();
		}
		if (perc == 1f)
		{
			timer = 0f;
			perc = 0f;
		}
	}

	private void Update()
	{
		if (forceHover)
		{
			ScaleOnHover();
		}
		// Types listed with only a break, and types with no case here, never hover-scale unless
		// forceHover is set.
		switch (uiButtonType)
		{
		case UiButtonTypes.none:
		case UiButtonTypes.tab:
		case UiButtonTypes.file:
		case UiButtonTypes.testLevel:
		case UiButtonTypes.testLevelCustomSpawn:
		case UiButtonTypes.levelTag:
			ScaleOnHover();
			break;
		case UiButtonTypes.savePopupOk:
		case UiButtonTypes.savePopupCancel:
		case UiButtonTypes.destroySelection:
		case UiButtonTypes.groupMode:
		case UiButtonTypes.moveMode:
		case UiButtonTypes.toggleCollision:
		case UiButtonTypes.copySelection:
		case UiButtonTypes.lvlProp:
		case UiButtonTypes.undo:
		case UiButtonTypes.redo:
		case UiButtonTypes.uploadWindow:
		case UiButtonTypes.uploadButton:
		case UiButtonTypes.closeLoadLevel:
			break;
		// busy keeps hover scaling from overwriting the scale that ScaleMe sets.
		case UiButtonTypes.fileTabLoad:
		case UiButtonTypes.fileTabNew:
		case UiButtonTypes.fileTabSave:
		case UiButtonTypes.fileTabDelete:
		case UiButtonTypes.fileLoadedLevelBox:
			if (!busy)
			{
				ScaleOnHover();
			}
			break;
		// The eye shows while the layer is locked; for the grid it shows while gridMode is off.
		case UiButtonTypes.toggleDecorationLayer:
			ScaleOnHover();
			eyeObject.SetActive(LevelEditor.instance.decorationLocked);
			break;
		case UiButtonTypes.toggleGrid:
			ScaleOnHover();
			eyeObject.SetActive(!LevelEditor.instance.gridMode);
			break;
		case UiButtonTypes.toggleTerrainLayer:
			ScaleOnHover();
			eyeObject.SetActive(LevelEditor.instance.terrainLocked);
			break;
		case UiButtonTypes.toggleVegetationLayer:
			ScaleOnHover();
			eyeObject.SetActive(LevelEditor.instance.vegetationLocked);
			break;
		case UiButtonTypes.toggleForeground:
			ScaleOnHover();
			eyeObject.SetActive(LevelEditor.instance.foregroundLocked);
			break;
		case UiButtonTypes.toggleTrigger:
			ScaleOnHover();
			eyeObject.SetActive(LevelEditor.instance.triggerLocked);
			break;
		}
	}

	/// <summary>
	/// Advances with scaled time and clamps at rate. Example: rate 0.2 s at 60 fps gives about 12
	/// frames to reach perc 1, after which the scale stays at the curves' final values.
	/// </summary>
	private void ScaleOnHover()
	{
		timer += Time.deltaTime;
		if (timer >= rate)
		{
			timer = rate;
		}
		perc = timer / rate;
		transform.localScale = new Vector2(hoverCurveX.Evaluate(perc), hoverCurveY.Evaluate(perc));
	}

	/// <summary>
	/// Tabs, grid and layer toggles keep their colour. Other buttons schedule SetColor 0.05 s later
	/// by method name, so renaming SetColor silently breaks this call.
	/// </summary>
	public override void OnSetColor()
	{
		if (uiButtonType != UiButtonTypes.tab && uiButtonType != UiButtonTypes.toggleGrid && uiButtonType != UiButtonTypes.toggleDecorationLayer && uiButtonType != UiButtonTypes.toggleTerrainLayer && uiButtonType != UiButtonTypes.toggleVegetationLayer && uiButtonType != UiButtonTypes.toggleForeground && uiButtonType != UiButtonTypes.toggleTrigger && !skipColorOnHover)
		{
			Invoke("SetColor", 0.05f);
		}
	}

	/// <summary>
	/// Compares against MouseInputManager's current hover button at the time SetColor runs, so it
	/// reverts to nonHoverColor if the pointer has already left.
	/// </summary>
	private void SetColor()
	{
		if (MouseInputManager.instance.currentHoverButton == this && MouseInputManager.instance.currentHoverButton != null)
		{
			myImage.color = LevelEditor.instance.hoverColor;
		}
		else
		{
			myImage.color = LevelEditor.instance.nonHoverColor;
		}
	}

	/// <summary>
	/// Scales the button evenly along curve over openRate seconds, starting again from 0 on each
	/// call. It uses scaled deltaTime, so it stalls while timeScale is 0. Only the openCurve
	/// instance clears busy; any other curve leaves the button busy and without hover scaling.
	/// </summary>
	public System.Collections.IEnumerator ScaleMe(AnimationCurve curve)
	{
		busy = true;
		openTimer = 0f;
		openPerc = 0f;
		while (openPerc < 1f)
		{
			openTimer += Time.deltaTime;
			if (openTimer >= openRate)
			{
				openTimer = openRate;
			}
			openPerc = openTimer / openRate;
			transform.localScale = new Vector2(curve.Evaluate(openPerc), curve.Evaluate(openPerc));
			yield return null;
		}
		if (curve == openCurve)
		{
			busy = false;
		}
	}

	/// <summary>
	/// Returns true when any entry is non-null; Unity objects that have been destroyed compare
	/// equal to null, so a list that holds only destroyed spawns counts as none, and so does an
	/// empty list.
	/// </summary>
	private bool PlayerSpawnInScene()
	{
		for (int i = 0; i < LevelEditor.instance.playerSpawnsList.Count; i++)
		{
			if (LevelEditor.instance.playerSpawnsList[i] != null)
			{
				return true;
			}
		}
		return false;
	}
}
