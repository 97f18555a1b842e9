/*
 * Shows a tutorial line chosen by AssetData.objValue[1]. Variant 0 uses size 40 and, in play,
 * follows the player, while variant 1 uses size 30 and stays put. In play, Start resolves the text
 * through TranslationsManager once and picks a font for the saved language. Inside the level
 * editor, Update instead shows the raw key every frame.
 */
using UnityEngine;
using TMPro;

public class TutorialTextScript : MonoBehaviour
{
    AssetData ad;
    public TextMeshPro myText;

    public float fontSize = 40;

    public string[] tutorialTexts;

    public Vector2 offsetFromPlayer;

    void Awake()
    {
        ad = GetComponent<AssetData>();
    }

    // Start is called before the first frame update
    void Start()
    {
        // Variant values other than 0 and 1 keep the Inspector fontSize.
        if ((int)ad.objValue[1] == 0)
        {
            fontSize = 40;
        }

        if ((int)ad.objValue[1] == 1)
        {
            fontSize = 30;
        }

        myText.fontSize = fontSize;

        if (LevelEditor.instance == null)
        {
            if ((int)ad.objValue[1] == 1)
            {
                myText.text = TranslationsManager.instance.FindOutput(tutorialTexts[(int)ad.objValue[1]]);
            }
            else
            {
                // For languages other than 2, 3, 6, 7 and 8, the translated Remap_Left and
                // Remap_Right labels are appended, giving "<text> <left> / <right>".
                if (SystemSaveSettings.instance.languageIndex != 8 &&
                    SystemSaveSettings.instance.languageIndex != 2 &&
                    SystemSaveSettings.instance.languageIndex != 7 &&
                    SystemSaveSettings.instance.languageIndex != 6 &&
                    SystemSaveSettings.instance.languageIndex != 3)
                {
                    string leftLabel = TranslationsManager.instance.FindOutput("Remap_Left");
                    string rightLabel = TranslationsManager.instance.FindOutput("Remap_Right");

                    string tutorialText = TranslationsManager.instance.FindOutput(tutorialTexts[(int)ad.objValue[1]]);

                    tutorialText = tutorialText + " " + leftLabel + " / " + rightLabel;

                    // Table texts can end in '\r' from CRLF lines; replacing it keeps the appended
                    // labels from following a carriage return.
                    myText.text = tutorialText.Replace('\r', ' ');
                }
                else
                {
                    myText.text = TranslationsManager.instance.FindOutput(tutorialTexts[(int)ad.objValue[1]]);
                }

                // English with a keyboard assigned overrides the result with a fixed line.
                if(SystemSaveSettings.instance.languageIndex == 0)
                {
                    if(AssignControllerTest.instance.keyboardAssigned == true)
                    {
                        myText.text = "In air: Rotate with arrow keys";
                    }
                }
            }
        }


        // This runs in the editor too. Languages 6 to 9 use the alternate font, and the rest use
        // an outline font picked by dyslexiaIndex.
        if (SystemSaveSettings.instance.languageIndex == 6 ||
            SystemSaveSettings.instance.languageIndex == 7 ||
            SystemSaveSettings.instance.languageIndex == 8 ||
            SystemSaveSettings.instance.languageIndex == 9)
        {
            myText.font = TranslationsManager.instance.tmpAltFont;
        }
        else
        {
            if (SystemSaveSettings.instance.dyslexiaIndex == 0)
            {
                myText.font = TranslationsManager.instance.tmpNormalFontOutline;
            }
            else
            {
                myText.font = TranslationsManager.instance.tmpDyslexiaFontOutline;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(LevelEditor.instance != null)
        {
            myText.text = tutorialTexts[(int)ad.objValue[1]];
        }
    }

    void LateUpdate()
    {
        if(LevelEditor.instance != null)
        {
            return;
        }

        if((int)ad.objValue[1] == 0)
        {
            Vector2 targetPos = PlayerMovement.instance.transform.position;

            // Each frame the text moves 5 × deltaTime of the remaining gap toward the player plus
            // offsetFromPlayer, so it trails smoothly.
            transform.position = Vector2.Lerp(transform.position, targetPos + offsetFromPlayer, 5f * Time.deltaTime);
        }
    }
}
