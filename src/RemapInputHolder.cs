/*
 * Holds one player's keyboard and controller remap rows so they can all be hidden at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class RemapInputHolder : MonoBehaviour
{
    public List<RemapButtonKeyboard> keyboardButtons = new List<RemapButtonKeyboard>();
    public List<RemapButtonT> controllerButtons = new List<RemapButtonT>();

    public int playerIndex;

    /// <summary>
    /// Hides each listed row by scaling it to zero; the objects stay active and keep running
    /// Update. Both lists are then emptied, so a second call does nothing until they are refilled.
    /// </summary>
    public void UpdateButton()
    {
        foreach (RemapButtonKeyboard button in keyboardButtons)
        {
            button.transform.localScale = Vector3.zero;
        }

        foreach (RemapButtonT button in controllerButtons)
        {
            button.transform.localScale = Vector3.zero;
        }

        keyboardButtons.Clear();
        controllerButtons.Clear();
    }
}
