/*
 * Drives one row of a keyboard rebinding menu for a single Rewired action and player. A
 * RemapManagerKeyboard calls SetUp to give the row its action and axis pole, then Refresh, which
 * finds or creates the player's keyboard map and shows the bound key name. Refresh also keeps the
 * element map id it finds, for Clear and for the change built in OnActivateMe. OnActivateMe takes
 * the manager's lock and hands an ElementAssignmentChange to RemapStart. Each frame, Update copies
 * the icon's label and character into the shared AssignControllerTest icon table and picks a font
 * from the saved language index.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

using Rewired;
using Rewired.UI.ControlMapper;

public class RemapButtonKeyboard : MonoBehaviour
{
    //Labels
    public TextMeshProUGUI actionLabel;
    /// <summary>
    /// Shows the bound key. Update overwrites its text every frame with myRemapIcon.myPrimaryLabel,
    /// replacing whatever InitializeFields wrote here.
    /// </summary>
    public TextMeshProUGUI primaryLabel;
    public RemapIcon myRemapIcon;
    TextMeshProUGUI myText;
    /// <summary>
    /// Set by Start to the icon's local position after its 400-unit shift to the left.
    /// </summary>
    public Vector2 remapIconStartPos;
    [SerializeField]
    private TextMeshProUGUI altLabel;

    private InputAction buttonAction;
    /// <summary>
    /// Copied from the action's untranslated names at the end of SetUp. Update compares
    /// descriptiveId against fixed ids to choose an icon slot, so the comparison does not depend on
    /// the display language.
    /// </summary>
    public string descriptiveId, positiveId, negativeId;
    /// <summary>
    /// Element map id of the current primary binding, or -1 when InitializeFields found none. As an
    /// int field it is 0 until InitializeFields first runs.
    /// </summary>
    int primaryControlElementID;

    Selectable primarySelectable;
    Selectable altSelectable;
    public int currentPlayer;

    /// <summary>
    /// Which pole of an axis this row edits. InitializeFields matches it against each element map's
    /// axisContribution, and it is passed into the assignment change together with assignFullAxis.
    /// </summary>
    Pole actionAxisContribution;
    bool assignFullAxis;

    /// <summary>
    /// Supplies the lock, the bind map and the controller type, and receives the current map and
    /// remap requests.
    /// </summary>
    private RemapManagerKeyboard manager;

    //Controller_Types
    Player player;
    int currentJoystickId, currentKeyboardId;
    Joystick currentJoystick;
    int currentMapCategoryId;
    InputCategory currentMapCategory;
    Keyboard currentKeyboard;

    //Japanese
    [Header("Fonts")]
    public TMP_FontAsset japaneseFont;
    public TMP_FontAsset chineseFont;
    /// <summary>
    /// Font the text had at Awake; it is restored whenever the language index is outside 6 to 9.
    /// </summary>
    TMP_FontAsset defaultFont;

    /// <summary>
    /// Captures this object's own text component and its starting font. Update and SetUp both write
    /// through myText.
    /// </summary>
    private void Awake()
    {
        myText = GetComponent<TextMeshProUGUI>();
        defaultFont = myText.font;
    }

    // Use this for initialization
    void Start () {
        player = ReInput.players.GetPlayer(currentPlayer);
        // Places the row at x = 400 and moves both labels and the icon 400 units left in their own
        // local space. For example, an icon at x = 120 ends at x = -280, which is then stored as
        // remapIconStartPos.
        transform.localPosition = new Vector2(400, transform.localPosition.y);
        primaryLabel.transform.localPosition = new Vector2(primaryLabel.transform.localPosition.x - 400, primaryLabel.transform.localPosition.y);
        actionLabel.transform.localPosition = new Vector2(actionLabel.transform.localPosition.x - 400, actionLabel.transform.localPosition.y);
        myRemapIcon.gameObject.transform.localPosition = new Vector2(myRemapIcon.gameObject.transform.localPosition.x - 400, myRemapIcon.gameObject.transform.localPosition.y);
        remapIconStartPos = myRemapIcon.gameObject.transform.localPosition;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // The action label follows this object's text color each frame, so any color change
        // applied to myText also shows on the label.
        actionLabel.color = myText.color;
        primaryLabel.text = myRemapIcon.myPrimaryLabel;

        // The action id fixes the slot in the player's iconStrings: aButton 0, bButton 1, xButton
        // 2, yButton 3, lbButton 4, startButton 5, rbButton 6. Any other id writes nothing.
        // currentPlayer must be a valid index into plIcons.
        if (descriptiveId == "Remap_aButton")
            AssignControllerTest.instance.plIcons[currentPlayer].iconStrings[0] = myRemapIcon.currentIcon;
        if (descriptiveId == "Remap_bButton")
            AssignControllerTest.instance.plIcons[currentPlayer].iconStrings[1] = myRemapIcon.currentIcon;
        if (descriptiveId == "Remap_xButton")
            AssignControllerTest.instance.plIcons[currentPlayer].iconStrings[2] = myRemapIcon.currentIcon;
        if (descriptiveId == "Remap_yButton")
            AssignControllerTest.instance.plIcons[currentPlayer].iconStrings[3] = myRemapIcon.currentIcon;
        if (descriptiveId == "Remap_lbButton")
            AssignControllerTest.instance.plIcons[currentPlayer].iconStrings[4] = myRemapIcon.currentIcon;
        if (descriptiveId == "Remap_startButton")
            AssignControllerTest.instance.plIcons[currentPlayer].iconStrings[5] = myRemapIcon.currentIcon;
        if (descriptiveId == "Remap_rbButton")
            AssignControllerTest.instance.plIcons[currentPlayer].iconStrings[6] = myRemapIcon.currentIcon;


        // For language indices 6 to 9, all three texts switch to japaneseFont unless myText
        // already uses chineseFont, in which case nothing changes. Any other index restores
        // defaultFont, but only when myText differs from it.
        if (SystemSaveSettings.instance.languageIndex == 6 || SystemSaveSettings.instance.languageIndex == 7 || SystemSaveSettings.instance.languageIndex == 8 || SystemSaveSettings.instance.languageIndex == 9)
        {
            if (myText.font != chineseFont)
            {
                actionLabel.font = japaneseFont;
                primaryLabel.font = japaneseFont;
                myText.font = japaneseFont;
            }
        }
        else if (SystemSaveSettings.instance.languageIndex != 6 || SystemSaveSettings.instance.languageIndex != 7 || SystemSaveSettings.instance.languageIndex != 8 || SystemSaveSettings.instance.languageIndex != 9)
        {
            if (myText.font != defaultFont)
            {
                actionLabel.font = defaultFont;
                primaryLabel.font = defaultFont;
                myText.font = defaultFont;
            }
        }
    }

    /// <summary>
    /// Binds the row to an action. The Selectables are read from primaryLabel and altLabel, so both
    /// must be assigned in the inspector.
    /// </summary>
    public void SetUp(RemapManagerKeyboard manager, InputAction action, Pole actionAxisContribution, bool assignFullAxis, int selectableIndex, int yPosition)
    {
        this.manager = manager;

        primarySelectable = primaryLabel.GetComponent<Selectable>();
        altSelectable = altLabel.GetComponent<Selectable>();

        buttonAction = action;


        this.actionAxisContribution = actionAxisContribution;
        this.assignFullAxis = assignFullAxis;

	    // Button actions show their translated descriptive name. Axis rows show the translated
	    // positive or negative name, chosen by the pole. In both cases myText ends up with the
	    // same text as actionLabel.
	    if(action.type == InputActionType.Button)
        {
            actionLabel.text = TranslationsManager.instance.FindOutput(action.descriptiveName);
            myText.text = actionLabel.text;
        }
        else
        {
            if(actionAxisContribution == Pole.Positive)
            {
                actionLabel.text = TranslationsManager.instance.FindOutput(action.positiveDescriptiveName);
            }
	        myText.text = actionLabel.text;

            if (actionAxisContribution == Pole.Negative)
            {
                actionLabel.text = TranslationsManager.instance.FindOutput(action.negativeDescriptiveName);
            }
	        myText.text = actionLabel.text;
        }

        descriptiveId = buttonAction.descriptiveName;
        positiveId = buttonAction.positiveDescriptiveName;
        negativeId = buttonAction.negativeDescriptiveName;
    }

    //RefreshBinding
    public void Refresh(int value, ControllerMap primaryMap)
    {
        // value is not read here. primaryMap is passed on, but InitializeFields replaces it with
        // the keyboard map it looks up or creates itself.
        currentMapCategory = ReInput.mapping.GetMapCategory(currentMapCategoryId);
        currentKeyboard = ReInput.controllers.Keyboard;

        InitializeFields(primaryMap, primaryLabel, RemapManagerKeyboard.BindState.Primary);
    }

    /// <summary>
    /// Supports only the keyboard; any other type throws NotImplementedException. It fetches the
    /// player and keyboard again on each call and returns the player's first keyboard map in
    /// currentMapCategoryId, or null when the player has none.
    /// </summary>
    private ControllerMap GetControllerMap(ControllerType type)
    {
        int controllerId = 0;
        switch (type)
        {

            case ControllerType.Keyboard:
                player = ReInput.players.GetPlayer(currentPlayer);
                currentKeyboard = ReInput.controllers.Keyboard;

                controllerId = currentKeyboard.id;

                break;
            default:
                throw new System.NotImplementedException();
        }
        return player.controllers.maps.GetFirstMapInCategory(type, controllerId, currentMapCategoryId);


    }

    /// <summary>
    /// When no map exists, it adds an empty one for the given controller id and layout and returns
    /// that. The lookup itself uses the keyboard id found by GetControllerMap, so controllerId only
    /// matters on the creation path.
    /// </summary>
    private ControllerMap GetControllerMapOrCreateNew(ControllerType controllerType, int controllerId, int layoutId)
    {
        ControllerMap map = GetControllerMap(controllerType);
        if (map == null)
        {
            player.controllers.maps.AddEmptyMap(controllerType, controllerId, currentMapCategoryId, layoutId);
            map = player.controllers.maps.GetMap(controllerType, controllerId, currentMapCategoryId, layoutId);
        }

        return map;


    }

    private void InitializeFields(ControllerMap map, TextMeshProUGUI label, RemapManagerKeyboard.BindState bindState)
    {
        // The map argument is discarded. The map used here is published to the manager as
        // currentControllerMap on every refresh.
        map = GetControllerMapOrCreateNew(ControllerType.Keyboard, currentKeyboardId, 0);
        // Set current map
        manager.currentControllerMap = map;
        // Get the Element Map with the selected action
        ActionElementMap[] maps = map.GetElementMapsWithAction(buttonAction.id);

        // Look for an Element Map with the selected axis contribution
        if (maps == null || maps.Length == 0)
       {
            // No mappings found
            // Set the label accordingly and reset the element identifier id
            SetElementId(bindState, -1);
            label.text = "None";
            return;
        }
        else
        {
            // Mapping was found
            for (int i = 0; i < maps.Length; i++)
            {
                // Button actions take the first element map. Axis actions take the first map whose
                // pole matches. Example: a Negative row whose maps are [Positive on A, Negative on
                // D] skips index 0, shows D and stores that map's id.
                if (buttonAction.type == InputActionType.Button)
                {
                    // set the label with the element name
                    label.text = maps[i].elementIdentifierName;
                    SetElementId(bindState, maps[i].id);
                    return;
                }
                else if (maps[i].axisContribution == actionAxisContribution)
                {
                    label.text = maps[i].elementIdentifierName;
                    SetElementId(bindState, maps[i].id);
                    return;
                }
            }

        }

        // Reached only by an axis action that has maps but none on this row's pole; it is treated
        // the same as no binding.
        SetElementId(bindState, -1);
        label.text = "None";
    }

    /// <summary>
    /// When GetLock fails, nothing happens. When it succeeds but no change can be built, the lock
    /// is returned at once; otherwise it is still held when RemapStart is called.
    /// </summary>
    public void OnActivateMe(RemapManagerKeyboard.BindState bindState)
    {
        Debug.Log("On activate on button");
        if (manager.GetLock())
        {


            RemapManagerKeyboard.ElementAssignmentChange change = GetElementAssignmentChange(bindState);

            if (change == null)
            {
                manager.ReturnLock();
                return;
            }
            manager.RemapStart(this, change);
        }
    }

    /// <summary>
    /// Starts at -1, meaning no alternate binding. This class only refreshes the Primary slot, so
    /// it changes only if a caller passes Alt to SetElementId.
    /// </summary>
    private int altControlElementID = -1;

    /// <summary>
    /// BindState values other than Primary and Alt leave both ids unchanged.
    /// </summary>
    private void SetElementId(RemapManagerKeyboard.BindState bindState, int elementId)
    {
        switch (bindState)
        {
            case RemapManagerKeyboard.BindState.Primary:
                primaryControlElementID = elementId;
                break;
            case RemapManagerKeyboard.BindState.Alt:
                altControlElementID = elementId;
                break;
        }
    }

    /// <summary>
    /// Deletes the element map for the chosen slot from the given map. A negative id, meaning no
    /// binding, makes this a no-op. The id refers to the map that InitializeFields last read.
    /// </summary>
    public void Clear(bool isAlt, ControllerMap map)
    {
        int elementMapToDelete = isAlt? altControlElementID : primaryControlElementID;

        if (elementMapToDelete < 0)
            return;

        map.DeleteElementMap(elementMapToDelete);
    }

    /// <summary>
    /// Returns null unless the manager reports the keyboard type, because only the keyboard is
    /// resolved here. The element id passed on is the stored id for the bind state, so it is -1
    /// when the row had no binding.
    /// </summary>
    private RemapManagerKeyboard.ElementAssignmentChange GetElementAssignmentChange(RemapManagerKeyboard.BindState bindState)
    {
        ControllerType controllerType = manager.GetCurrentControllerType();

        Controller controller = null;

        if (controllerType == ControllerType.Keyboard)
        {
            controller = ReInput.players.GetPlayer(currentPlayer).controllers.Keyboard;
        }



        if (controller == null)
            return null;

        return new RemapManagerKeyboard.ElementAssignmentChange(
            currentPlayer,
            controller.id,
            controllerType,
            manager.GetBindMap(bindState),
                /*Is the binding primary?*/ (bindState == RemapManagerKeyboard.BindState.Primary)? primaryControlElementID : altControlElementID,
            buttonAction.id,
            actionAxisContribution,
            buttonAction.type,
            assignFullAxis,
            false
            );
    }
}
