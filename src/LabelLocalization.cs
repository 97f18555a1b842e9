/*
 * Fills the Text or TextMeshProUGUI on the same object with the TranslationsManager translation of
 * id, and swaps fonts for languages that need them. Awake caches whichever text components exist.
 * Start then schedules CustomStart and CheckFontDelay after delayFirstCustomStart seconds. The
 * public methods let other code re-run the translation, font, icon and settings updates later.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LabelLocalization : MonoBehaviour
{
	private void Awake()
	{
		if (GetComponent<Text>() != null)
		{
			myText = GetComponent<Text>();
		}
		if (GetComponent<TextMeshProUGUI>() != null)
		{
			myProText = GetComponent<TextMeshProUGUI>();
		}
	}

	private void Start()
	{
		// specialButton objects are never scheduled here. Others are scheduled when they have a
		// non-empty id and a text component, or when a start delay is set.
		if (!specialButton && ((id != "" && myText != null) || (id != "" && myProText != null) || delayFirstCustomStart > 0f))
		{
			Invoke("CustomStart", delayFirstCustomStart);
			Invoke("CheckFontDelay", delayFirstCustomStart);
		}
	}

	private void CheckFontDelay()
	{
		// Languages 6 to 9 give legacy Text the altFont. On TextMeshPro, 6 uses koreanFont and 7
		// to 9 use tmpAltFont, and other languages keep their current fonts.
		if (SystemSaveSettings.instance.languageIndex == 6 || SystemSaveSettings.instance.languageIndex == 7 || SystemSaveSettings.instance.languageIndex == 8 || SystemSaveSettings.instance.languageIndex == 9)
		{
			Font newFont = TranslationsManager.instance.altFont;
			TMP_FontAsset tmpFont = TranslationsManager.instance.tmpAltFont;
			if (SystemSaveSettings.instance.languageIndex == 6)
			{
				tmpFont = TranslationsManager.instance.koreanFont;
			}
			AdjustFont(newFont, tmpFont);
		}
	}

	public void AdjustFont(Font newFont, TMP_FontAsset tmpFont)
	{
		if (myText != null)
		{
			myText.font = newFont;
		}
		if (myProText != null)
		{
			myProText.font = tmpFont;
		}
	}

	public void CustomStart()
	{
		translatedText = "";
		translatedText = TranslationsManager.instance.FindOutput(id);
		// The list is cleared first, so calling CustomStart again replaces the translations rather
		// than appending to them.
		if (multipleStrings.Length != 0)
		{
			multipleTranslations.Clear();
			for (int i = 0; i < multipleStrings.Length; i++)
			{
				multipleTranslations.Add(TranslationsManager.instance.FindOutput(multipleStrings[i]));
			}
		}
		// An empty translation falls back to showing the raw id. The formatText swap of '*' for a
		// line break applies only to TextMeshPro labels.
		if (translatedText == "" && myText != null)
		{
			myText.text = id;
		}
		if (translatedText != "" && myText != null)
		{
			myText.text = translatedText;
		}
		if (translatedText == "" && myProText != null)
		{
			myProText.text = id;
		}
		if (translatedText != "" && myProText != null)
		{
			if (formatText)
			{
				myProText.text = translatedText.Replace('*', '\n');
				return;
			}
			myProText.text = translatedText;
		}
	}

	public void CheckForSettings()
	{
		if (GetComponent<SettingsButton>() != null)
		{
			GetComponent<SettingsButton>().UpdateValueText();
		}
	}

	/// <summary>
	/// Only legacy Text is updated, and only after CustomStart has stored a non-empty translation.
	/// </summary>
	public void AdjustIcon()
	{
		if (translatedText != "" && myText != null)
		{
			myText.text = TranslationsManager.instance.ReplaceMyIcon(translatedText);
		}
	}

	/// <summary>
	/// Stops at the first of the sixteen listed characters it finds and replaces every occurrence
	/// of that one character with newIcon. A different listed character later in the string is left
	/// as it is.
	/// </summary>
	private string ReplaceIcon(string myString)
	{
		for (int i = 0; i < myString.Length; i++)
		{
			char c = myString[i];
			if (c == '\u24B6' || c == '\u24B7' || c == '\u24B8' || c == '\u24B9' || c == '\u24BA' || c == '\u24BB' || c == '\u24BC' || c == '\u24BD' || c == '\u24BE' || c == '\u24BF' || c == '\u24C0' || c == '\u24C1' || c == '\u24C2' || c == '\u24C3' || c == '\u24C4' || c == '\u24C5')
			{
				myString = myString.Replace(c, newIcon);
				return myString;
			}
		}
		return myString;
	}

	/// <summary>
	/// A character with no matching case leaves actionString at its previous value.
	/// </summary>
	private void GetAction(char myChar)
	{
		if (myChar == '\u24B6')
		{
			actionString = "Remap_Jump";
		}
		if (myChar == '\u24B7')
		{
			actionString = "Remap_UseMagic";
		}
		if (myChar == '\u24B8')
		{
			actionString = "Remap_UseAbility";
		}
		if (myChar == '\u24B9')
		{
			actionString = "Remap_Attack";
		}
		if (myChar == '\u24BA')
		{
			actionString = "Remap_Down";
		}
		if (myChar == '\u24BB')
		{
			actionString = "Remap_Left";
		}
		if (myChar == '\u24BC')
		{
			actionString = "Remap_Up";
		}
		if (myChar == '\u24BD')
		{
			actionString = "Remap_Right";
		}
		if (myChar == '\u24BE')
		{
			actionString = "Remap_ChangeMagic";
		}
		if (myChar == '\u24BF')
		{
			actionString = "Remap_Inventory";
		}
		if (myChar == '\u24C1')
		{
			actionString = "Remap_ChangeAbility";
		}
	}

	public void RemapLabels()
	{
	}

	public void RemapKeyboardLabels()
	{
	}

	[HideInInspector]
	public int buttonInt;

	public string id;

	private TextAsset myTextFile;

	private string[] lines;

	private Text myText;

	private TextMeshProUGUI myProText;

	public string translatedText;

	public bool specialButton;

	public bool formatText;

	[Header("Switch Specific")]
	public string switchId;

	[Header("Multiple Id's")]
	public string[] multipleStrings;

	public float delayFirstCustomStart;

	public List<string> multipleTranslations = new List<string>();

	private char newIcon;

	private string actionString;
}
