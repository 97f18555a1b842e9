/*
 * Sets the font of a TextMeshPro or legacy UI Text on the same object from the saved dyslexia and
 * language settings. Awake caches whichever of the two components exist along with their original
 * fonts, so CheckFont can put those fonts back later. Start applies the settings once. CheckFont
 * reads SystemSaveSettings and takes fonts from TranslationsManager, so both singletons must exist
 * by the time Start runs.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FontCheckScript : MonoBehaviour
{
    private TextMeshProUGUI textMeshComponent;

    private TMP_FontAsset tmpFont;

    private Text textComponent;

    private Font font;

    public bool useKoreanIfLanguageIsSelected;

    private void Awake()
    {
        // Each component is checked on its own, so an object may carry either, both or neither. A
        // missing component leaves its fields null, and CheckFont then skips it.
        if (GetComponent<TextMeshProUGUI>() != null)
        {
            textMeshComponent = GetComponent<TextMeshProUGUI>();
            tmpFont = textMeshComponent.font;
        }
        if (GetComponent<Text>() != null)
        {
            textComponent = GetComponent<Text>();
            font = textComponent.font;
        }
    }

    private void Start()
    {
        CheckFont();
    }

    /// <summary>
    /// Public so it can be rerun when settings change; the dyslexia font is not used for
    /// languageIndex 6 to 9, which get the scene's own (or the Korean) font.
    /// </summary>
    public void CheckFont()
    {
        // Example: dyslexiaIndex 2 with languageIndex 7 still takes this branch, because 7 is
        // within 6..9. The dyslexia fonts are used only when dyslexiaIndex is non-zero and the
        // language is outside 6..9.
        if (SystemSaveSettings.instance.dyslexiaIndex == 0 || (SystemSaveSettings.instance.languageIndex >= 6 && SystemSaveSettings.instance.languageIndex <= 9))
        {
            if (textMeshComponent != null)
            {
                textMeshComponent.font = tmpFont;
                // The Korean font applies only to TextMeshPro text, only for languageIndex 6, and
                // only when the flag is set. Legacy Text keeps its cached font.
                if (SystemSaveSettings.instance.languageIndex == 6 && useKoreanIfLanguageIsSelected)
                {
                    textMeshComponent.font = TranslationsManager.instance.koreanFont;
                }
            }
            if (textComponent != null)
            {
                textComponent.font = font;
            }
        }
        else
        {
            if (textMeshComponent != null)
            {
                textMeshComponent.font = TranslationsManager.instance.tmpDyslexiaFont;
            }
            if (textComponent != null)
            {
                textComponent.font = TranslationsManager.instance.dyslexiafont;
            }
        }
    }
}
