/*
 * Builds and runs a keyboard rebinding list for one Rewired player. Initialize spawns one row per
 * user-assignable button action and two rows (positive, then negative) per axis action in the
 * "Default" category, stacking them downward. It then refreshes every row from the player's
 * keyboard map and reloads defaults when nothing is bound. A row starts a remap through
 * RemapStart, whose coroutine waits for a key, writes it into currentControllerMap, clears other
 * rows showing the same key, saves user data and advances the settings screen. GetBindMap supplies
 * the map that every refresh reads, creating an empty one when the player has none.
 */
using System.Collections;
using System.Collections.Generic;
using Rewired;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class RemapManagerKeyboard : MonoBehaviour
{
	private void Awake()
	{
		// The static instance is assigned in Awake, so other scripts can reach it before Start
		// runs; if several exist, the last one to wake is the one stored.
		instance = this;
		ReInput.ControllerConnectedEvent += this.OnControllerConnected;
		ReInput.ControllerDisconnectedEvent += this.OnControllerDisconnected;
	}

	private void Start()
	{
		// With versionIndex 5 the component disables itself before either player field is fetched,
		// so player and rewiredPlayer stay unset.
		if (PlatformScript.instance.versionIndex == 5)
		{
			enabled = false;
			return;
		}
		if (this.pressNewButtonText != null)
		{
			this.pressNewButtonText.text = "";
		}
		this.player = ReInput.players.GetPlayer(0);
		this.rewiredPlayer = InputManager.instance.rewiredPlayer;
	}

	/// <summary>
	/// Points both player fields and currentPlayer at the given index; GetBindMap and later
	/// refreshes use currentPlayer, while rows already spawned keep the currentPlayer they were
	/// given in Initialize.
	/// </summary>
	public void UpdateRewiredPlayer(int newPl)
	{
		this.player = ReInput.players.GetPlayer(newPl);
		this.rewiredPlayer = ReInput.players.GetPlayer(newPl);
		this.currentPlayer = newPl;
	}

	/// <summary>
	/// Fetches the primary map once and hands that same map to every row's Refresh.
	/// </summary>
	private void OnValueChanged(int value)
	{
		ControllerMap bindMap = this.GetBindMap(BindState.Primary);
		for (int i = 0; i < this.bindButtons.Count; i++)
		{
			this.bindButtons[i].Refresh(this.currentPlayer, bindMap);
		}
	}

	/// <summary>
	/// Registered by Initialize for both connect and disconnect events, so row labels are re-read
	/// from the keyboard map whenever a device changes.
	/// </summary>
	private void OnControllerChange(ControllerStatusChangedEventArgs args)
	{
		ControllerMap bindMap = this.GetBindMap(BindState.Primary);
		for (int i = 0; i < this.bindButtons.Count; i++)
		{
			this.bindButtons[i].Refresh(this.currentPlayer, bindMap);
		}
	}

	private void OnDestroy()
	{
		// Removes the OnControllerChange handlers that Initialize adds.
		ReInput.ControllerConnectedEvent -= this.OnControllerChange;
		ReInput.ControllerDisconnectedEvent -= this.OnControllerChange;
	}

	private void OnControllerConnected(ControllerStatusChangedEventArgs args)
	{
	}

	private void OnControllerDisconnected(ControllerStatusChangedEventArgs args)
	{
	}

	/// <summary>
	/// Null entries are skipped, covering rows whose objects were already destroyed; remapIcons is
	/// not touched here.
	/// </summary>
	public void DestroyBindButtons()
	{
		for (int i = 0; i < this.bindButtons.Count; i++)
		{
			if (this.bindButtons[i] != null)
			{
				Object.Destroy(this.bindButtons[i].gameObject);
			}
		}
		this.bindButtons.Clear();
	}

	public void Initialize(int plIndex = 0)
	{
		// currentPlayer must be set before any refresh, because GetBindMap reads it.
		this.currentPlayer = plIndex;
		Debug.Log("Initializing keybaord");
		// Removing before adding keeps exactly one subscription per event even when Initialize
		// runs more than once.
		ReInput.ControllerConnectedEvent -= this.OnControllerChange;
		ReInput.ControllerDisconnectedEvent -= this.OnControllerChange;
		ReInput.ControllerConnectedEvent += this.OnControllerChange;
		ReInput.ControllerDisconnectedEvent += this.OnControllerChange;
		this.initialized = true;
		if (SettingsScript.instance != null)
		{
			SettingsScript.instance.startRemapButton.settingBtnType = SettingsButton.SettingsButtonTypes.keyboardRemap;
			SettingsScript.instance.resetRemapDefault.settingBtnType = SettingsButton.SettingsButtonTypes.resetKeyboardToDefault;
		}
		// The icon font comes from the input type of player slot 0, whatever plIndex is.
		Font iconFont = AssignControllerTest.instance.GetIconFont(AssignControllerTest.instance.playerInputType[0]);
		// Rows from an earlier Initialize are destroyed and both lists emptied before the list is
		// rebuilt.
		for (int i = 0; i < this.bindButtons.Count; i++)
		{
			Object.Destroy(this.bindButtons[i].gameObject);
		}
		this.remapIcons.Clear();
		this.bindButtons.Clear();
		int rowIndex = 0;
		// Each row first subtracts selectableSpacing (25) from startSpawn.y and is then placed
		// there, so the first row sits at y 85, the second at 60, the third at 35.
		this.startSpawn = new Vector2(0f, 110f);
		int selectableIndex = this.selectableStartIndex;
		foreach (InputAction inputAction in ReInput.mapping.UserAssignableActionsInCategory("Default", true))
		{
			if (inputAction.type == InputActionType.Button)
			{
				// The row is spawned with zero scale and then given a localPosition after
				// reparenting, so startSpawn acts as a position relative to buttonParent.
				GameObject myObject = Object.Instantiate(this.bindButtonPrefab.gameObject, this.startSpawn, transform.rotation);
				myObject.transform.SetParent(this.buttonParent.transform);
				myObject.transform.localScale = Vector3.zero;
				this.startSpawn.y = this.startSpawn.y - this.selectableSpacing;
				myObject.transform.localPosition = this.startSpawn;
				// The two-digit suffix follows rowIndex, e.g. row 3 becomes the prefab name plus
				// "03".
				myObject.name = this.bindButtonPrefab.gameObject.name + rowIndex.ToString("00");
				RemapButtonKeyboard myBind = myObject.GetComponent<RemapButtonKeyboard>();
				myBind.myRemapIcon.GetComponent<Text>().font = iconFont;
				myBind.currentPlayer = plIndex;
				// Button actions get a single positive row with the fourth SetUp argument true;
				// axis actions get two rows with false.
				myBind.SetUp(this, inputAction, Pole.Positive, true, selectableIndex, rowIndex);
				this.bindButtons.Add(myBind);
				if (SettingsScript.instance != null)
				{
					SettingsScript.instance.controllerNode.myScalerChildren.Add(myBind.GetComponent<MenuScaler>());
				}
				// selectableIndex grows by 2 per row, while rowIndex grows by 1.
				selectableIndex += 2;
				rowIndex++;
			}
			else if (inputAction.type == InputActionType.Axis)
			{
				// An axis action fills two consecutive rows; starting at rowIndex 2 it uses rows 2
				// and 3 and raises selectableIndex by 4.
				GameObject myObjectPositive = Object.Instantiate(this.bindButtonPrefab.gameObject, this.startSpawn, transform.rotation);
				myObjectPositive.transform.SetParent(this.buttonParent.transform);
				myObjectPositive.transform.localScale = Vector3.zero;
				this.startSpawn.y = this.startSpawn.y - this.selectableSpacing;
				myObjectPositive.transform.localPosition = this.startSpawn;
				myObjectPositive.name = this.bindButtonPrefab.gameObject.name + rowIndex.ToString("00");
				RemapButtonKeyboard myBindPositive = myObjectPositive.GetComponent<RemapButtonKeyboard>();
				myBindPositive.myRemapIcon.GetComponent<Text>().font = iconFont;
				myBindPositive.currentPlayer = plIndex;
				myBindPositive.SetUp(this, inputAction, Pole.Positive, false, selectableIndex, rowIndex);
				this.bindButtons.Add(myBindPositive);
				if (SettingsScript.instance != null)
				{
					SettingsScript.instance.controllerNode.myScalerChildren.Add(myBindPositive.GetComponent<MenuScaler>());
				}
				selectableIndex += 2;
				rowIndex++;
				GameObject myObjectNegative = Object.Instantiate(this.bindButtonPrefab.gameObject, this.startSpawn, transform.rotation);
				myObjectNegative.transform.SetParent(this.buttonParent.transform);
				myObjectNegative.transform.localScale = Vector3.zero;
				this.startSpawn.y = this.startSpawn.y - this.selectableSpacing;
				myObjectNegative.transform.localPosition = this.startSpawn;
				myObjectNegative.name = this.bindButtonPrefab.gameObject.name + rowIndex.ToString("00");
				RemapButtonKeyboard myBindNegative = myObjectNegative.GetComponent<RemapButtonKeyboard>();
				myBindNegative.myRemapIcon.GetComponent<Text>().font = iconFont;
				myBindNegative.currentPlayer = plIndex;
				myBindNegative.SetUp(this, inputAction, Pole.Negative, false, selectableIndex, rowIndex);
				this.bindButtons.Add(myBindNegative);
				if (SettingsScript.instance != null)
				{
					SettingsScript.instance.controllerNode.myScalerChildren.Add(myBindNegative.GetComponent<MenuScaler>());
				}
				selectableIndex += 2;
				rowIndex++;
			}
			// The check runs once per action, so rowIndex skips a number only when the count is
			// exactly 4 afterwards; an axis action that takes the count from 3 to 5 never triggers
			// it.
			if (this.bindButtons.Count == 4)
			{
				rowIndex++;
			}
		}
		// numberOfRows is the final rowIndex minus one, and any skipped number is included.
		this.numberOfRows = rowIndex - 1;
		this.GetBindMap(BindState.Primary);
		for (int j = 0; j < this.bindButtons.Count; j++)
		{
			// Each row is refreshed from the primary map, and its icon is collected into
			// remapIcons in row order.
			this.bindButtons[j].Refresh(this.currentPlayer, this.GetBindMap(BindState.Primary));
			this.remapIcons.Add(this.bindButtons[j].myRemapIcon);
		}
		// noneBound starts true only when rows exist, so an empty list never resets; any row whose
		// label is not "None" clears it.
		bool noneBound = this.bindButtons.Count > 0;
		for (int k = 0; k < this.bindButtons.Count; k++)
		{
			if (this.bindButtons[k].primaryLabel.text != "None")
			{
				noneBound = false;
			}
		}
		// Only a map with no row bound at all is reloaded from the default keyboard maps and saved; a
		// row left unbound by a remap keeps the other custom bindings.
		if (noneBound)
		{
			Debug.LogError("Keyboard: Resetting remap because no button was mapped to anything");
			// After the defaults are loaded and saved, each icon takes its row's new label and
			// redraws.
			this.SetDefault();
			ReInput.userDataStore.Save();
			for (int l = 0; l < this.bindButtons.Count; l++)
			{
				this.bindButtons[l].myRemapIcon.myPrimaryLabel = this.bindButtons[l].primaryLabel.text;
				this.bindButtons[l].myRemapIcon.SetIconAtStart(true);
			}
		}
		this.UpdateIcons(plIndex);
	}

	/// <summary>
	/// Copies every row's label into its icon and redraws all collected icons. It also counts rows
	/// that read "None" while their descriptiveId is Remap_Jump or Remap_UseAbility.
	/// </summary>
	private void UpdateIcons(int plIndex)
	{
		int failsafeAmount = 0;
		for (int i = 0; i < this.bindButtons.Count; i++)
		{
			this.bindButtons[i].myRemapIcon.myPrimaryLabel = this.bindButtons[i].primaryLabel.text;
			if ((this.bindButtons[i].primaryLabel.text == "None" && this.bindButtons[i].descriptiveId == "Remap_Jump") || (this.bindButtons[i].primaryLabel.text == "None" && this.bindButtons[i].descriptiveId == "Remap_UseAbility"))
			{
				failsafeAmount++;
			}
		}
		for (int j = 0; j < this.remapIcons.Count; j++)
		{
			this.remapIcons[j].SetIconAtStart(true);
		}
		// The failsafe fires only at a count of exactly 2, e.g. an unbound jump row plus an
		// unbound ability row; it resets, saves and redraws the rows of RemapManagerT.instance.
		if (failsafeAmount == 2)
		{
			Debug.Log("***Failsafe***");
			RemapManagerT.instance.SetDefault();
			ReInput.userDataStore.Save();
			for (int k = 0; k < RemapManagerT.instance.bindButtons.Count; k++)
			{
				RemapManagerT.instance.bindButtons[k].myRemapIcon.myPrimaryLabel = RemapManagerT.instance.bindButtons[k].primaryLabel.text;
				RemapManagerT.instance.bindButtons[k].myRemapIcon.SetIconAtStart(true);
			}
		}
	}

	public void RemapStart(RemapButtonKeyboard currentButton, ElementAssignmentChange elementAssignmentChange)
	{
		// RemapRoutine sets inputDelay to 0.3 on its first step, replacing this 0.2.
		this.inputDelay = 0.2f;
		StartCoroutine(this.RemapRoutine(currentButton, elementAssignmentChange));
	}

	public IEnumerator RemapRoutine(RemapButtonKeyboard currentButton, ElementAssignmentChange elementAssignmentChange)
	{
		Debug.Log("Nu låste jag input av optionsNavigering");
		this.inputDelay = 0.3f;
		// Five frames pass before the settings screen is flagged insideRemap and the prompt is
		// shown.
		int loops = 0;
		while (loops < 5)
		{
			yield return null;
			loops++;
		}
		SettingsScript.instance.insideRemap = true;
		// The localized prompt is used as a format string, with the action label filling {0}.
		this.pressNewButtonText.text = string.Format(this.pressNewButtonText.GetComponent<LabelLocalization>().translatedText, currentButton.actionLabel.text);
		// The loop ends when polling succeeds or the system player presses Menu Back; after Back,
		// pollingInfo stays unsuccessful and nothing is written.
		while (!elementAssignmentChange.pollingInfo.success)
		{
			if (ReInput.players.SystemPlayer.GetButtonDown("Menu Back"))
			{
				Debug.Log("breakade");
				break;
			}
            Keyboard keyboard = ReInput.players.Players[elementAssignmentChange.playerId].controllers.Keyboard;
            // A key counts only when it is held, is not in pressedButtons, and inputDelay has run
            // out. The delay then resets to 0.3 s and the first keyboard element down is polled
            // into pollingInfo.
            for (int i = 0; i < keyboard.buttonCount; i++)
            {
                if (keyboard.Buttons[i].value && !pressedButtons.Contains(i) && inputDelay <= 0f)
                {
                    inputDelay = 0.3f;
                    latestPressedButton = i;
                    if (elementAssignmentChange.controllerType == ControllerType.Keyboard)
                    {
                        elementAssignmentChange.pollingInfo = ReInput.players.Players[elementAssignmentChange.playerId].controllers.polling.PollControllerForFirstElementDown(ControllerType.Keyboard, elementAssignmentChange.controllerId);
                    }
                }
            }
            currentButton.actionLabel.color = Color.white;
            // Unscaled time lets the delay count down even while the time scale is zero.
            inputDelay -= Time.unscaledDeltaTime;
            yield return null;
		}
		if (elementAssignmentChange.pollingInfo.success)
		{
            // The element is written into currentControllerMap rather than the map stored on the
            // change. Its key index joins pressedButtons, and nothing in this class removes it, so
            // later polls here skip that key.
            elementAssignmentChange.ReplaceOrCreateActionElementMap(currentControllerMap);
            pressedButtons.Add(latestPressedButton);
			currentButton.myRemapIcon.transform.localPosition = currentButton.remapIconStartPos;
		}
		loops = 0;
		while (loops < 5)
		{
			yield return null;
			loops++;
		}
		currentButton.actionLabel.color = Color.white;
		this.pressNewButtonText.text = "";
		// Any other row now showing the same primary label is cleared from currentControllerMap
		// and refreshed, so a key ends up on a single row.
		currentButton.Refresh(currentPlayer, GetBindMap(BindState.Primary));
		for (int h = 0; h < this.bindButtons.Count; h++)
		{
			if (this.bindButtons[h].primaryLabel.text == currentButton.primaryLabel.text && this.bindButtons[h] != currentButton)
			{
				this.bindButtons[h].Clear(false, this.currentControllerMap);
				this.bindButtons[h].Refresh(this.currentPlayer, this.GetBindMap(BindState.Primary));
			}
		}
		Debug.Log("Låste upp optionsNavigering");
		// The lock is released, user data is saved and icons are updated before the settings
		// screen moves on to the next remap.
		SettingsScript.instance.insideRemap = false;
		ReturnLock();
		ReInput.userDataStore.Save();
		this.UpdateIcons(this.currentPlayer);
		SettingsScript.instance.NextKeyboardRemap();
		yield break;
	}

	/// <summary>
	/// Test-and-set: returns true only to the caller that finds the flag free; ReturnLock returns
	/// false when nothing was held.
	/// </summary>
	public bool GetLock()
	{
		if (!this.isLocked)
		{
			this.isLocked = true;
			return true;
		}
		return false;
	}

	public bool ReturnLock()
	{
		if (this.isLocked)
		{
			this.isLocked = false;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Reloads Rewired's default keyboard maps for currentPlayer and refreshes the rows; saving is
	/// left to the caller.
	/// </summary>
	public void SetDefault()
	{
		ReInput.players.Players[this.currentPlayer].controllers.maps.LoadDefaultMaps(this.GetCurrentControllerType());
		ControllerMap bindMap = this.GetBindMap(BindState.Primary);
		for (int i = 0; i < this.bindButtons.Count; i++)
		{
			this.bindButtons[i].Refresh(this.currentPlayer, bindMap);
		}
	}

	public ControllerType GetCurrentControllerType()
	{
		return ControllerType.Keyboard;
	}

	public ControllerMap GetBindMap(BindState state)
	{
		// The lookup uses currentPlayer, the system keyboard id, the category name chosen by
		// BindState and the "Default" layout. When no map exists, an empty one is added and
		// fetched again.
		ControllerMap map = ReInput.players.Players[this.currentPlayer].controllers.maps.GetMap(this.GetCurrentControllerType(), ReInput.controllers.Keyboard.id, this.mapCategories[(int)state], "Default");
		if (map == null)
		{
			ReInput.players.Players[this.currentPlayer].controllers.maps.AddEmptyMap(this.GetCurrentControllerType(), ReInput.controllers.Keyboard.id, this.mapCategories[(int)state], "Default");
			map = ReInput.players.Players[this.currentPlayer].controllers.maps.GetMap(this.GetCurrentControllerType(), ReInput.controllers.Keyboard.id, this.mapCategories[(int)state], "Default");
		}
		return map;
	}

	public Transform buttonParent;

	/// <summary>
	/// Vertical distance between rows, in buttonParent's local units.
	/// </summary>
	private float selectableSpacing = 25f;

	[SerializeField]
	private RemapButtonKeyboard bindButtonPrefab;

	private Player player;

	private int selectableStartIndex;

	private Vector2 startSpawn;

	private float panelEndPosition = 488f;

	public static RemapManagerKeyboard instance;

	private string pressButtonString = "Press a button to map";

	/// <summary>
	/// Indexed by BindState, so Primary gives "Primary" and Alt gives "Alternate"; the order must
	/// match the enum.
	/// </summary>
	private string[] mapCategories = new string[]
	{
		"Primary",
		"Alternate"
	};

	public int arrowInt;

	public List<RemapButtonKeyboard> bindButtons = new List<RemapButtonKeyboard>();

	private List<RemapIcon> remapIcons = new List<RemapIcon>();

	public Image dotImage;

	public TextMeshProUGUI pressNewButtonText;

	/// <summary>
	/// Keyboard button indices already taken by a completed remap; RemapRoutine ignores these keys.
	/// </summary>
	public List<int> pressedButtons = new List<int>();

	private bool subscribed;

	private bool initialized;

	private int lastSelected;

	private int numberOfRows;

	public MainMenu mainMenuGO;

	private int currentPlayer;

	private int currentJoystickId;

	private Joystick currentJoystick;

	private int currentMapCategoryId;

	private InputCategory currentMapCategory;

	private ElementAssignmentChange currentTest;

	/// <summary>
	/// RemapRoutine writes new elements into this map and clears duplicate rows from it.
	/// </summary>
	public ControllerMap currentControllerMap;

	private Player rewiredPlayer;

	/// <summary>
	/// Seconds left before another key press is accepted during a remap.
	/// </summary>
	private float inputDelay;

	private int latestPressedButton;

	private bool isLocked;

	/// <summary>
	/// Carries a pending assignment: RemapRoutine fills pollingInfo, and the change is then turned
	/// into a Rewired ElementAssignment.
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

		public ControllerPollingInfo pollingInfo { get; set; }

		public ModifierKeyFlags modifierKeyFlags { get; set; }

		/// <summary>
		/// Gives Positive unless polling succeeded on an axis element. For axis actions with
		/// assignFullAxis it gives Full; otherwise the polled pole picks Positive or Negative, and
		/// keyboard keys, being non-axis elements, stay Positive.
		/// </summary>
		public AxisRange AssignedAxisRange
		{
			get
			{
				if (!this.pollingInfo.success)
				{
					return AxisRange.Positive;
				}
				ControllerElementType elementType = this.pollingInfo.elementType;
				Pole axisPole = this.pollingInfo.axisPole;
				AxisRange result = AxisRange.Positive;
				if (elementType == ControllerElementType.Axis)
				{
					if (this.actionType == InputActionType.Axis)
					{
						if (this.assignFullAxis)
						{
							result = AxisRange.Full;
						}
						else
						{
							result = ((axisPole == Pole.Positive) ? AxisRange.Positive : AxisRange.Negative);
						}
					}
					else
					{
						result = ((axisPole == Pole.Positive) ? AxisRange.Positive : AxisRange.Negative);
					}
				}
				return result;
			}
		}

		/// <summary>
		/// With keyboard modifiers set, the name is the modifier text, " + ", then the polled
		/// element name.
		/// </summary>
		public string elementName
		{
			get
			{
				if (this.controllerType == ControllerType.Keyboard && this.modifierKeyFlags != ModifierKeyFlags.None)
				{
					return string.Format("{0} + {1}", Keyboard.ModifierKeyFlagsToString(this.modifierKeyFlags), this.pollingInfo.elementIdentifierName);
				}
				return this.pollingInfo.elementIdentifierName;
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
		/// Unlike the other constructor, this one also copies pollingInfo and modifierKeyFlags.
		/// </summary>
		public ElementAssignmentChange(ElementAssignmentChange source)
		{
			this.playerId = source.playerId;
			this.controllerId = source.controllerId;
			this.controllerType = source.controllerType;
			this.controllerMap = source.controllerMap;
			this.actionElementMapId = source.actionElementMapId;
			this.actionId = source.actionId;
			this.actionAxisContribution = source.actionAxisContribution;
			this.actionType = source.actionType;
			this.assignFullAxis = source.assignFullAxis;
			this.invert = source.invert;
			this.pollingInfo = source.pollingInfo;
			this.modifierKeyFlags = source.modifierKeyFlags;
		}

		/// <summary>
		/// The stored map is replaced by the argument before the element is written, so later
		/// conversions refer to that map.
		/// </summary>
		public void ReplaceOrCreateActionElementMap(ControllerMap ctrlMap)
		{
			this.controllerMap = ctrlMap;
			this.controllerMap.ReplaceOrCreateElementMap(this.ToElementAssignment());
		}

		/// <summary>
		/// Reads controllerMap.id, so a map must be set first.
		/// </summary>
		public ElementAssignmentConflictCheck ToElementAssignmentConflictCheck()
		{
			return new ElementAssignmentConflictCheck(this.playerId, this.controllerType, this.controllerId, this.controllerMap.id, this.pollingInfo.elementType, this.pollingInfo.elementIdentifierId, this.AssignedAxisRange, this.pollingInfo.keyboardKey, this.modifierKeyFlags, this.actionId, this.actionAxisContribution, this.invert, this.actionElementMapId);
		}

		public ElementAssignment ToElementAssignment()
		{
			return new ElementAssignment(this.controllerType, this.pollingInfo.elementType, this.pollingInfo.elementIdentifierId, this.AssignedAxisRange, this.pollingInfo.keyboardKey, this.modifierKeyFlags, this.actionId, this.actionAxisContribution, this.invert, this.actionElementMapId);
		}
	}

	/// <summary>
	/// Values index mapCategories in GetBindMap.
	/// </summary>
	public enum BindState
	{
		Primary,
		Alt
	}

	public enum ElementAssignmentChangeType
	{
		Add,
		Replace,
		Remove,
		ReassignOrRemove,
		ConflictCheck
	}
}
