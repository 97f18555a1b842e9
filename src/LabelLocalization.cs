using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Swaps the text of a UI Text or TextMeshProUGUI for its translation of id. A missing translation
/// leaves the raw id showing.
/// </summary>
public class LabelLocalization : MonoBehaviour
{
	private void Awake()
	{
		// Either text component may be present, or both, and every later step is null-checked for
		// each.
		if (base.GetComponent<Text>() != null)
		{
			this.myText = base.GetComponent<Text>();
		}
		if (base.GetComponent<TextMeshProUGUI>() != null)
		{
			this.myProText = base.GetComponent<TextMeshProUGUI>();
		}
	}

	private void Start()
	{
		// specialButton turns off the automatic pass. Otherwise it runs when an id and a text
		// component are present, or when a delay is set.
		if (!this.specialButton && ((this.id != "" && this.myText != null) || (this.id != "" && this.myProText != null) || this.delayFirstCustomStart > 0f))
		{
			base.Invoke("CustomStart", this.delayFirstCustomStart);
			// The font pass uses the same delay, so it takes effect together with the text.
			base.Invoke("CheckFontDelay", this.delayFirstCustomStart);
		}
	}

	private void CheckFontDelay()
	{
		// Language 6 and languages 7 to 9 switch fonts. Legacy Text always gets altFont, and only
		// the TMP font varies for 6.
		if (SystemSaveSettings.instance.languageIndex == 6 || SystemSaveSettings.instance.languageIndex == 7 || SystemSaveSettings.instance.languageIndex == 8 || SystemSaveSettings.instance.languageIndex == 9)
		{
			Font newFont = TranslationsManager.instance.altFont;
			TMP_FontAsset tmpFont = TranslationsManager.instance.tmpAltFont;
			if (SystemSaveSettings.instance.languageIndex == 6)
			{
				tmpFont = TranslationsManager.instance.koreanFont;
			}
			this.AdjustFont(newFont, tmpFont);
		}
	}

	public void AdjustFont(Font newFont, TMP_FontAsset tmpFont)
	{
		if (this.myText != null)
		{
			this.myText.font = newFont;
		}
		if (this.myProText != null)
		{
			this.myProText.font = tmpFont;
		}
	}

	public void CustomStart()
	{
		// An empty result counts as "no translation" in the checks below.
		this.translatedText = "";
		this.translatedText = TranslationsManager.instance.FindOutput(this.id);
		// Extra ids are translated into multipleTranslations in the same order. It is cleared
		// first so that repeated calls do not add duplicates.
		if (this.multipleStrings.Length != 0)
		{
			this.multipleTranslations.Clear();
			for (int i = 0; i < this.multipleStrings.Length; i++)
			{
				this.multipleTranslations.Add(TranslationsManager.instance.FindOutput(this.multipleStrings[i]));
			}
		}
		if (this.translatedText == "" && this.myText != null)
		{
			this.myText.text = this.id;
		}
		if (this.translatedText != "" && this.myText != null)
		{
			this.myText.text = this.translatedText;
		}
		if (this.translatedText == "" && this.myProText != null)
		{
			this.myProText.text = this.id;
		}
		if (this.translatedText != "" && this.myProText != null)
		{
			// formatText turns '*' into a newline. It applies only to TMP text, and the return
			// skips the plain assignment.
			if (this.formatText)
			{
				this.myProText.text = this.translatedText.Replace('*', '\n');
				return;
			}
			this.myProText.text = this.translatedText;
		}
	}

	public void CheckForSettings()
	{
		if (base.GetComponent<SettingsButton>() != null)
		{
			base.GetComponent<SettingsButton>().UpdateValueText();
		}
	}

	public void AdjustIcon()
	{
		// Applies only to legacy Text and only when a translation exists. It builds on
		// translatedText, not on the text currently shown.
		if (this.translatedText != "" && this.myText != null)
		{
			this.myText.text = TranslationsManager.instance.ReplaceMyIcon(this.translatedText);
		}
	}

	private string ReplaceIcon(string myString)
	{
		for (int i = 0; i < myString.Length; i++)
		{
			char c = myString[i];
			// Only the first circled-letter glyph found (Ⓐ to Ⓟ) is replaced, but every occurrence
			// of that glyph becomes newIcon.
			if (c == '\u24B6' || c == '\u24B7' || c == '\u24B8' || c == '\u24B9' || c == '\u24BA' || c == '\u24BB' || c == '\u24BC' || c == '\u24BD' || c == '\u24BE' || c == '\u24BF' || c == '\u24C0' || c == '\u24C1' || c == '\u24C2' || c == '\u24C3' || c == '\u24C4' || c == '\u24C5')
			{
				myString = myString.Replace(c, this.newIcon);
				return myString;
			}
		}
		return myString;
	}

	private void GetAction(char myChar)
	{
		// Maps circled-letter glyphs to remap action names. Glyphs with no mapping leave
		// actionString unchanged.
		if (myChar == '\u24B6')
		{
			this.actionString = "Remap_Jump";
		}
		if (myChar == '\u24B7')
		{
			this.actionString = "Remap_UseMagic";
		}
		if (myChar == '\u24B8')
		{
			this.actionString = "Remap_UseAbility";
		}
		if (myChar == '\u24B9')
		{
			this.actionString = "Remap_Attack";
		}
		if (myChar == '\u24BA')
		{
			this.actionString = "Remap_Down";
		}
		if (myChar == '\u24BB')
		{
			this.actionString = "Remap_Left";
		}
		if (myChar == '\u24BC')
		{
			this.actionString = "Remap_Up";
		}
		if (myChar == '\u24BD')
		{
			this.actionString = "Remap_Right";
		}
		if (myChar == '\u24BE')
		{
			this.actionString = "Remap_ChangeMagic";
		}
		if (myChar == '\u24BF')
		{
			this.actionString = "Remap_Inventory";
		}
		if (myChar == '\u24C1')
		{
			this.actionString = "Remap_ChangeAbility";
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
