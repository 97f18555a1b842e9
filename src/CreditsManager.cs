/*
 * Builds the credits from the Credits text resource and scrolls them up the screen. SetUpCredits
 * schedules SplitLines, SpawnTexts and SetSpeed by name at 0.1, 0.2 and 0.5 seconds, and
 * SpawnTexts reads the lines that SplitLines produced. The lines form one rich-text block, and its
 * length pushes the bottomOfCreditsPosition marker down. LateUpdate moves the text and the marker
 * up together until the marker passes topOfScreenPosition or A is pressed. It then either restarts
 * through ResetPosition or fades to MainMenu once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;

public class CreditsManager : MonoBehaviour
{
    public static CreditsManager instance;

    public TextMeshProUGUI creditsText;
    GameObject credObject;
    /// <summary>
    /// Zero until SetSpeed first runs, so on the first showing the text holds still for half a
    /// second.
    /// </summary>
    float movementSpeed;

    public Transform bottomOfCreditsPosition;
    public Transform topOfScreenPosition;

    Vector2 savedCreditsPos;

    Vector2 savedBotPos;
    public List<string> fullIds = new List<string>();
    public List<string> stringOutputs = new List<string>();
    public bool creditsActive = true;
    Vector2 initialBottomCredPos;

    public string headerColor;
    public string textColor;
    TextAsset myTextFile;
    float inputDelay;

    public bool backToMenuAfter;
    bool triggered;

    [Header("Final Cutscene")]
    public AudioSource creditsSong;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        initialBottomCredPos = bottomOfCreditsPosition.localPosition;
        myTextFile = (TextAsset)Resources.Load("Credits");
        credObject = creditsText.gameObject;
        ResetPosition();

        if (creditsSong != null) {
            // Music volume times master volume, for example 0.5 × 0.8 = 0.4.
            float vol = SystemSaveSettings.instance.musicVolume * SystemSaveSettings.instance.masterVolume;
            creditsSong.volume = vol;
            creditsSong.Play();
        }
    }

    public void SetUpCredits() {
        Invoke("SplitLines", 0.1f);
        Invoke("SpawnTexts", 0.2f);
        Invoke("SetSpeed", 0.5f);
    }

    void SplitLines() {
        fullIds.Clear();
        stringOutputs.Clear();
        string[] lines = myTextFile.text.Split('\n');
        foreach (string line in lines) {
            // A line with an empty first field shows its second field as body text. Otherwise the
            // first field is a translation key shown as a header. An empty line, with no comma,
            // shows as an empty body line.
            string[] fields = line.Split(new string[] { "," }, 3, StringSplitOptions.None);
            // This split keeps only the first field. fullIds gets one entry per line, so it stays
            // parallel to stringOutputs. Because of the three-way split above, a line ",A,B" shows
            // only A.
            string[] idAndRest = line.Split(new string[] { "," }, 2, StringSplitOptions.None);
            fullIds.Add(idAndRest[0]);
            if (idAndRest[0] == "") {
                string str = textColor + (fields.Length > 1 ? fields[1] : "") + "</color>";
                stringOutputs.Add(str);
            } else {     
                string headerText = TranslationsManager.instance.FindOutput(idAndRest[0]);
                string str = headerColor + headerText + "</color>";
                stringOutputs.Add(str);
            }
        }
    }


    void SpawnTexts() {
        creditsText.text = "";
        bottomOfCreditsPosition.localPosition = initialBottomCredPos;


        float recSize = 30;
        for (int i = 0;  i < stringOutputs.Count; i++)
        {
            // recSize += 30 yields the new value, so the first line sets the height to 60 and the
            // second to 90, and the marker drops 27 per line. For 3 lines the heights are 60, 90
            // and 120 and the marker drops 81, then 60 more after the loop, with a final height of
            // 150.
            creditsText.rectTransform.sizeDelta = new Vector2(850, recSize += 30);
            bottomOfCreditsPosition.transform.localPosition = new Vector2(0, bottomOfCreditsPosition.transform.localPosition.y - 27);
            creditsText.text += "\n";
            creditsText.text += stringOutputs[i];
            savedCreditsPos = creditsText.transform.localPosition;
            savedBotPos = bottomOfCreditsPosition.transform.localPosition;
        }

        bottomOfCreditsPosition.transform.localPosition = new Vector2(0, bottomOfCreditsPosition.transform.localPosition.y - 60);
        creditsText.rectTransform.sizeDelta = new Vector2(640, recSize += 30);

    }

    void SetSpeed() {
        movementSpeed = 35;
    }

    // Update is called once per frame
    void Update()
    {
        // Uses unscaled time, so the delay also runs out while paused.
        inputDelay -= Time.unscaledDeltaTime;
    }

    void LateUpdate()
    {
        if (creditsSong != null && triggered) {
            // Once the fade to the menu has started, each frame moves the volume 3 × deltaTime of
            // the remaining way toward 0, about 5% per frame at 60 fps.
            creditsSong.volume = Mathf.Lerp(creditsSong.volume, 0, 3 * Time.deltaTime);
        }

        if (!creditsActive) {
            return;
        }

        credObject.transform.localPosition += transform.up * movementSpeed * Time.unscaledDeltaTime;
        bottomOfCreditsPosition.localPosition += transform.up * movementSpeed * Time.unscaledDeltaTime;

        // && binds tighter than ||, so reaching the top ends the credits on its own, while A only
        // counts once inputDelay has run out.
        if (bottomOfCreditsPosition.transform.localPosition.y > topOfScreenPosition.localPosition.y || InputManager.instance.aBtnDwn && inputDelay <= 0)
        {
            if (!backToMenuAfter)
            {
                ResetPosition();
            } else
            {
                // triggered limits the fade request to a single call. Scrolling continues while
                // the fade runs.
                if (!triggered) {
                    FadeManager.instance.SetNewFade(false, "MainMenu");
                    triggered = true;

                }
            }

        }
    }

    /// <summary>
    /// Restarts the credits. The 0.1 second inputDelay keeps the press that ended them from ending
    /// them again at once. The text goes back to the marker's starting spot, and the marker takes
    /// savedBotPos from the last SpawnTexts until the newly scheduled SpawnTexts resets it.
    /// </summary>
    public void ResetPosition() {
        inputDelay = .1f;
        SetUpCredits();
        credObject.transform.localPosition = initialBottomCredPos;
        bottomOfCreditsPosition.transform.localPosition = savedBotPos;

        // Language indices 6 to 9 use tmpAltFont.
        if (SystemSaveSettings.instance.languageIndex == 6 || SystemSaveSettings.instance.languageIndex == 7 || SystemSaveSettings.instance.languageIndex == 8 || SystemSaveSettings.instance.languageIndex == 9)
        {
            creditsText.font = TranslationsManager.instance.tmpAltFont;
        } else {
            creditsText.font = TranslationsManager.instance.tmpNormalFont;
        }

    }

    public void ActivateCredits() {
        creditsActive = true;
    }

    /// <summary>
    /// Editor-only cube drawn at the bottom marker's world position.
    /// </summary>
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawCube(bottomOfCreditsPosition.transform.position, Vector3.one);
    }
}
