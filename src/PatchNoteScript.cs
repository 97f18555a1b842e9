/*
 * Loads the PatchNotes text resource, translates each line, and builds one growing text block the
 * player can scroll while the patch notes menu node is current. Start calls ResetPosition, which
 * calls SetUpCredits, which schedules SplitLines at 0.1 s and SpawnTexts at 0.2 s. That order
 * matters because SpawnTexts reads the stringOutputs list that SplitLines fills. SpawnTexts
 * records the scroll limits that Update uses.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class PatchNoteScript : MonoBehaviour
{


    public TextMeshProUGUI creditsText;
    private GameObject credObject;
    public List<string> stringOutputs = new List<string>();
    public Transform bottomOfCreditsPosition;
    public Transform topOfScreenPosition;
    public Transform botScrollPos;
    private Vector2 savedCreditsPos;
    private Vector2 savedBotPos;
    private Vector2 initialBottomCredPos;
    private Vector2 topScroll;
    private float botDist;
    private float scrollSpeed = 150;
    private TextAsset myTextFile;

    private void Start()
    {

        initialBottomCredPos = bottomOfCreditsPosition.localPosition;
        myTextFile = (TextAsset)Resources.Load("PatchNotes");
        credObject = creditsText.gameObject;
        ResetPosition();
        
    }

    public void SetUpCredits()
    {

        Invoke("SplitLines", 0.1f);
        Invoke("SpawnTexts", 0.2f);

    }

    private void SplitLines()
    {

        stringOutputs.Clear();
        // Each piece split on the newline is passed whole to FindOutput as a lookup key and
        // wrapped in a white color tag.
        string[] lines = myTextFile.text.Split('\n');
        foreach (string sub in lines)
        {

            string line = TranslationsManager.instance.FindOutput(sub);
            string myOut = " <color=#FFFFFF>" + line + "</color>";
            stringOutputs.Add(myOut);

        }

    }

    private void SpawnTexts()
    {
        
        creditsText.text = "";
        
        bottomOfCreditsPosition.localPosition = initialBottomCredPos;
        // The height grows by 30 before each use; with 3 lines the sizes are 60, 90 and 120, and
        // the final line after the loop sets 150.
        float textHeight = 30;
        for(int i = 0; i < stringOutputs.Count; i++)
        {

            creditsText.rectTransform.sizeDelta = new Vector2(580, textHeight += 30);
            // The bottom marker starts from its initial position and moves down 30 per line, so it
            // tracks the end of the text.
            bottomOfCreditsPosition.transform.localPosition = new Vector2(0, bottomOfCreditsPosition.transform.localPosition.y - 30);
            creditsText.text += "\n";
            creditsText.text += stringOutputs[i];

            savedCreditsPos = creditsText.transform.localPosition;
            savedBotPos = bottomOfCreditsPosition.transform.localPosition;

        }

        creditsText.rectTransform.sizeDelta = new Vector2(580, textHeight += 30);

        topScroll = credObject.transform.localPosition;
        // This is the distance from the text's starting y to the last bottom marker, and it is the
        // upper y limit when scrolling.
        botDist = topScroll.y - savedBotPos.y;

    }

    void Update()
    {

        if (SettingsScript.instance.currentMenuNode != SettingsScript.instance.patchNotesNode)
        {

            return;

        }

        if (InputManager.instance.vMove < -0.1f)
        {
            
            // Negative vMove raises the text until its y reaches botDist.
            if (credObject.transform.localPosition.y < botDist)
            {

                credObject.transform.localPosition += (Vector3.up) * scrollSpeed * Time.deltaTime;
                return;

            }

        }

        if(InputManager.instance.vMove > 0.1f)
        {
            
            // Positive vMove lowers the text until it is back at its starting y.
            if (credObject.transform.localPosition.y > topScroll.y)
            {

                credObject.transform.localPosition -= (Vector3.up) * scrollSpeed * Time.deltaTime;

            }

        }
        
    }

    public void ResetPosition()
    {

        SetUpCredits();
        // This runs before the scheduled SpawnTexts, so it uses the bottom position saved by the
        // previous build, or the zero default on the first call.
        bottomOfCreditsPosition.transform.localPosition = savedBotPos;

    }

}
