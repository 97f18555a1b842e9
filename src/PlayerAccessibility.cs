using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Places controller-button prompts around this player's character on the shared canvas, follows it
/// every frame, and applies the saved slow-motion setting. Assumes PlayerMovement on the same
/// object and the singleton managers already exist at Start.
/// </summary>
public class PlayerAccessibility : MonoBehaviour
{
	private void Start()
	{
		this.plIndex = base.GetComponent<PlayerMovement>().playerId;
		this.myCam = Camera.main;
		this.myCanvas = LevelManager.instance.realCanvas.GetComponent<Canvas>();
		this.UpdateIcons();
	}

	public void UpdateIcons()
	{
		// Prompts from an earlier call are destroyed first so that repeated calls do not stack
		// duplicates on the canvas.
		for (int i = 0; i < this.spawnedUiButtons.Count; i++)
		{
			UnityEngine.Object.Destroy(this.spawnedUiButtons[i].gameObject);
		}
		this.spawnedUiButtons.Clear();
		for (int j = 0; j < CosmeticHolder.instance.uiSprites.Count; j++)
		{
			// The index j is used both in the cosmetic sprite list and in uiVersions, so the two
			// lists must stay in the same order and uiVersions must be at least as long.
			if (CosmeticHolder.instance.uiSprites[j].itemId == SaveManager.instance.outfitDatas[this.plIndex].plUi)
			{
				this.uiIndex = j;
				for (int k = 0; k < this.uiVersions[j].uiButtonsToSpawn.Count; k++)
				{
					GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.uiVersions[j].uiButtonsToSpawn[k], base.transform.position, Quaternion.identity);
					gameObject.transform.SetParent(this.myCanvas.transform);
					gameObject.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
					this.spawnedUiButtons.Add(gameObject);
					// buttonIdList is read by the same index k as the spawned prompts, so it needs
					// at least as many entries as the longest uiButtonsToSpawn list.
					this.SetupText(gameObject, this.buttonIdList[k]);
					// Putting each prompt first among the canvas children makes it draw behind the
					// other canvas UI.
					gameObject.transform.SetAsFirstSibling();
				}
			}
		}
	}

	public void SetLbIcon(bool instantSwap)
	{
		// Switches the saved rotate-along flag between 0 and 1 and picks the matching mode icon.
		// Any value other than 1 is treated as 0 and becomes 1.
		if (SystemSaveSettings.instance.plRotBtnAlong[this.plIndex] == 1)
		{
			SystemSaveSettings.instance.plRotBtnAlong[this.plIndex] = 0;
			LevelManager.instance.targetIcon = LevelManager.instance.staticIcon;
		}
		else
		{
			SystemSaveSettings.instance.plRotBtnAlong[this.plIndex] = 1;
			LevelManager.instance.targetIcon = LevelManager.instance.rotIcon;
		}
		base.GetComponent<PlayerMovement>().ResetButtonPositions();
		// Unless instantSwap is set, a LevelManager coroutine handles the change and the sprite is
		// not assigned here.
		if (!instantSwap)
		{
			base.StartCoroutine(LevelManager.instance.ChangedLbMode());
			return;
		}
		LevelManager.instance.lbMode.sprite = LevelManager.instance.targetIcon;
	}

	/// <summary>
	/// Sets the mode icon to match the saved flag without changing it. Here, unlike in SetLbIcon,
	/// any value other than 0 selects the rotating icon.
	/// </summary>
	public void CheckIcons()
	{
		if (SystemSaveSettings.instance.plRotBtnAlong[this.plIndex] == 0)
		{
			LevelManager.instance.targetIcon = LevelManager.instance.staticIcon;
		}
		else
		{
			LevelManager.instance.targetIcon = LevelManager.instance.rotIcon;
		}
		LevelManager.instance.lbMode.sprite = LevelManager.instance.targetIcon;
	}

	private void Update()
	{
		// The time scale is only set while no player assignment, pause or screenshot mode is
		// active, so those modes keep control of it. Any gameSpeed value other than 0 to -3 leaves
		// the current scale unchanged.
		if (AssignControllerTest.instance.currentPlayerAssigning == 1 && !PauseManager.instance.pauseActive && !LevelManager.instance.inScreenshotMode)
		{
			if (SystemSaveSettings.instance.gameSpeed == 0)
			{
				Time.timeScale = 1f;
			}
			if (SystemSaveSettings.instance.gameSpeed == -1)
			{
				Time.timeScale = 0.9f;
			}
			if (SystemSaveSettings.instance.gameSpeed == -2)
			{
				Time.timeScale = 0.8f;
			}
			if (SystemSaveSettings.instance.gameSpeed == -3)
			{
				Time.timeScale = 0.7f;
			}
		}
		if (base.GetComponent<PlayerMovement>().rewiredPlayer.GetButtonDown(base.GetComponent<PlayerMovement>().lbButtonInt) && SystemSaveSettings.instance.hotSwap == 1 && !PauseManager.instance.pauseActive && LevelManager.instance.allowedToSwap)
		{
			this.SetLbIcon(false);
		}
	}

	private void SetupText(GameObject gameObj, string buttId)
	{
		if (AssignControllerTest.instance != null)
		{
			gameObj.GetComponent<Text>().font = AssignControllerTest.instance.GetIconFont(AssignControllerTest.instance.playerInputType[this.plIndex]);
		}
		else
		{
			gameObj.GetComponent<Text>().font = PlatformScript.instance.xboxFont;
		}
		if (buttId == "aButton")
		{
			gameObj.GetComponent<Text>().text = "Ⓐ";
			if (AssignControllerTest.instance != null)
			{
				gameObj.GetComponent<Text>().text = AssignControllerTest.instance.plIcons[this.plIndex].iconStrings[0];
				// For these input types the code forces a fixed glyph or sets the colour, which
				// takes priority over the per-player icon string.
				if (AssignControllerTest.instance.playerInputType[this.plIndex] == "00000000-0000-0000-0000-000000000000")
				{
					gameObj.GetComponent<Text>().text = "Ⓐ";
				}
				if (AssignControllerTest.instance.playerInputType[this.plIndex] == "ae4830f9-63db-4d4c-90b3-1beb46ecaf49")
				{
					gameObj.GetComponent<Text>().color = this.keyboardLegColors[0];
				}
			}
		}
		if (buttId == "bButton")
		{
			gameObj.GetComponent<Text>().text = "Ⓑ";
			if (AssignControllerTest.instance != null)
			{
				gameObj.GetComponent<Text>().text = AssignControllerTest.instance.plIcons[this.plIndex].iconStrings[1];
				if (AssignControllerTest.instance.playerInputType[this.plIndex] == "00000000-0000-0000-0000-000000000000")
				{
					gameObj.GetComponent<Text>().text = "Ⓑ";
				}
				if (AssignControllerTest.instance.playerInputType[this.plIndex] == "ae4830f9-63db-4d4c-90b3-1beb46ecaf49")
				{
					gameObj.GetComponent<Text>().color = this.keyboardLegColors[1];
				}
			}
		}
		if (buttId == "xButton")
		{
			gameObj.GetComponent<Text>().text = "Ⓓ";
			if (AssignControllerTest.instance != null)
			{
				gameObj.GetComponent<Text>().text = AssignControllerTest.instance.plIcons[this.plIndex].iconStrings[2];
				if (AssignControllerTest.instance.playerInputType[this.plIndex] == "00000000-0000-0000-0000-000000000000")
				{
					gameObj.GetComponent<Text>().text = "Ⓓ";
				}
				if (AssignControllerTest.instance.playerInputType[this.plIndex] == "ae4830f9-63db-4d4c-90b3-1beb46ecaf49")
				{
					// The x and y buttons read keyboardLegColors at indices 3 and 2, so this list
					// is not in button order.
					gameObj.GetComponent<Text>().color = this.keyboardLegColors[3];
				}
			}
		}
		if (buttId == "yButton")
		{
			gameObj.GetComponent<Text>().text = "Ⓒ";
			if (AssignControllerTest.instance != null)
			{
				gameObj.GetComponent<Text>().text = AssignControllerTest.instance.plIcons[this.plIndex].iconStrings[3];
				if (AssignControllerTest.instance.playerInputType[this.plIndex] == "00000000-0000-0000-0000-000000000000")
				{
					gameObj.GetComponent<Text>().text = "Ⓒ";
				}
				if (AssignControllerTest.instance.playerInputType[this.plIndex] == "ae4830f9-63db-4d4c-90b3-1beb46ecaf49")
				{
					gameObj.GetComponent<Text>().color = this.keyboardLegColors[2];
				}
			}
		}
	}

	private void SwitchController(Text tObj, string btnId)
	{
		if (AssignControllerTest.instance.playerInputType[this.plIndex] == "605dc720-1b38-473d-a459-67d5857aa6ea")
		{
			if (btnId == "aButton")
			{
				tObj.text = "Ⓐ";
			}
			if (btnId == "bButton")
			{
				tObj.text = "Ⓓ";
			}
			if (btnId == "xButton")
			{
				tObj.text = "Ⓑ";
			}
			if (btnId == "yButton")
			{
				tObj.text = "Ⓒ";
				return;
			}
		}
		else if (AssignControllerTest.instance.playerInputType[this.plIndex] == "3eb01142-da0e-4a86-8ae8-a15c2b1f2a04")
		{
			if (btnId == "aButton")
			{
				tObj.text = "Ⓔ";
			}
			if (btnId == "bButton")
			{
				tObj.text = "Ⓗ";
			}
			if (btnId == "xButton")
			{
				tObj.text = "Ⓕ";
			}
			if (btnId == "yButton")
			{
				tObj.text = "Ⓖ";
				return;
			}
		}
		else
		{
			if (btnId == "aButton")
			{
				tObj.text = "Ⓑ";
			}
			if (btnId == "bButton")
			{
				tObj.text = "Ⓐ";
			}
			if (btnId == "xButton")
			{
				tObj.text = "Ⓒ";
			}
			if (btnId == "yButton")
			{
				tObj.text = "Ⓓ";
			}
		}
	}

	private void LateUpdate()
	{
		for (int i = 0; i < this.spawnedUiButtons.Count; i++)
		{
			// uiPosList entries are matched to spawned prompts by index, so the chosen version
			// needs at least as many positions as prompts it spawns.
			Vector2 a = this.myCam.WorldToScreenPoint(this.uiVersions[this.uiIndex].uiPosList[i].position);
			Vector2 vector = this.myCam.WorldToScreenPoint(base.transform.position);
			// The prompt's distance from the character is measured in screen space so it can be
			// scaled without moving the anchor transforms in the world.
			Vector2 b = a - vector;
			if (SystemSaveSettings.instance.plBigBtn[this.plIndex] == 0)
			{
				this.offset = 1f;
				this.spawnedUiButtons[i].transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
			}
			else
			{
				this.offset = 1.4f;
				this.spawnedUiButtons[i].transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
			}
			// In big mode the 1.4 factor pushes prompts further out to make room for the doubled
			// size. For example, a 50-pixel offset becomes 70 pixels.
			b *= this.offset;
			this.spawnedUiButtons[i].transform.position = vector + b;
			if (this.uiVersions[this.uiIndex].rotateWithPlayer)
			{
				this.spawnedUiButtons[i].transform.localRotation = base.transform.localRotation;
			}
			// This overrides HideButtons every frame, so a prompt hidden there is shown again on
			// the next LateUpdate unless invisible is above zero.
			if (CcMng.instance.invisible > 0f)
			{
				this.spawnedUiButtons[i].SetActive(false);
			}
			else
			{
				this.spawnedUiButtons[i].SetActive(true);
			}
		}
	}

	/// <summary>
	/// Each argument picks which of the four base positions a button uses, and values outside 0 to
	/// 3 leave it unchanged. The chosen version's list is modified in place, so the new layout
	/// stays until it is set again.
	/// </summary>
	public void SetUiPos(int aLeg, int bLeg, int yLeg, int xLeg)
	{
		if (aLeg == 0)
		{
			this.uiVersions[this.uiIndex].uiPosList[0] = this.uiPosList[0];
		}
		if (aLeg == 1)
		{
			this.uiVersions[this.uiIndex].uiPosList[0] = this.uiPosList[1];
		}
		if (aLeg == 2)
		{
			this.uiVersions[this.uiIndex].uiPosList[0] = this.uiPosList[2];
		}
		if (aLeg == 3)
		{
			this.uiVersions[this.uiIndex].uiPosList[0] = this.uiPosList[3];
		}
		if (bLeg == 0)
		{
			this.uiVersions[this.uiIndex].uiPosList[1] = this.uiPosList[0];
		}
		if (bLeg == 1)
		{
			this.uiVersions[this.uiIndex].uiPosList[1] = this.uiPosList[1];
		}
		if (bLeg == 2)
		{
			this.uiVersions[this.uiIndex].uiPosList[1] = this.uiPosList[2];
		}
		if (bLeg == 3)
		{
			this.uiVersions[this.uiIndex].uiPosList[1] = this.uiPosList[3];
		}
		if (xLeg == 0)
		{
			this.uiVersions[this.uiIndex].uiPosList[2] = this.uiPosList[0];
		}
		if (xLeg == 1)
		{
			this.uiVersions[this.uiIndex].uiPosList[2] = this.uiPosList[1];
		}
		if (xLeg == 2)
		{
			this.uiVersions[this.uiIndex].uiPosList[2] = this.uiPosList[2];
		}
		if (xLeg == 3)
		{
			this.uiVersions[this.uiIndex].uiPosList[2] = this.uiPosList[3];
		}
		if (yLeg == 0)
		{
			this.uiVersions[this.uiIndex].uiPosList[3] = this.uiPosList[0];
		}
		if (yLeg == 1)
		{
			this.uiVersions[this.uiIndex].uiPosList[3] = this.uiPosList[1];
		}
		if (yLeg == 2)
		{
			this.uiVersions[this.uiIndex].uiPosList[3] = this.uiPosList[2];
		}
		if (yLeg == 3)
		{
			this.uiVersions[this.uiIndex].uiPosList[3] = this.uiPosList[3];
		}
	}

	/// <summary>
	/// This only lasts until the next LateUpdate, which sets visibility again from CcMng.
	/// </summary>
	public void HideButtons(bool visibility)
	{
		for (int i = 0; i < this.spawnedUiButtons.Count; i++)
		{
			this.spawnedUiButtons[i].SetActive(visibility);
		}
	}

	public List<Transform> uiPosList = new List<Transform>();

	public List<GameObject> uiButtonsToSpawn = new List<GameObject>();

	public List<AccessibilityUiVersion> uiVersions = new List<AccessibilityUiVersion>();

	private int uiIndex;

	private List<GameObject> spawnedUiButtons = new List<GameObject>();

	private Canvas myCanvas;

	private Camera myCam;

	private int plIndex;

	public float offset = 1f;

	public List<Color> keyboardLegColors = new List<Color>();

	public List<string> buttonIdList = new List<string>();

	public List<string> nintendoButtonIdList = new List<string>();
}
