/*
 * Fills one row of a versus results screen with a player's body and face art, a highlight colour
 * for the winner, and that player's saved jump, fall and win counts.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class VersusEntry : MonoBehaviour
{
    public Image boxImg;
    public Image faceImg;
    public Image frame;
    public Color winColor;

    public TextMeshProUGUI jumpValueText;
    public TextMeshProUGUI fallValueText;
    public TextMeshProUGUI winValueText;

    public void SetupFaces(PlayerOutfit plOutfit)
    {
        boxImg.sprite = plOutfit.bodyArt;
        faceImg.sprite = plOutfit.faceSprRen.sprite;
    }

    public void SetWinner()
    {
        frame.color = winColor;
    }

    /// <summary>
    /// entryIndex selects the same slot in all three SaveManager counters.
    /// </summary>
    public void SetValues(int entryIndex)
    {
        jumpValueText.text = SaveManager.instance.versusJumps[entryIndex].ToString();
        fallValueText.text = SaveManager.instance.versusFalls[entryIndex].ToString();
        winValueText.text = SaveManager.instance.playerVersusWins[entryIndex].ToString();
    }
}
