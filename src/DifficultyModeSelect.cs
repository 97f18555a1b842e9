/*
 * Runs a two-entry mode picker. The player steps left or right through modeStrings, and each step
 * refreshes the localized title and description; the A action or Return confirms. Each frame a
 * cube spins, and unless the second entry is selected, the leg bases lying farthest up, down, left
 * and right decide which screen slot each of four button icons moves to. Confirming writes control
 * settings into SystemSaveSettings, saves them and loads MainMenu.
 */
using System;
using System.Collections.Generic;
using Rewired;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DifficultyModeSelect : MonoBehaviour
{
	private void Start()
	{
		// Gets Rewired player 0 and turns the action names into ids once, so Update can poll by
		// id.
		this.rewiredPlayer = ReInput.players.GetPlayer(0);
		this.horInt = ReInput.mapping.GetActionId("Horizontal");
		this.aInt = ReInput.mapping.GetActionId("aButton");
		this.UpdateText();
	}

	private void Update()
	{
		if (this.rewiredPlayer.GetButtonDown(this.aInt) || Input.GetKeyDown(KeyCode.Return))
		{
			this.ChangeToMenu();
		}
		// UpdateText resets delay to 0.2, so a held stick moves at most one entry every 0.2 s. A
		// tilt counts only past 0.2 in either direction.
		this.delay -= Time.deltaTime;
		float axis = this.rewiredPlayer.GetAxis(this.horInt);
		if (axis > 0.2f && this.delay < 0f)
		{
			this.horIndex++;
			// Wraps past the last entry to 0. descStrings uses the same horIndex, so it needs at
			// least as many entries as modeStrings.
			if (this.horIndex > this.modeStrings.Length - 1)
			{
				this.horIndex = 0;
			}
			this.UpdateText();
		}
		if (axis < -0.2f && this.delay < 0f)
		{
			this.horIndex--;
			if (this.horIndex < 0)
			{
				this.horIndex = this.modeStrings.Length - 1;
			}
			this.UpdateText();
		}
		this.cubeObj.Rotate(0f, 0f, 40f * Time.deltaTime);
		// With the second entry selected the icons take a fixed layout, each icon in its own slot,
		// and the leg search is skipped for this frame.
		if (this.horIndex == 1)
		{
			this.SetUiPos(0, 1, 3, 2);
			return;
		}
		// All four extremes start at the cube's centre, so a leg base is picked only when it lies
		// beyond the centre on that axis. If none does, the matching ...Tr field keeps its earlier
		// value. Positions are cut to Vector2, which drops z.
		this.topLeg = this.cubeObj.transform.position;
		this.leftLeg = this.cubeObj.transform.position;
		this.rightLeg = this.cubeObj.transform.position;
		this.botLeg = this.cubeObj.transform.position;
		for (int i = 0; i < this.allLegBases.Length; i++)
		{
			if (this.allLegBases[i].transform.position.y > this.topLeg.y)
			{
				this.topLeg = this.allLegBases[i].transform.position;
				this.topLegTr = this.allLegBases[i];
			}
			if (this.allLegBases[i].transform.position.y < this.botLeg.y)
			{
				this.botLeg = this.allLegBases[i].transform.position;
				this.botLegTr = this.allLegBases[i];
			}
			if (this.allLegBases[i].transform.position.x > this.rightLeg.x)
			{
				this.rightLeg = this.allLegBases[i].transform.position;
				this.rightLegTr = this.allLegBases[i];
			}
			if (this.allLegBases[i].transform.position.x < this.leftLeg.x)
			{
				this.leftLeg = this.allLegBases[i].transform.position;
				this.leftLegTr = this.allLegBases[i];
			}
		}
		// These are the defaults used when a slide check is at none of the tested extremes. Later
		// tests win: aSlideCheck that is both top and left ends with aLeg 1.
		int aLeg = 0;
		int bLeg = 1;
		int xLeg = 3;
		int yLeg = 2;
		if (this.topLegTr == this.aSlideCheck)
		{
			aLeg = 2;
		}
		if (this.rightLegTr == this.aSlideCheck)
		{
			aLeg = 3;
		}
		if (this.leftLegTr == this.aSlideCheck)
		{
			aLeg = 1;
		}
		if (this.topLegTr == this.bSlideCheck)
		{
			bLeg = 0;
		}
		if (this.leftLegTr == this.bSlideCheck)
		{
			bLeg = 3;
		}
		if (this.botLegTr == this.bSlideCheck)
		{
			bLeg = 2;
		}
		if (this.topLegTr == this.xSlideCheck)
		{
			xLeg = 0;
		}
		if (this.rightLegTr == this.xSlideCheck)
		{
			xLeg = 1;
		}
		if (this.botLegTr == this.xSlideCheck)
		{
			xLeg = 2;
		}
		if (this.rightLegTr == this.ySlideCheck)
		{
			yLeg = 3;
		}
		if (this.leftLegTr == this.ySlideCheck)
		{
			yLeg = 1;
		}
		if (this.botLegTr == this.ySlideCheck)
		{
			yLeg = 0;
		}
		// SetUiPos takes its third and fourth values as yLeg and xLeg. The local xLeg therefore
		// places uiIcons[3], and the local yLeg places uiIcons[2].
		this.SetUiPos(aLeg, bLeg, xLeg, yLeg);
	}

	private void UpdateText()
	{
		this.delay = 0.2f;
		TMP_FontAsset font = this.modeString.font;
		// Languages 7 to 9 switch to tmpAltFont and language 6 to koreanFont; the title and the
		// description always get the same font.
		if (SystemSaveSettings.instance.languageIndex == 7 || SystemSaveSettings.instance.languageIndex == 8 || SystemSaveSettings.instance.languageIndex == 9)
		{
			font = TranslationsManager.instance.tmpAltFont;
		}
		if (SystemSaveSettings.instance.languageIndex == 6)
		{
			font = TranslationsManager.instance.koreanFont;
		}
		this.modeString.font = font;
		this.descString.font = font;
		string text = "< " + TranslationsManager.instance.FindOutput(this.modeStrings[this.horIndex]) + " >";
		this.modeString.text = string.Empty;
		// Carriage returns in the translated title become spaces. In the description, '*' marks
		// each line break.
		text = text.Replace('\r', ' ');
		this.modeString.text = text;
		text = TranslationsManager.instance.FindOutput(this.descStrings[this.horIndex]);
		this.descString.text = text.Replace('*', '\n');
	}

	/// <summary>
	/// Moves uiIcons 0 to 3 to the uiPosList slot named by aLeg, bLeg, xLeg and yLeg in turn. A
	/// value outside 0 to 3 leaves that icon in place, and both lists need at least four entries.
	/// </summary>
	public void SetUiPos(int aLeg, int bLeg, int yLeg, int xLeg)
	{
		if (aLeg == 0)
		{
			this.uiIcons[0].transform.position = this.uiPosList[0].position;
		}
		if (aLeg == 1)
		{
			this.uiIcons[0].transform.position = this.uiPosList[1].position;
		}
		if (aLeg == 2)
		{
			this.uiIcons[0].transform.position = this.uiPosList[2].position;
		}
		if (aLeg == 3)
		{
			this.uiIcons[0].transform.position = this.uiPosList[3].position;
		}
		if (bLeg == 0)
		{
			this.uiIcons[1].transform.position = this.uiPosList[0].position;
		}
		if (bLeg == 1)
		{
			this.uiIcons[1].transform.position = this.uiPosList[1].position;
		}
		if (bLeg == 2)
		{
			this.uiIcons[1].transform.position = this.uiPosList[2].position;
		}
		if (bLeg == 3)
		{
			this.uiIcons[1].transform.position = this.uiPosList[3].position;
		}
		if (xLeg == 0)
		{
			this.uiIcons[2].transform.position = this.uiPosList[0].position;
		}
		if (xLeg == 1)
		{
			this.uiIcons[2].transform.position = this.uiPosList[1].position;
		}
		if (xLeg == 2)
		{
			this.uiIcons[2].transform.position = this.uiPosList[2].position;
		}
		if (xLeg == 3)
		{
			this.uiIcons[2].transform.position = this.uiPosList[3].position;
		}
		if (yLeg == 0)
		{
			this.uiIcons[3].transform.position = this.uiPosList[0].position;
		}
		if (yLeg == 1)
		{
			this.uiIcons[3].transform.position = this.uiPosList[1].position;
		}
		if (yLeg == 2)
		{
			this.uiIcons[3].transform.position = this.uiPosList[2].position;
		}
		if (yLeg == 3)
		{
			this.uiIcons[3].transform.position = this.uiPosList[3].position;
		}
	}

	private void ChangeToMenu()
	{
		// Entry 0 sets every player's plRotBtnAlong to 1 and plJumpForce to 2, so plJumpForce
		// needs at least as many entries as plRotBtnAlong. Other entries leave both lists as they
		// are.
		if (this.horIndex == 0)
		{
			for (int i = 0; i < SystemSaveSettings.instance.plRotBtnAlong.Count; i++)
			{
				SystemSaveSettings.instance.plRotBtnAlong[i] = 1;
				SystemSaveSettings.instance.plJumpForce[i] = 2;
			}
			Debug.Log("Entered Casual Mode");
		}
		else
		{
			Debug.Log("Entered Competitive Mode");
		}
		// A firstControllerMode of 1 makes LogoAnalyticsScript load MainMenu rather than this
		// scene. The settings are saved before the scene changes.
		SystemSaveSettings.instance.firstControllerMode = 1;
		PlatformScript.instance.SaveSettings();
		SceneManager.LoadScene("MainMenu");
	}

	private Player rewiredPlayer;

	private int horInt;

	private int aInt;

	private int horIndex;

	private float delay;

	public string[] modeStrings;

	public TextMeshProUGUI modeString;

	public string[] descStrings;

	public TextMeshProUGUI descString;

	public List<GameObject> uiIcons = new List<GameObject>();

	public List<Transform> uiPosList = new List<Transform>();

	public Transform cubeObj;

	public Transform[] allLegBases;

	private Vector2 topLeg;

	private Vector2 rightLeg;

	private Vector2 botLeg;

	private Vector2 leftLeg;

	public Transform topLegTr;

	public Transform rightLegTr;

	public Transform leftLegTr;

	public Transform botLegTr;

	public Transform aSlideCheck;

	public Transform bSlideCheck;

	public Transform xSlideCheck;

	public Transform ySlideCheck;
}
