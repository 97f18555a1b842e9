/*
 * Loads one comma-separated text table per language from Resources, splits it into parallel id and
 * text lists, and answers lookups by id. A single instance persists across scenes. Start calls
 * NewLanguage, which picks the file from SystemSaveSettings.languageIndex and then rebuilds both
 * lists. UpdateLabels pushes fonts and texts to labels and remap buttons already in the scene, and
 * other scripts read texts through FindOutput and fonts through the public font fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class TranslationsManager : MonoBehaviour
{
    /// <summary>
    /// fullIds[i] and stringOutputs[i] come from the same table line. Both lists are cleared and
    /// refilled together so their indices stay aligned.
    /// </summary>
    public List<string> fullIds = new List<string>();
    public List<string> stringOutputs = new List<string>();
    /// <summary>
    /// Set in Awake to the surviving manager; other scripts reach translations and fonts through
    /// it.
    /// </summary>
    public static TranslationsManager instance;

    /// <summary>
    /// Holds the table loaded by SetLanguage, whose text SplitAllLines parses.
    /// </summary>
    TextAsset myTextFile;

    public TMP_FontAsset tmpDyslexiaFont;
    public TMP_FontAsset tmpDyslexiaFontOutline;
    public TMP_FontAsset tmpNormalFontOutline;

    public Font dyslexiafont;
    public TMP_FontAsset tmpNormalFont;
    public Font normalFont;

    public TMP_FontAsset tmpAltFont;
    public Font altFont;

    public TMP_FontAsset koreanFont;

    /// <summary>
    /// When this is not empty, Start logs it with repeated characters removed.
    /// </summary>
    public string uniqueCharacterString;



    void Awake()
    {
        // DontDestroyOnLoad only works on root objects, so the manager is detached from any parent
        // first.
        if (transform.parent != null)
        {
            transform.parent = null;
        }
        // The first instance persists across scene loads, and any later copy destroys its own
        // object, leaving the first as instance.
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
            return;
        }
    }

    void SpitString()
    {
        string combinedString = "";

        for (int s = 0; s < stringOutputs.Count; s++)
        {
            combinedString += stringOutputs[s];
        }

        string shortString = string.Empty;
        List<char> charList = new List<char>();

        foreach (char c in combinedString)
        {
            if (!charList.Contains(c))
            {
                shortString += c;
                charList.Add(c);
            }
        }


        Debug.Log(shortString);
    }

    void Start()
    {
        NewLanguage();


        /// Get only Unique Characters from string

        if (uniqueCharacterString != "")
        {
            string originalString = uniqueCharacterString;
            // Keeps the first occurrence of each character in order, e.g. "banana" gives "ban".
            string shortString = RemoveDuplicateCharacters(originalString);

            Debug.Log("Original: " + originalString);
            Debug.Log("Short: " + shortString);
        }
    }

    public void NewLanguage()
    {
        // Order matters: SplitAllLines parses whatever myTextFile SetLanguage just loaded.
        SetLanguage();
        SplitAllLines();
    }

    void SetLanguage()
    {
        // Without a settings instance the English table is used. Indices 0 to 11 each map to one
        // file, and any other index loads nothing and leaves myTextFile as it was.
        if (SystemSaveSettings.instance != null)
        {

            if (SystemSaveSettings.instance.languageIndex == 0)
            {
                myTextFile = (TextAsset)Resources.Load("Hoplegs_English_Export");
            }
            if (SystemSaveSettings.instance.languageIndex == 1)
            {
                myTextFile = (TextAsset)Resources.Load("Hoplegs_French_Export");
            }
            if (SystemSaveSettings.instance.languageIndex == 2)
            {
                myTextFile = (TextAsset)Resources.Load("Hoplegs_German_Export");
            }
            if (SystemSaveSettings.instance.languageIndex == 3)
            {
                myTextFile = (TextAsset)Resources.Load("Hoplegs_Spanish_Export");
            }
            if (SystemSaveSettings.instance.languageIndex == 4)
            {
                myTextFile = (TextAsset)Resources.Load("Hoplegs_Italian_Export");
            }
            if (SystemSaveSettings.instance.languageIndex == 5)
            {
                myTextFile = (TextAsset)Resources.Load("Hoplegs_BR-PT_Export");
            }
            if (SystemSaveSettings.instance.languageIndex == 6)
            {
                myTextFile = (TextAsset)Resources.Load("Hoplegs_Korean_Export");
            }
            if (SystemSaveSettings.instance.languageIndex == 7)
            {
                myTextFile = (TextAsset)Resources.Load("Hoplegs_Japanese_Export");
            }
            if (SystemSaveSettings.instance.languageIndex == 8)
            {
                myTextFile = (TextAsset)Resources.Load("Hoplegs_Chinese_Export");
            }
            if (SystemSaveSettings.instance.languageIndex == 9)
            {
                myTextFile = (TextAsset)Resources.Load("Hoplegs_Russian_Export");
            }
            if (SystemSaveSettings.instance.languageIndex == 10)
            {
                myTextFile = (TextAsset)Resources.Load("Hoplegs_Polish_Export");
            }
            if (SystemSaveSettings.instance.languageIndex == 11)
            {
                myTextFile = (TextAsset)Resources.Load("Hoplegs_Turkish_Export");
            }
        }
        else
        {
            myTextFile = (TextAsset)Resources.Load("Hoplegs_English_Export");
        }
    }

    void SplitAllLines()
    {
        // Clearing first makes a language change replace the table instead of appending to it.
        fullIds.Clear();
        stringOutputs.Clear();

        // Splitting on '\n' alone leaves a trailing '\r' on CRLF lines, so texts taken from the
        // third field can end in '\r'. TutorialTextScript replaces it with a space.
        string[] tempLines = myTextFile.text.Split('\n');

        // Every line, including an empty last one, adds exactly one entry to each list.
        for (int i = 0; i < tempLines.Length; i++)
        {
            // The limit of 3 keeps commas inside the text, e.g. "Menu_Play,x,Play, now" gives
            // "Play, now". A line with fewer than two commas, such as an empty last line, has an
            // empty text.
            string[] fields = tempLines[i].Split(new string[] { "," }, 3, StringSplitOptions.None);
            // The id is everything before the first comma, or the whole line when there is none.
            // The second field goes into neither list.
            string[] idAndRest = tempLines[i].Split(new string[] { "," }, 2, StringSplitOptions.None);

            fullIds.Add(idAndRest[0]);
            stringOutputs.Add(fields.Length > 2 ? fields[2] : "");
        }
    }


    public void UpdateLabels()
    {
        Font myFont = normalFont;
        TMP_FontAsset tmpFont = tmpNormalFont;

        // Languages 6 to 9 switch to the alternate fonts; by SetLanguage's files these are Korean,
        // Japanese, Chinese and Russian. All other languages keep the normal fonts.
        if (SystemSaveSettings.instance.languageIndex == 6 ||
            SystemSaveSettings.instance.languageIndex == 7 ||
            SystemSaveSettings.instance.languageIndex == 8 ||
            SystemSaveSettings.instance.languageIndex == 9)
        {
            myFont = altFont;
            tmpFont = tmpAltFont;
        }

        // change font style on normal labels
        LabelLocalization[] allLabels = FindObjectsOfType<LabelLocalization>();

        // Each label receives the font first, then runs CustomStart and then CheckForSettings.
        for (int s = 0; s < allLabels.Length; s++)
        {
            allLabels[s].AdjustFont(myFont, tmpFont);
            allLabels[s].CustomStart();
            allLabels[s].CheckForSettings();
        }

        if (SettingsScript.instance != null)
        {
            RemapButtonT[] remapButtons = SettingsScript.instance.controllerNode.GetComponentsInChildren<RemapButtonT>();

            // Children are found in hierarchy order, and that order decides the label. The 1st and
            // 3rd buttons show positiveId, the 2nd and 4th show negativeId, and any from the 5th
            // on show descriptiveId, so reordering children changes which id each one shows.
            for (int i = 0; i < remapButtons.Length; i++)
            {
                if (i == 0 || i == 2)
                {
                    remapButtons[i].actionLabel.text = instance.FindOutput(remapButtons[i].positiveId);
                }
                else if (i == 1 || i == 3)
                {
                    remapButtons[i].actionLabel.text = instance.FindOutput(remapButtons[i].negativeId);
                }
                else
                {
                    remapButtons[i].actionLabel.text = instance.FindOutput(remapButtons[i].descriptiveId);
                }
            }

            RemapButtonKeyboard[] keyboardRemapButtons = SettingsScript.instance.controllerNode.GetComponentsInChildren<RemapButtonKeyboard>();

            // Keyboard buttons follow the same index rule as the controller buttons above.
            for (int j = 0; j < keyboardRemapButtons.Length; j++)
            {
                if (j == 0 || j == 2)
                {
                    keyboardRemapButtons[j].actionLabel.text = instance.FindOutput(keyboardRemapButtons[j].positiveId);
                }
                else if (j == 1 || j == 3)
                {
                    keyboardRemapButtons[j].actionLabel.text = instance.FindOutput(keyboardRemapButtons[j].negativeId);
                }
                else
                {
                    keyboardRemapButtons[j].actionLabel.text = instance.FindOutput(keyboardRemapButtons[j].descriptiveId);
                }
            }
        }
    }

    public string FindOutput(string id)
    {
        // A linear search over fullIds, so with duplicate ids the first line wins. An unknown id
        // is returned unchanged, so a missing entry shows its key.
        for (int i = 0; i < fullIds.Count; i++)
        {
            if (fullIds[i] == id)
            {
                return stringOutputs[i];
            }
        }

        return id;
    }


    public char ReplaceIcon(char myChar)
    {
        actionString = "";
        outPutString = "";

        FindActionString(myChar);

        if (outPutString == "B" || outPutString == "Circle")
        {
            myChar = 'Ⓑ';
            return myChar;
        }

        if (outPutString == "X" || outPutString == "Square")
        {
            myChar = 'Ⓓ';
            return myChar;
        }

        if (outPutString == "A" || outPutString == "Cross")
        {
            myChar = 'Ⓐ';
            return myChar;
        }

        if (outPutString == "Y" || outPutString == "Triangle")
        {
            myChar = 'Ⓒ';
            return myChar;
        }

        if (outPutString == "D-Pad Right")
        {
            myChar = 'Ⓗ';
            return myChar;
        }

        if (outPutString == "D-Pad Left")
        {
            myChar = 'Ⓕ';
            return myChar;
        }

        if (outPutString == "D-Pad Up")
        {
            myChar = 'Ⓖ';
            return myChar;
        }

        if (outPutString == "D-Pad Down")
        {
            myChar = 'Ⓔ';
            return myChar;
        }

        if (outPutString == "Left Shoulder" || outPutString == "L1")
        {
            myChar = 'Ⓘ';
            return myChar;
        }

        if (outPutString == "Right Shoulder" || outPutString == "R1")
        {
            myChar = 'Ⓛ';
            return myChar;
        }

        if (outPutString == "Start" || outPutString == "Options")
        {
            myChar = 'Ⓙ';
            return myChar;
        }

        return myChar;
    }


    public string ReplaceMyIcon(string myString)
    {
        char myChar;

        foreach (char curChar in myString)
        {
            if (curChar == 'Ⓑ' ||
                curChar == 'Ⓓ' ||
                curChar == 'Ⓐ' ||
                curChar == 'Ⓒ' ||
                curChar == 'Ⓗ' ||
                curChar == 'Ⓕ' ||
                curChar == 'Ⓖ' ||
                curChar == 'Ⓔ' ||
                curChar == 'Ⓘ' ||
                curChar == 'Ⓙ')
            {
                myChar = ReplaceIcon(curChar);

                myString = myString.Replace(curChar, myChar);
                return myString;
            }
        }

        return myString;
    }

    string actionString;
    string outPutString;

    /// <summary>
    /// Maps each of the circled letters Ⓐ to Ⓙ to a remap id; any other character leaves
    /// actionString as it was.
    /// </summary>
    void FindActionString(char curChar)
    {
        if (curChar == 'Ⓐ')
        {
            actionString = "Remap_Jump";
        }
        if (curChar == 'Ⓑ')
        {
            actionString = "Remap_UseMagic";
        }
        if (curChar == 'Ⓒ')
        {
            actionString = "Remap_UseAbility";
        }
        if (curChar == 'Ⓓ')
        {
            actionString = "Remap_Attack";
        }
        if (curChar == 'Ⓔ')
        {
            actionString = "Remap_Down";
        }
        if (curChar == 'Ⓕ')
        {
            actionString = "Remap_Left";
        }
        if (curChar == 'Ⓖ')
        {
            actionString = "Remap_Up";
        }
        if (curChar == 'Ⓗ')
        {
            actionString = "Remap_Right";
        }
        if (curChar == 'Ⓘ')
        {
            actionString = "Remap_ChangeMagic";
        }
        if (curChar == 'Ⓙ')
        {
            actionString = "Remap_Inventory";
        }
    }

    public void ReplaceFontOnAllTexts()
    {
        // FindObjectsOfType skips inactive objects, so only texts active at call time get
        // CheckFont.
        FontCheckScript[] allTexts = FindObjectsOfType<FontCheckScript>();

        for (int s = 0; s < allTexts.Length; s++)
        {
            allTexts[s].CheckFont();
        }
    }



    string RemoveDuplicateCharacters(string s)
    {
        string shortString = string.Empty;
        List<char> charList = new List<char>();

        foreach (char c in s)
        {
            // charList records characters already emitted, and only a first sighting is appended.
            if (!charList.Contains(c))
            {
                shortString += c;
                charList.Add(c);
            }
        }

        return shortString;
    }
}
