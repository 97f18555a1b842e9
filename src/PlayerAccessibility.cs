/*
 * Spawns on-screen button prompts around one player and keeps them placed, sized and shown each
 * frame. UpdateIcons picks the uiVersions entry at the same index as the CosmeticHolder sprite
 * matching the player's saved plUi. It instantiates that entry's prefabs on the level canvas and
 * labels each through SetupText using buttonIdList. LateUpdate then projects that entry's anchor
 * transforms to screen space around the player, and SetUiPos rewires which anchor each prompt
 * uses. SetLbIcon and CheckIcons keep the shared rotate-buttons flag in step with the level icon,
 * while Update applies the saved game speed and handles the hot-swap press.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerAccessibility : MonoBehaviour
{
	/// <summary>
	/// plIndex and myCanvas must be set before UpdateIcons, which indexes save data by plIndex and
	/// parents prompts to myCanvas.
	/// </summary>
	private void Start()
	{
		plIndex = GetComponent<PlayerMovement>().playerId;
		myCam = Camera.main;
		myCanvas = LevelManager.instance.realCanvas.GetComponent<Canvas>();
		UpdateIcons();
	}

	/// <summary>
	/// Destroys the old prompts before spawning, so it can be called again after an outfit change
	/// without leaving duplicates. uiVersions is read with the same index j as CosmeticHolder
	/// uiSprites, so the two lists must line up. If no sprite matches, nothing is spawned and
	/// uiIndex keeps its old value. If several match, each match spawns its set and uiIndex ends on
	/// the last one.
	/// </summary>
	public void UpdateIcons()
	{
		for (int i = 0; i < spawnedUiButtons.Count; i++)
		{
			Destroy(spawnedUiButtons[i].gameObject);
		}
		spawnedUiButtons.Clear();
		for (int j = 0; j < CosmeticHolder.instance.uiSprites.Count; j++)
		{
			if (CosmeticHolder.instance.uiSprites[j].itemId == SaveManager.instance.outfitDatas[plIndex].plUi)
			{
				uiIndex = j;
				for (int k = 0; k < uiVersions[j].uiButtonsToSpawn.Count; k++)
				{
					GameObject uiButton = Instantiate(uiVersions[j].uiButtonsToSpawn[k], transform.position, Quaternion.identity);
					uiButton.transform.SetParent(myCanvas.transform);
					uiButton.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
					spawnedUiButtons.Add(uiButton);
					// Prompt k takes label id buttonIdList[k], so buttonIdList needs at least as
					// many entries as the version has prefabs.
					SetupText(uiButton, buttonIdList[k]);
					// Moving the prompt to first sibling draws it beneath the canvas's other
					// children.
					uiButton.transform.SetAsFirstSibling();
				}
			}
		}
	}

	/// <summary>
	/// Flips plRotBtnAlong: 1 becomes 0 with the static icon, and any other value becomes 1 with
	/// the rotating icon. With instantSwap the sprite changes at once. Otherwise LevelManager's
	/// ChangedLbMode coroutine is started and the sprite is not set here.
	/// </summary>
	public void SetLbIcon(bool instantSwap)
	{
		if (SystemSaveSettings.instance.plRotBtnAlong[plIndex] == 1)
		{
			SystemSaveSettings.instance.plRotBtnAlong[plIndex] = 0;
			LevelManager.instance.targetIcon = LevelManager.instance.staticIcon;
		}
		else
		{
			SystemSaveSettings.instance.plRotBtnAlong[plIndex] = 1;
			LevelManager.instance.targetIcon = LevelManager.instance.rotIcon;
		}
		GetComponent<PlayerMovement>().ResetButtonPositions();
		if (!instantSwap)
		{
			StartCoroutine(LevelManager.instance.ChangedLbMode());
			return;
		}
		LevelManager.instance.lbMode.sprite = LevelManager.instance.targetIcon;
	}

	/// <summary>
	/// Unlike SetLbIcon, only 0 counts as static here, and any nonzero flag shows the rotating
	/// icon. Sets the sprite immediately without changing the flag.
	/// </summary>
	public void CheckIcons()
	{
		if (SystemSaveSettings.instance.plRotBtnAlong[plIndex] == 0)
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
		// Game speed is applied only while the assignment state is 1 and neither pause nor
		// screenshot mode is active. gameSpeed 0, -1, -2 and -3 map to 1, 0.9, 0.8 and 0.7, and
		// any other value leaves Time.timeScale unchanged.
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
		// A hot-swap press toggles rotate mode with the animated icon change. This happens only
		// when hot swapping is on, the game is unpaused and the level permits swapping.
		if (GetComponent<PlayerMovement>().rewiredPlayer.GetButtonDown(GetComponent<PlayerMovement>().lbButtonInt) && SystemSaveSettings.instance.hotSwap == 1 && !PauseManager.instance.pauseActive && LevelManager.instance.allowedToSwap)
		{
			SetLbIcon(false);
		}
	}

	/// <summary>
	/// The font comes from AssignControllerTest's icon font for this player's input type, or from
	/// PlatformScript's fallback when that instance is missing. Each known id first gets a literal
	/// glyph. If AssignControllerTest exists, the glyph is replaced by the player's iconStrings
	/// entry 0 to 3 for a, b, x and y. Two specific input-type strings then either reapply the
	/// glyph or tint the text from keyboardLegColors, which needs four entries. Unknown ids keep
	/// the prefab's text.
	/// </summary>
	private void SetupText(GameObject gameObj, string buttId)
	{
		if (AssignControllerTest.instance != null)
		{
			gameObj.GetComponent<Text>().font = AssignControllerTest.instance.GetIconFont(AssignControllerTest.instance.playerInputType[plIndex]);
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
				gameObj.GetComponent<Text>().text = AssignControllerTest.instance.plIcons[plIndex].iconStrings[0];
				if (AssignControllerTest.instance.playerInputType[plIndex] == "00000000-0000-0000-0000-000000000000")
				{
					gameObj.GetComponent<Text>().text = "Ⓐ";
				}
				if (AssignControllerTest.instance.playerInputType[plIndex] == "ae4830f9-63db-4d4c-90b3-1beb46ecaf49")
				{
					gameObj.GetComponent<Text>().color = keyboardLegColors[0];
				}
			}
		}
		if (buttId == "bButton")
		{
			gameObj.GetComponent<Text>().text = "Ⓑ";
			if (AssignControllerTest.instance != null)
			{
				gameObj.GetComponent<Text>().text = AssignControllerTest.instance.plIcons[plIndex].iconStrings[1];
				if (AssignControllerTest.instance.playerInputType[plIndex] == "00000000-0000-0000-0000-000000000000")
				{
					gameObj.GetComponent<Text>().text = "Ⓑ";
				}
				if (AssignControllerTest.instance.playerInputType[plIndex] == "ae4830f9-63db-4d4c-90b3-1beb46ecaf49")
				{
					gameObj.GetComponent<Text>().color = keyboardLegColors[1];
				}
			}
		}
		if (buttId == "xButton")
		{
			gameObj.GetComponent<Text>().text = "Ⓓ";
			if (AssignControllerTest.instance != null)
			{
				gameObj.GetComponent<Text>().text = AssignControllerTest.instance.plIcons[plIndex].iconStrings[2];
				if (AssignControllerTest.instance.playerInputType[plIndex] == "00000000-0000-0000-0000-000000000000")
				{
					gameObj.GetComponent<Text>().text = "Ⓓ";
				}
				if (AssignControllerTest.instance.playerInputType[plIndex] == "ae4830f9-63db-4d4c-90b3-1beb46ecaf49")
				{
					gameObj.GetComponent<Text>().color = keyboardLegColors[3];
				}
			}
		}
		if (buttId == "yButton")
		{
			gameObj.GetComponent<Text>().text = "Ⓒ";
			if (AssignControllerTest.instance != null)
			{
				gameObj.GetComponent<Text>().text = AssignControllerTest.instance.plIcons[plIndex].iconStrings[3];
				if (AssignControllerTest.instance.playerInputType[plIndex] == "00000000-0000-0000-0000-000000000000")
				{
					gameObj.GetComponent<Text>().text = "Ⓒ";
				}
				if (AssignControllerTest.instance.playerInputType[plIndex] == "ae4830f9-63db-4d4c-90b3-1beb46ecaf49")
				{
					gameObj.GetComponent<Text>().color = keyboardLegColors[2];
				}
			}
		}
	}

	private void SwitchController(Text tObj, string btnId)
	{
		if (AssignControllerTest.instance.playerInputType[plIndex] == "605dc720-1b38-473d-a459-67d5857aa6ea")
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
		else if (AssignControllerTest.instance.playerInputType[plIndex] == "3eb01142-da0e-4a86-8ae8-a15c2b1f2a04")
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

	/// <summary>
	/// Each prompt's anchor is projected to screen space, its offset from the projected player is
	/// scaled, and the prompt is placed at the player position plus that offset. For example, an
	/// anchor 50 pixels right of the player with big buttons on (offset 1.4, scale 0.2) puts the
	/// prompt 70 pixels right. The current version's anchor list must hold at least as many entries
	/// as there are spawned prompts.
	/// </summary>
	private void LateUpdate()
	{
		for (int i = 0; i < spawnedUiButtons.Count; i++)
		{
			Vector2 promptScreenPos = myCam.WorldToScreenPoint(uiVersions[uiIndex].uiPosList[i].position);
			Vector2 playerScreenPos = myCam.WorldToScreenPoint(transform.position);
			Vector2 promptOffset = promptScreenPos - playerScreenPos;
			if (SystemSaveSettings.instance.plBigBtn[plIndex] == 0)
			{
				offset = 1f;
				spawnedUiButtons[i].transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
			}
			else
			{
				offset = 1.4f;
				spawnedUiButtons[i].transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
			}
			promptOffset *= offset;
			spawnedUiButtons[i].transform.position = playerScreenPos + promptOffset;
			if (uiVersions[uiIndex].rotateWithPlayer)
			{
				spawnedUiButtons[i].transform.localRotation = transform.localRotation;
			}
			if (CcMng.instance.invisible > 0f)
			{
				spawnedUiButtons[i].SetActive(false);
			}
			else
			{
				spawnedUiButtons[i].SetActive(true);
			}
		}
	}

	/// <summary>
	/// Copies a Transform from uiPosList into slots 0 to 3 of the current version's anchor list,
	/// driven by aLeg, bLeg, xLeg and yLeg respectively, so slot 2 takes xLeg and slot 3 yLeg. A
	/// value outside 0 to 3 leaves its slot unchanged. The write goes into the serialized
	/// uiVersions entry, so it is kept across UpdateIcons calls.
	/// </summary>
	public void SetUiPos(int aLeg, int bLeg, int yLeg, int xLeg)
	{
		if (aLeg == 0)
		{
			uiVersions[uiIndex].uiPosList[0] = uiPosList[0];
		}
		if (aLeg == 1)
		{
			uiVersions[uiIndex].uiPosList[0] = uiPosList[1];
		}
		if (aLeg == 2)
		{
			uiVersions[uiIndex].uiPosList[0] = uiPosList[2];
		}
		if (aLeg == 3)
		{
			uiVersions[uiIndex].uiPosList[0] = uiPosList[3];
		}
		if (bLeg == 0)
		{
			uiVersions[uiIndex].uiPosList[1] = uiPosList[0];
		}
		if (bLeg == 1)
		{
			uiVersions[uiIndex].uiPosList[1] = uiPosList[1];
		}
		if (bLeg == 2)
		{
			uiVersions[uiIndex].uiPosList[1] = uiPosList[2];
		}
		if (bLeg == 3)
		{
			uiVersions[uiIndex].uiPosList[1] = uiPosList[3];
		}
		if (xLeg == 0)
		{
			uiVersions[uiIndex].uiPosList[2] = uiPosList[0];
		}
		if (xLeg == 1)
		{
			uiVersions[uiIndex].uiPosList[2] = uiPosList[1];
		}
		if (xLeg == 2)
		{
			uiVersions[uiIndex].uiPosList[2] = uiPosList[2];
		}
		if (xLeg == 3)
		{
			uiVersions[uiIndex].uiPosList[2] = uiPosList[3];
		}
		if (yLeg == 0)
		{
			uiVersions[uiIndex].uiPosList[3] = uiPosList[0];
		}
		if (yLeg == 1)
		{
			uiVersions[uiIndex].uiPosList[3] = uiPosList[1];
		}
		if (yLeg == 2)
		{
			uiVersions[uiIndex].uiPosList[3] = uiPosList[2];
		}
		if (yLeg == 3)
		{
			uiVersions[uiIndex].uiPosList[3] = uiPosList[3];
		}
	}

	/// <summary>
	/// LateUpdate resets every prompt's active state each frame from the invisibility check, so
	/// this only lasts until then.
	/// </summary>
	public void HideButtons(bool visibility)
	{
		for (int i = 0; i < spawnedUiButtons.Count; i++)
		{
			spawnedUiButtons[i].SetActive(visibility);
		}
	}

	/// <summary>
	/// Candidate anchors that SetUiPos copies into the current version by index 0 to 3.
	/// </summary>
	public List<Transform> uiPosList = new List<Transform>();

	public List<GameObject> uiButtonsToSpawn = new List<GameObject>();

	/// <summary>
	/// One entry per CosmeticHolder ui sprite, in the same order.
	/// </summary>
	public List<AccessibilityUiVersion> uiVersions = new List<AccessibilityUiVersion>();

	/// <summary>
	/// Index of the version whose prompts are spawned; LateUpdate and SetUiPos both read it.
	/// </summary>
	private int uiIndex;

	private List<GameObject> spawnedUiButtons = new List<GameObject>();

	private Canvas myCanvas;

	private Camera myCam;

	private int plIndex;

	/// <summary>
	/// LateUpdate overwrites this for each prompt with 1 or 1.4 from the big-button setting, so
	/// values set in the Inspector do not last.
	/// </summary>
	public float offset = 1f;

	public List<Color> keyboardLegColors = new List<Color>();

	public List<string> buttonIdList = new List<string>();

	public List<string> nintendoButtonIdList = new List<string>();
}
