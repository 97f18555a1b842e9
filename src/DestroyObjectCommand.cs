/*
 * An undoable delete that deactivates the object rather than destroying it, so Undo can bring back
 * the same instance. Do removes the object from JasonManager's listOfBoxes and from the player
 * spawn list. Undo adds it back to listOfBoxes whenever it is missing, and to the spawn list only
 * if its AssetData is tab 3, asset 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class DestroyObjectCommand : Command
{
    GameObject instance;

    public DestroyObjectCommand(GameObject instance)
    {
        this.instance = instance;
    }
    public override void Do()
    {
        instance.SetActive(false);

        if (JasonManager.instance.listOfBoxes.Contains(instance))
            JasonManager.instance.listOfBoxes.Remove(instance);
        if (LevelEditor.instance.playerSpawnsList.Contains(instance.GetComponent<AssetData>()))
            LevelEditor.instance.playerSpawnsList.Remove(instance.GetComponent<AssetData>());
    }

    public override void Undo()
    {
        instance.SetActive(true);

        if (!JasonManager.instance.listOfBoxes.Contains(instance))
            JasonManager.instance.listOfBoxes.Add(instance);
        // The object must carry AssetData here, because the GetComponent result is used directly.
        if (!LevelEditor.instance.playerSpawnsList.Contains(instance.GetComponent<AssetData>()) && instance.GetComponent<AssetData>().tabIndex == 3 && instance.GetComponent<AssetData>().assetIndex == 0)
            LevelEditor.instance.playerSpawnsList.Add(instance.GetComponent<AssetData>());
    }

    public override string ToString()
    {
        return "Destroy Object Command";
    }
}
