/*
 * Drives one row of a gamepad rebinding menu for a single Rewired action and player, following the
 * same flow as the keyboard row but with joystick lookups. A RemapManagerT calls SetUp with the
 * action and pole, then Refresh. Refresh reads the player's joystick map in the "Default"
 * category, for the controller id stored in AssignControllerTest, shows the bound element's name
 * and keeps its element map id for Clear and for remap requests. OnActivateMe takes the manager's
 * lock and passes an ElementAssignmentChange built for the player's first joystick, or its
 * keyboard, to RemapStart. Each frame, Update syncs the icon into the shared icon table and picks
 * a font from the language index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

using Rewired;
using Rewired.UI.ControlMapper;

public class RemapButtonT : MonoBehaviour {


    //Labels
    public TextMeshProUGUI actionLabel;
    /// <summary>
    /// Shows the bound element. Update replaces its text each frame with the icon's myPrimaryLabel.
    /// </summary>
    public TextMeshProUGUI primaryLabel;
    public RemapIcon myRemapIcon;
    TextMeshProUGUI myText;
    /// <summary>
    /// Holds the icon's local position as it stood right after Start moved it.
    /// </summary>
    public Vector2 remapIconStartPos;
    [SerializeField]
    private TextMeshProUGUI altLabel;

    private InputAction buttonAction;
    /// <summary>
    /// Filled from the action's raw names in SetUp. Update matches descriptiveId against fixed ids
    /// to pick a slot in the icon table.
    /// </summary>
    public string descriptiveId, positiveId, negativeId;
    /// <summary>
    /// Id of the element map found for the primary binding, or -1 when none matched. It reads 0
    /// before the first InitializeFields call.
    /// </summary>
    int primaryControlElementID;

    Selectable primarySelectable;
    Selectable altSelectable;
    public int currentPlayer;

    /// <summary>
    /// Pole of the axis this row represents. It selects the matching element map and is forwarded
    /// with assignFullAxis into the assignment change.
    /// </summary>
    Pole actionAxisContribution;
    bool assignFullAxis;

    /// <summary>
    /// Source of the lock, bind map and controller type, and receiver of currentControllerMap and
    /// RemapStart.
    /// </summary>
    private RemapManagerT manager;

    //Controller_Types
    Player player;
    int currentJoystickId;
    Joystick currentJoystick;
    int currentMapCategoryId;
    InputCategory currentMapCategory;
    Keyboard currentKeyboard;

    //Button index
    public int buttonIndex;

    //Japanese
    [Header("Fonts")]
    public TMP_FontAsset japaneseFont;
    public TMP_FontAsset chineseFont;
    /// <summary>
    /// Starting font read in Awake, put back for languages outside indices 6 to 9.
    /// </summary>
    TMP_FontAsset defaultFont;

    private void Awake()
    {
        // Caches the text on this object and its initial font before Start, SetUp or Update use
        // them.
        myText = GetComponent<TextMeshProUGUI>();
        defaultFont = myText.font;
    }

    // Use this for initialization
    void Start () {
        player = ReInput.players.GetPlayer(currentPlayer);
        // Moves the row to x = 400 and each label and the icon 400 units left locally. An
        // actionLabel at x = 50, for example, ends at x = -350. The icon's resulting position
        // becomes remapIconStartPos.
        transform.localPosition = new Vector2(400, transform.localPosition.y);
        primaryLabel.transform.localPosition = new Vector2(primaryLabel.transform.localPosition.x - 400, primaryLabel.transform.localPosition.y);
        actionLabel.transform.localPosition = new Vector2(actionLabel.transform.localPosition.x - 400, actionLabel.transform.localPosition.y);
        myRemapIcon.gameObject.transform.localPosition = new Vector2(myRemapIcon.gameObject.transform.localPosition.x - 400, myRemapIcon.gameObject.transform.localPosition.y);
        remapIconStartPos = myRemapIcon.gameObject.transform.localPosition;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Keeps the action label's color matched to this object's text every frame.
        actionLabel.color = myText.color;
        primaryLabel.text = myRemapIcon.myPrimaryLabel;

        // Maps fixed action ids to icon-table slots 0 to 6 in this order: a, b, x, y, lb, start,
        // rb. Rows with other ids leave the table alone. plIcons must have an entry for
        // currentPlayer.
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


        // Indices 6 through 9 move all three texts to japaneseFont unless myText is on
        // chineseFont. Every other index switches back to defaultFont when myText is not already
        // using it.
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
    /// Wires the row to its manager and action. primaryLabel and altLabel must both be set, since
    /// their Selectables are fetched here.
    /// </summary>
    public void SetUp(RemapManagerT manager, InputAction action, Pole actionAxisContribution, bool assignFullAxis, int selectableIndex, int yPosition)
    {
        this.manager = manager;

        primarySelectable = primaryLabel.GetComponent<Selectable>();
        altSelectable = altLabel.GetComponent<Selectable>();

        buttonAction = action;


        this.actionAxisContribution = actionAxisContribution;
        this.assignFullAxis = assignFullAxis;

	    // Buttons display the translated descriptiveName. Axis rows display the translated name
	    // for their pole, and myText is then copied from actionLabel.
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
        // currentJoystickId is read to refresh currentJoystick, but the map lookup in
        // InitializeFields uses the id from AssignControllerTest instead.
        currentMapCategory = ReInput.mapping.GetMapCategory(currentMapCategoryId);
        currentJoystick = ReInput.controllers.GetJoystick(currentJoystickId);


        IList<Joystick> joysticks = ReInput.players.Players[currentPlayer].controllers.Joysticks;
        // Player indices 0 to 3 refresh only when they have at least one joystick, so a row for a
        // pad-less player keeps its previous label and ids. Higher indices always refresh.
        if (currentPlayer <= 3)
        {
            if (joysticks != null && joysticks.Count > 0)
            {
                InitializeFields(primaryMap, primaryLabel, RemapManagerT.BindState.Primary);
            }
        }
        else
        {
            InitializeFields(primaryMap, primaryLabel, RemapManagerT.BindState.Primary);
        }
    }

    /// <summary>
    /// Returns the first map in currentMapCategoryId for the given type, or null. Types other than
    /// keyboard, joystick and mouse throw NotImplementedException.
    /// </summary>
    private ControllerMap GetControllerMap(ControllerType type)
    {
        int controllerId = 0;
        switch (type)
        {
            case ControllerType.Keyboard:
                // The keyboard lookup always uses player 0, whatever currentPlayer is, and leaves
                // that player in the player field.
                player = ReInput.players.GetPlayer(0);
                currentKeyboard = ReInput.controllers.Keyboard;

                controllerId = currentKeyboard.id;

                break;

            case ControllerType.Joystick:
                player = ReInput.players.GetPlayer(currentPlayer);
                currentJoystick = ReInput.controllers.GetJoystick(currentJoystickId);
                // Yields null when the player owns no joystick or when currentJoystickId does not
                // resolve to one.
                if (player.controllers.joystickCount <= 0)
                    return null;
                if (currentJoystick == null)
                    return null;
                controllerId = currentJoystick.id;

                break;

            // The mouse keeps controllerId 0 and uses whichever player the field holds.
            case ControllerType.Mouse:
                break;
            default:
                throw new System.NotImplementedException();
        }
        return player.controllers.maps.GetFirstMapInCategory(type, controllerId, currentMapCategoryId);


    }

    /// <summary>
    /// Adds and returns an empty map for the controller id and layout when the lookup finds none.
    /// The lookup path ignores controllerId and uses the id GetControllerMap resolves.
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

    private void InitializeFields(ControllerMap map, TextMeshProUGUI label, RemapManagerT.BindState bindState)
    {
        // Refresh can run before Start, so the player is fetched here if it is still unset.
        if(player == null)
        {
            player = ReInput.players.GetPlayer(currentPlayer);
        }
        // Discards the map argument. It reads the first joystick map in the "Default" category for
        // the controller id that AssignControllerTest holds for this player, and hands that map to
        // the manager as currentControllerMap.
        map = player.controllers.maps.GetFirstMapInCategory(ControllerType.Joystick, AssignControllerTest.instance.controllerIds[currentPlayer], "Default");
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
            for(int i = 0; i < maps.Length; i++)
            {
                // A button action uses the first element map. An axis action uses the first one on
                // its own pole, so a Positive row with maps [Negative, Positive] picks index 1.
                if(buttonAction.type == InputActionType.Button)
                {
                    // set the label with the element name
                    label.text = maps[i].elementIdentifierName;
                    SetElementId(bindState, maps[i].id);
                    return;
                }
                else if(maps[i].axisContribution == actionAxisContribution)
                {
                    label.text = maps[i].elementIdentifierName;
                    SetElementId(bindState, maps[i].id);
                    return;
                }
            }

        }

        // Only an axis action whose maps are all on the other pole gets here; it is shown as
        // unbound.
        SetElementId(bindState, -1);
        label.text = "None";
    }

    /// <summary>
    /// Does nothing while the lock is taken. A successful GetLock is returned at once when no
    /// change can be built; otherwise it is still held as RemapStart runs.
    /// </summary>
    public void OnActivateMe(RemapManagerT.BindState bindState)
    {
        if (manager.GetLock())
        {


            RemapManagerT.ElementAssignmentChange change = GetElementAssignmentChange(bindState);

            if (change == null)
            {
                manager.ReturnLock();
                return;
            }
            manager.RemapStart(this, change);
        }
    }

    /// <summary>
    /// -1 marks no alternate binding. Only a SetElementId call with Alt changes it.
    /// </summary>
    private int altControlElementID = -1;

    /// <summary>
    /// Any BindState other than Primary or Alt is ignored.
    /// </summary>
    private void SetElementId(RemapManagerT.BindState bindState, int elementId)
    {
        switch (bindState)
        {
            case RemapManagerT.BindState.Primary:
                primaryControlElementID = elementId;
                break;
            case RemapManagerT.BindState.Alt:
                altControlElementID = elementId;
                break;
        }
    }

    /// <summary>
    /// Removes the slot's element map from map, using the id from the last refresh. Negative ids
    /// are skipped, so an unbound slot changes nothing.
    /// </summary>
    public void Clear(bool isAlt, ControllerMap map)
    {
        int elementMapToDelete = isAlt? altControlElementID : primaryControlElementID;

        if (elementMapToDelete < 0)
            return;

        map.DeleteElementMap(elementMapToDelete);
    }

    /// <summary>
    /// Picks the controller by the manager's current type. For joysticks it takes the first one the
    /// player owns, and for the keyboard the player's keyboard. Any other type, or a player with no
    /// joystick, yields null.
    /// </summary>
    private RemapManagerT.ElementAssignmentChange GetElementAssignmentChange(RemapManagerT.BindState bindState)
    {
        ControllerType controllerType = manager.GetCurrentControllerType();

        Controller controller = null;

        if (controllerType == ControllerType.Joystick)
        {
            foreach (var joystick in ReInput.players.GetPlayer(currentPlayer).controllers.Joysticks)
            {
                controller = joystick;
                break;
            }
        }
        if (controllerType == ControllerType.Keyboard)
        {
            controller = ReInput.players.GetPlayer(currentPlayer).controllers.Keyboard;
        }



        if (controller == null)
            return null;

        // The element id is the stored id for the bind state, so it is -1 for an unbound slot.
        return new RemapManagerT.ElementAssignmentChange(
            currentPlayer,
            controller.id,
            controllerType,
            manager.GetBindMap(bindState),
                /*Is the binding primary?*/ (bindState == RemapManagerT.BindState.Primary)? primaryControlElementID : altControlElementID,
            buttonAction.id,
            actionAxisContribution,
            buttonAction.type,
            assignFullAxis,
            false
            );
    }
}
