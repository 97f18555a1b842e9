using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Rewired;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// The UI controller for dealing with remapping the input actions
/// </summary>
public class RemapManagerT : MonoBehaviour
{
    [SerializeField] RemapButtonT bindButtonPrefab; // prefab for the Remap Button

    //rewired plater
    private Player player;

    private float selectableSpacing = 25;

    private int selectableStartIndex;
    private Vector2 startSpawn;

    // Bind state enums
    public enum BindState
    {
        Primary,
        Alt
    }
    public int arrowInt;

    //variable we use if we want to text to have a dot next to it when it is pressed
    public Image dotImage;

    private float panelEndPosition = 488f;

    string pressButtonString = "Press a button to map";

    // array of string names for modifier categories
    string[] mapCategories =  {"Primary", "Alternate"};

    #region Public Variables

    //Transform where the buttons spawn
    public Transform buttonParent;
    //static instance of the class
    public static RemapManagerT instance;

    //text that is only UI for controllers, instructs player to push next button in sequence to remap
    public TextMeshProUGUI pressNewButtonText;
    //list of all the buttons on the controller menu
    public List<RemapButtonT> bindButtons = new List<RemapButtonT>();
    //list of remap icons, (which are scripts that hold the sprites that change with different ontrollers that are plugged in)
    private List<RemapIcon> remapIcons = new List<RemapIcon>();
    //list of the joystick buttons that were already pressed while remapping
    public List<int> pressedButtons = new List<int>();

    //index of the player whose controls are being remapped
    public int currentPlayer;
    //map the remapped elements are written to
    public ControllerMap currentControllerMap;

    /// <summary>
    /// A class to track the current assignment change
    /// </summary>
    public class ElementAssignmentChange
    {
        public int playerId { get; private set; }
        public int controllerId { get; private set; }
        public ControllerType controllerType { get; private set; }
        public ControllerMap controllerMap { get; private set; }
        public int actionElementMapId { get; private set; }
        public int actionId { get; private set; }
        public Pole actionAxisContribution { get; private set; }
        public InputActionType actionType { get; private set; }
        public bool assignFullAxis { get; private set; }
        public bool invert { get; private set; }

        public ControllerPollingInfo pollingInfo { get; set; } // this info is ALWAYS returned from polling, even on failure
        public ModifierKeyFlags modifierKeyFlags { get; set; } // this is NOT part of ControllerPollingInfo anymore, we'll get this some other way

        public AxisRange AssignedAxisRange
        {
            get
            {
                // if the polling failed, then just return the default value
                if (!pollingInfo.success) return AxisRange.Positive;

                // get the element from the acquired info
                ControllerElementType cType = pollingInfo.elementType;
                Pole aPole = pollingInfo.axisPole;

                // create the range variable
                AxisRange actionAxisRange = AxisRange.Positive;

                // now let's determine what kind of assignment this is going to be
                // we only have to take into account axis elements
                if (cType == ControllerElementType.Axis)
                {
                    // Worked cases: an axis element on a half-axis action with a negative pole
                    // gives Negative, the same with assignFullAxis gives Full, and any non-axis
                    // element such as a button gives Positive.
                    if (actionType == InputActionType.Axis)
                    {
                        // axis actions can specify two axis element mappings. The polarity of the axis determines what
                        // part of the axis is read.
                        if (assignFullAxis)
                        {
                            actionAxisRange = AxisRange.Full;
                        }
                        else
                        {
                            actionAxisRange = aPole == Pole.Positive ? AxisRange.Positive : AxisRange.Negative;
                        }
                    }
                    else
                    {
                        // button actions use only one full axis element mapping.
                        // the polarity of the axis determines what end of the axis is considered "pressed"
                        // we record the decision in the axis range property.
                        actionAxisRange = aPole == Pole.Positive ? AxisRange.Positive : AxisRange.Negative;
                    }
                }

                // return it
                return actionAxisRange;
            }
        }

        public string elementName
        {
            get
            {
                if (controllerType == ControllerType.Keyboard)
                {
                    // The modifier prefix applies only to keyboard changes; for joysticks the
                    // polled element name is returned as is.
                    if (modifierKeyFlags != ModifierKeyFlags.None)
                    {
                        return string.Format("{0} + {1}", Keyboard.ModifierKeyFlagsToString(modifierKeyFlags), pollingInfo.elementIdentifierName);
                    }
                }
                return pollingInfo.elementIdentifierName;
            }
        }

        public ElementAssignmentChange(int playerId, int controllerId, ControllerType controllerType, ControllerMap controllerMap, int actionElementMapId, int actionId, Pole actionAxisContribution, InputActionType actionType, bool assignFullAxis, bool invert)
        {
            this.playerId = playerId;
            this.controllerId = controllerId;
            this.controllerType = controllerType;
            this.controllerMap = controllerMap;
            this.actionElementMapId = actionElementMapId;
            this.actionId = actionId;
            this.actionAxisContribution = actionAxisContribution;
            this.actionType = actionType;
            this.assignFullAxis = assignFullAxis;
            this.invert = invert;
        }

        /// <summary>
        /// Copies field values, including the polling result and modifier flags; the map reference
        /// is shared, not duplicated.
        /// </summary>
        public ElementAssignmentChange(ElementAssignmentChange source)
        {
            playerId = source.playerId;
            controllerId = source.controllerId;
            controllerType = source.controllerType;
            controllerMap = source.controllerMap;
            actionElementMapId = source.actionElementMapId;
            actionId = source.actionId;
            actionAxisContribution = source.actionAxisContribution;
            actionType = source.actionType;
            assignFullAxis = source.assignFullAxis;
            invert = source.invert;

            pollingInfo = source.pollingInfo;
            modifierKeyFlags = source.modifierKeyFlags;
        }

        /// <summary>
        /// The change keeps a reference to the passed map, so later conflict checks use that map's
        /// id.
        /// </summary>
        public void ReplaceOrCreateActionElementMap(ControllerMap ctrlMap)
        {
            controllerMap = ctrlMap;
            controllerMap.ReplaceOrCreateElementMap(ToElementAssignment());
        }

        /// <summary>
        /// Needs controllerMap set, through the constructor or ReplaceOrCreateActionElementMap,
        /// because its id is read here.
        /// </summary>
        public ElementAssignmentConflictCheck ToElementAssignmentConflictCheck()
        {
            return new ElementAssignmentConflictCheck(
                playerId,
                controllerType,
                controllerId,
                controllerMap.id,
                pollingInfo.elementType,
                pollingInfo.elementIdentifierId,
                AssignedAxisRange,
                pollingInfo.keyboardKey,
                modifierKeyFlags,
                actionId,
                actionAxisContribution,
                invert,
                actionElementMapId
            );
        }

        public ElementAssignment ToElementAssignment()
        {
            return new ElementAssignment(
                controllerType,
                pollingInfo.elementType,
                pollingInfo.elementIdentifierId,
                AssignedAxisRange,
                pollingInfo.keyboardKey,
                modifierKeyFlags,
                actionId,
                actionAxisContribution,
                invert,
                actionElementMapId
            );
        }
    }

    // ElementAssignmentChange Types
    public enum ElementAssignmentChangeType
    {
        Add, // add or replace, but conflict check and prebind but warn about replacement
        Replace, // replace, if conflict, remove conflicts without warning (still does conflict check to get updated sensitivity settings)
        Remove, // remove all elements that match
        ReassignOrRemove, // combines Replace and Remove, if you are reassigning a key, but that causes a conflict, it removes all the conflicts
        ConflictCheck // doesn't change any data, just displays a message if there are conflicts
    }

    #endregion

    #region Private Variables

    //bool flag to make sure there is not duplicate listings in Start and Initialize
    private bool subscribed = false;
    //bool flag to initialize maps on controller for player
    private bool initialized = false;

    // Lastly selected selectable
    private int lastSelected = -1;

    // Number of rows in the BindMenu
    private int numberOfRows;

    // containing canvas
    public MainMenu mainMenuGO;

    private int currentJoystickId;
    private Joystick currentJoystick;
    private int currentMapCategoryId;
    private InputCategory currentMapCategory;
    private ElementAssignmentChange currentTest;
    private RemapButtonT myCurrentButton;
    private ElementAssignmentChange myCurrentElementChange;
    private Player rewiredPlayer;

    //delay before a new button press is accepted while remapping
    private float inputDelay;
    //the last joystick button index that was pressed while remapping
    private int latestPressedButton;
    //current value of the lock
    private bool isLocked;

    #endregion

    #region System Functions
    private void Awake()
    {
        // Awake sets the static instance, so the last manager to wake is the one reached through
        // instance.
        instance = this;
        // Subscribe to events
        ReInput.ControllerConnectedEvent += OnControllerConnected;
        ReInput.ControllerDisconnectedEvent += OnControllerDisconnected;
    }

    void Start()
    {
        if(pressNewButtonText != null)
        {
            pressNewButtonText.text = "";
        }
        player = ReInput.players.GetPlayer(0);

        rewiredPlayer = InputManager.instance.rewiredPlayer;
    }
    public void UpdateRewiredPlayer(int newPl)
    {
        // Both player fields point at the same index after this, while Start sets them from two
        // different sources.
        player = ReInput.players.GetPlayer(newPl);
        rewiredPlayer = ReInput.players.GetPlayer(newPl);
        currentPlayer = newPl;
    }

    /// <summary>
    /// The value argument is not read; every entry is refreshed from the primary map.
    /// </summary>
    void OnValueChanged(int value)
    {
        ControllerMap controllerMap = GetBindMap(BindState.Primary);

        //we have all the buttons that exist right now in theis list, bind buttons
        for (int i = 0; i < bindButtons.Count; i++)
        {
            //we run this function to set the images/enabled status of this button based on which controller is active
            bindButtons[i].Refresh(currentPlayer, controllerMap);
        }
    }

    void OnDestroy()
    {
        ReInput.ControllerConnectedEvent -= OnControllerChange;
        ReInput.ControllerDisconnectedEvent -= OnControllerChange;
    }

    void OnControllerChange(ControllerStatusChangedEventArgs args)
    {
        ControllerMap controllerMap = GetBindMap(BindState.Primary);

        for (int i = 0; i < bindButtons.Count; i++)
        {
            bindButtons[i].Refresh(currentPlayer, controllerMap);
        }
    }

    public void DestroyBindButtons()
    {
        //iterate through all bind buttons that are in the list
        for (int i = 0; i < bindButtons.Count; i++)
        {
            //if one exists
            if (bindButtons[i] != null)
            {
                //destory it
                Destroy(bindButtons[i].gameObject);
            }
        }
        //after they are all destroyed, clear the list of buttons so we can repopulate it
        bindButtons.Clear();
    }
    #endregion

    #region Event Functions
    /// <summary>
    /// The icon loop copies labels before OnValueChanged refreshes them, so the first pass uses the
    /// labels from before the controller change and the second pass picks up the refreshed ones.
    /// </summary>
    private void OnControllerConnected(ControllerStatusChangedEventArgs args)
    {
        Debug.LogError("A controller was connected! Name = " + args.name + " Id = " + args.controllerId + " Type = " + args.controllerType);
        PlatformScript.instance.GetFont(args.name);
        //loop twice so the remap icons that are set to false right away still iterate
        for (int i = 0; i < 2; i++)
        {
            //iterate through all the bindbuttons we have
            for (int j = 0; j < bindButtons.Count; j++)
            {
                //then we set the remap icons to static images instead of ones that respond dynamically
                bindButtons[j].myRemapIcon.myPrimaryLabel = bindButtons[j].primaryLabel.text;
                bindButtons[j].myRemapIcon.SetIconAtStart(false);
            }

            //and this will refresh them with whayever keyboard/controller we currently have plugged in
            OnValueChanged(0);
        }
    }

    private void OnControllerDisconnected(ControllerStatusChangedEventArgs args)
    {
        Debug.LogError("A controller was disconnected! Name = " + args.name + " Id = " + args.controllerId + " Type = " + args.controllerType);
    }
    #endregion
    #region Button Setup

    public void Initialize(int plIndex = 0)
    {
        if (pressNewButtonText != null)
        {
            pressNewButtonText.text = "";
        }
        
        currentPlayer = plIndex;

        Debug.LogError("initilizing conrtoll for player " + plIndex);

        ReInput.ControllerConnectedEvent -= OnControllerChange;
        ReInput.ControllerDisconnectedEvent -= OnControllerChange;
        ReInput.ControllerConnectedEvent += OnControllerChange;
        ReInput.ControllerDisconnectedEvent += OnControllerChange;

        initialized = true;

        //point the settings buttons at the controller remapping
        if (SettingsScript.instance != null)
        {
            SettingsScript.instance.startRemapButton.settingBtnType = SettingsButton.SettingsButtonTypes.controllerRemap;
            SettingsScript.instance.resetRemapDefault.settingBtnType = SettingsButton.SettingsButtonTypes.resetControllerToDefault;
        }

        //initilize the open font we use for controllers
        Font myIconFont = AssignControllerTest.instance.GetIconFont(AssignControllerTest.instance.playerInputType[plIndex]);
        int rowIndex;
        bool noneBound;
        
        //destroy all children of this component
        for (int i = 0; i < bindButtons.Count; i++)
        {
            if (bindButtons[i] != null)
            {
                Destroy(bindButtons[i].gameObject);
            }
        }
        // Cleared together with the buttons so remapIcons holds only the icons of the entries
        // created below.
        remapIcons.Clear();
        //clear the list of binds
        bindButtons.Clear();
        //counter used to number the buttons
        rowIndex = 0;
        //We are going to iterate through every action that we have, all the key/controller mappings,
        //and we are going to instantiate buttons for all of them
        //they will have their own complicated positions based on their index
        startSpawn = new Vector2(0, 110f);

        //set the current value of this index
        int selectableIndex = selectableStartIndex;

        //iterate through all the user assignable Controller actions in Default Category, action category 0
        //regular buttons
        foreach (InputAction action in ReInput.mapping.UserAssignableActionsInCategory("Default", true))
        {
            //we set up two buttons for one axis, a positive and negative, so only set up a single button for buttons
            if (action.type == InputActionType.Button)
            {
                //create a GameObject to hold the controll UI, based on the "bindButtonPrefab" which is a editor variable
                GameObject myObject = Instantiate(bindButtonPrefab.gameObject, startSpawn, transform.rotation);
                
                //get ahold of the RebindButton script on the Prefab
                RemapButtonT myBind = myObject.GetComponent<RemapButtonT>();
                //the icon prefab has the font on it, so set this based on the plugged ion controller (if its on controller)
                myBind.myRemapIcon.GetComponent<Text>().font = myIconFont;
                //set this icon as child of the buttonPanel, the panel that holds all the buttons and has the scrollrect component
                myObject.transform.SetParent(buttonParent.transform);
                //sive thwe size to 0 so it pops out
                myObject.transform.localScale = Vector3.zero;
                myBind.currentPlayer = plIndex;
                //decrement the start of where we are offsetting the buttons, putting each button in its place
                startSpawn.y -= selectableSpacing;
                //move the button to where it belongs relatice to it parrent
                myObject.transform.localPosition = new Vector3(startSpawn.x, startSpawn.y, 0);

                //make sure its named uniquely
                myObject.name = bindButtonPrefab.gameObject.name + rowIndex.ToString("00");

                //setup the properties of this button, its parameters are this current input remapper, the input action of the button,
                // the pole, and if its a button
                myBind.SetUp(this, action, Pole.Positive, true, selectableIndex, rowIndex);

                // bindButtons keeps creation order, which is the order the duplicate check and
                // GetPrimaryName search.
                bindButtons.Add(myBind);
                if (SettingsScript.instance != null)
                {
                    SettingsScript.instance.controllerNode.myScalerChildren.Add(myBind.GetComponent<MenuScaler>());
                }
                // Indexes step by two per entry, so the entry at position k gets
                // selectableStartIndex + 2k.
                selectableIndex += 2;
                rowIndex++;

            }
            //if its a joystick axis, we know its the thumbstick, and it will have a positive and neg verison, where xbox
            //buttons don't
            else if (action.type == InputActionType.Axis)
            {
                //create two GameObjects, both that house this input action, the thumbstick, one has a "positive" and one has a
                //"negative", meaning that it will remap positive to button and negative to a button.
                // so [AL]        positive becomes right,            negtaive becomes left
                //   [AL]         positive becomes down,             negative becomes up
                GameObject myObjectPositive = Instantiate(bindButtonPrefab.gameObject, startSpawn, transform.rotation);

                // Each axis action gets two entries, one per pole, placed one row apart.
                myObjectPositive.transform.SetParent(buttonParent.transform);
                myObjectPositive.transform.localScale = Vector3.zero;
                startSpawn.y -= selectableSpacing;
                myObjectPositive.transform.localPosition = new Vector3(startSpawn.x, startSpawn.y, 0);
                myObjectPositive.name = bindButtonPrefab.gameObject.name + rowIndex.ToString("00");

                RemapButtonT myBindPositive = myObjectPositive.GetComponent<RemapButtonT>();
                myBindPositive.myRemapIcon.GetComponent<Text>().font = myIconFont;
                myBindPositive.currentPlayer = plIndex;
                myBindPositive.SetUp(this, action, Pole.Positive, false, selectableIndex, rowIndex);

                bindButtons.Add(myBindPositive);
                if (SettingsScript.instance != null)
                {
                    SettingsScript.instance.controllerNode.myScalerChildren.Add(myBindPositive.GetComponent<MenuScaler>());
                }
                selectableIndex += 2;
                rowIndex++;

                GameObject myObjectNegative = Instantiate(bindButtonPrefab.gameObject, startSpawn, transform.rotation);

                myObjectNegative.transform.SetParent(buttonParent.transform);
                myObjectNegative.transform.localScale = Vector3.zero;
                startSpawn.y -= selectableSpacing;
                myObjectNegative.transform.localPosition = new Vector3(startSpawn.x, startSpawn.y, 0);
                
                myObjectNegative.name = bindButtonPrefab.gameObject.name + rowIndex.ToString("00");

                RemapButtonT myBindNegative = myObjectNegative.GetComponent<RemapButtonT>();
                myBindNegative.myRemapIcon.GetComponent<Text>().font = myIconFont;
                myBindNegative.currentPlayer = plIndex;
                myBindNegative.SetUp(this, action, Pole.Negative, false, selectableIndex, rowIndex);
                
                bindButtons.Add(myBindNegative);
                if (SettingsScript.instance != null)
                {
                    SettingsScript.instance.controllerNode.myScalerChildren.Add(myBindNegative.GetComponent<MenuScaler>());
                }
                selectableIndex += 2;
                rowIndex++;
            }
            //if the current button count is 4, increment
            if (bindButtons.Count == 4)
            {
                rowIndex++;
            }
        }

        // Includes any skipped counter value; with no user-assignable actions this is -1.
        numberOfRows = rowIndex - 1;
        //get the primary controller
        GetBindMap(BindState.Primary);

        //for all the buttons that exist
        for (int i = 0; i < bindButtons.Count; i++)
        {
            //run the refresh funciton for all buttons which make sure the correct icons are set
            bindButtons[i].Refresh(currentPlayer, GetBindMap(BindState.Primary));
            //and add its icon to the array of icons on this component
            remapIcons.Add(bindButtons[i].myRemapIcon);
        }

        //check if none of the buttons has a binding
        noneBound = bindButtons.Count > 0;
        // Only when no entry is bound are the bindings of this controller type reset to defaults;
        // an entry left unbound by a remap keeps the other custom assignments.
        for (int i = 0; i < bindButtons.Count; i++)
        {
            if (bindButtons[i].primaryLabel.text != "None")
            {
                noneBound = false;
            }
        }

        //if so, go back to the default maps and save them
        if (noneBound)
        {
            // SetDefault refreshes the labels, so the icon loop below copies the default names.
            SetDefault();
            ReInput.userDataStore.Save();
            for (int i = 0; i < bindButtons.Count; i++)
            {
                bindButtons[i].myRemapIcon.myPrimaryLabel = bindButtons[i].primaryLabel.text;
                bindButtons[i].myRemapIcon.SetIconAtStart(false);
            }
        }

        //now we are setting up the icons, so make sure if the save file was created with these buttons/keys
        UpdateIcons(plIndex);

    }
    #endregion

    #region remapping

    public void RemapStart(RemapButtonT currentButton, ElementAssignmentChange elementAssignmentChange)
    {
        inputDelay = 0.2f;
        StartCoroutine(RemapRoutine(currentButton, elementAssignmentChange));
    }

    //RemappingTest scirpt
    public IEnumerator RemapRoutine(RemapButtonT currentButton, ElementAssignmentChange elementAssignmentChange)
    {
        //the delay at the beginning when you select a button so the initial a doesn't map
        inputDelay = 0.3f;
        //wait five frames
        for (int i = 0; i < 5; i++)
        {
            yield return null;
        }

        // Stays true from here until the cleanup after the second wait, including when the remap
        // is cancelled.
        SettingsScript.instance.insideRemap = true;

        //set the text to Press New Button for [Action]
        pressNewButtonText.text = string.Format(pressNewButtonText.GetComponent<LabelLocalization>().translatedText, currentButton.actionLabel.text);
        //this keeps looping until we have a successfull button press via elementAssignmentChange.pollingInfo.success
        Controller controller;

        // A successful poll is the only normal way out. "Menu Back" breaks with success still
        // false, so nothing is applied below, but the label reset, duplicate clearing, save and
        // NextRemap still run.
        while (!elementAssignmentChange.pollingInfo.success)
        {
            if (ReInput.players.SystemPlayer.GetButtonDown("Menu Back"))
            {
                Debug.Log("breakade");
                break;
            }

            // Reads the controller the change is for: the player's joystick, or the keyboard.
            controller = ReInput.controllers.GetController(elementAssignmentChange.controllerType, elementAssignmentChange.controllerId);

            for (int j = 0; j < controller.buttonCount; j++){

                // A button index already in pressedButtons is skipped, and nothing in this class
                // removes entries, so each physical button is taken once for as long as the list
                // holds it. inputDelay gates acceptance: 0.3 s after the routine starts, 0.2 s
                // after each accepted press.
                if(controller.Buttons[j].value == true && pressedButtons.Contains(j) == false && inputDelay <= 0)
                {
                    Debug.Log("didn't have button " + j + " so I added it");
                    inputDelay = 0.2f;
                    latestPressedButton = j;
                    //Add the pollingInfo to the element assignment?
                    //Create a new poller and touch a button
                    elementAssignmentChange.pollingInfo = ReInput.players.Players[elementAssignmentChange.playerId].controllers.polling.PollControllerForFirstElementDown(elementAssignmentChange.controllerType, elementAssignmentChange.controllerId);
                }
                
            }
            currentButton.actionLabel.color = Color.white;
            //get rid of delay
            inputDelay -= Time.unscaledDeltaTime;
            //wait until we get input
            yield return null;
        }
        // False only when the loop was left through "Menu Back".
        if (elementAssignmentChange.pollingInfo.success)
        {
            inputDelay = 0.2f;
            //apply the button press to the map
            elementAssignmentChange.ReplaceOrCreateActionElementMap(currentControllerMap);
            // Recorded so the same physical button is ignored by the next remap in the sequence.
            pressedButtons.Add(latestPressedButton);
            currentButton.myRemapIcon.transform.localPosition = currentButton.remapIconStartPos;
        }
        //wait 5 more frames afterwards to make sure the button press doesn't map twice
        for (int i = 0; i < 5; i++)
        {
            yield return null;
        }

        currentButton.actionLabel.color = Color.white;
        pressNewButtonText.text = "";

        //call the buttons initialize function so it shows the new button match
        currentButton.Refresh(currentPlayer, GetBindMap(BindState.Primary));
        //clear any other button that has the same binding as the one we just changed
        for (int i = 0; i < bindButtons.Count; i++)
        {
            // Conflicts are found by comparing label text, so any other entry showing the same
            // binding name is cleared, leaving the new binding on one entry only.
            if (bindButtons[i].primaryLabel.text == currentButton.primaryLabel.text && bindButtons[i] != currentButton)
            {
                bindButtons[i].Clear(false, currentControllerMap);
                bindButtons[i].Refresh(currentPlayer, GetBindMap(BindState.Primary));
            }
        }

        //flag to say we are done remapping
        SettingsScript.instance.insideRemap = false;
        // The result is ignored; releasing a lock that is not held just returns false.
        ReturnLock();

        //save the input fle immediately
        ReInput.userDataStore.Save();

        UpdateIcons(currentPlayer);

        //queue up next button
        SettingsScript.instance.NextRemap();
    }

    private void UpdateIcons(int plIndex)
    {
        int failsafeAmount = 0;
        for (int i = 0; i < bindButtons.Count; i++)
        {
            bindButtons[i].myRemapIcon.myPrimaryLabel = bindButtons[i].primaryLabel.text;

            // && binds tighter than ||, so an entry is counted only when it is unbound and is
            // either the jump entry or the use-ability entry.
            if(bindButtons[i].primaryLabel.text == "None" && bindButtons[i].descriptiveId == "Remap_Jump" ||
                bindButtons[i].primaryLabel.text == "None" && bindButtons[i].descriptiveId == "Remap_UseAbility")
            {
                failsafeAmount += 1;
            }
        }

        //for all the remap icons
        for (int i = 0; i < remapIcons.Count; i++)
        {
            //refresh them/set them up
            remapIcons[i].SetIconAtStart(false);
        }

        // The reset runs only when both of those entries are unbound at once; one of them alone
        // showing "None" leaves the bindings as they are.
        if(failsafeAmount == 2)
        {
            Debug.Log("***Failsafe***");
            // Saved straight away so the restored defaults are what the store holds from now on.
            instance.SetDefault();
            //save above all else
            ReInput.userDataStore.Save();


            //now loop through the remaps and set the remap text
            for (int i = 0; i < instance.bindButtons.Count; i++)
            {
                instance.bindButtons[i].myRemapIcon.myPrimaryLabel = instance.bindButtons[i].primaryLabel.text;
                instance.bindButtons[i].myRemapIcon.SetIconAtStart(false);
                
            }
        }
    }

    //get lock and return lock for thee use case
    public bool GetLock()
    {
        // Returns true only to the caller that switches the lock from free to held; later callers
        // get false until ReturnLock.
        if (isLocked == false)
        {
            isLocked = true;
            return true;
        }
        else
        {
            return false;
        }
    }
    public bool ReturnLock()
    {
        if (isLocked == true)
        {
            isLocked = false;
            return true;
        }
        else
        {
            return false;
        }
    }

    //uses the current bind value to see what you pressed for reassigning, check this claasses blue reassign button
    public string GetPrimaryName(string actionLabelText)
    {
        // Matches on the displayed action label and the first match wins; an unknown label is
        // returned unchanged.
        for (int k = 0; k < bindButtons.Count; k++)
        {
            
            if (actionLabelText == bindButtons[k].actionLabel.text)
            {
                return bindButtons[k].primaryLabel.text;
            }
        }
        return actionLabelText;
    }

    public void RefreshButtons()
    {
        Debug.Log("Refreshing buttons");
    }


    public void SetDefault()
    {
        //load the default maps for the current controller type
        ReInput.players.Players[currentPlayer].controllers.maps.LoadDefaultMaps(GetCurrentControllerType());
        // The map is fetched after LoadDefaultMaps so the buttons refresh from the freshly loaded
        // defaults.
        ControllerMap controllerMap = GetBindMap(BindState.Primary);
        //resreshes all the bind button
        for (int i = 0; i < bindButtons.Count; i++)
        {
            //refrshes all the bind buttons with the input of the new primary buttons assigned
            bindButtons[i].Refresh(currentPlayer, controllerMap);
        }
    }

    /// <summary>
    /// players from index 4 on use the keyboard, the others use joysticks
    /// </summary>
    /// <returns></returns>
    public ControllerType GetCurrentControllerType()
    {
        // Players 0 to 3 map joysticks and 4 and above map the keyboard; this choice also decides
        // which maps GetBindMap and SetDefault touch.
        if (currentPlayer >= 4)
        {
            return ControllerType.Keyboard;
        }
        return ControllerType.Joystick;
    }
    
    /// <summary>
    /// gets a copy of the maps
    /// </summary>
    /// <param name="state"></param>
    /// <returns></returns>
    public ControllerMap GetBindMap(BindState state)
    {
        //make a map to reassign to the player
        // the mapCategories[(int)state] will either be "Primary" or "Alternate", primary is bind state 0, alt is bind state 1
        ControllerMap controllerMap = ReInput.players.Players[currentPlayer].controllers.maps.GetMap(GetCurrentControllerType(), currentPlayer, mapCategories[(int)state], "Default");

        //if it doesn't exist, make one and reassign
        if (controllerMap == null)
        {
            ReInput.players.Players[currentPlayer].controllers.maps.AddEmptyMap(GetCurrentControllerType(), currentPlayer, mapCategories[(int)state], "Default");
            controllerMap = ReInput.players.Players[currentPlayer].controllers.maps.GetMap(GetCurrentControllerType(), currentPlayer, mapCategories[(int)state], "Default");
        }

        return controllerMap;
    }
    #endregion
}
