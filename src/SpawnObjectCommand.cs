/*
 * An undoable placement of an object. The first Do creates it through the caller's spawn delegate,
 * later Do calls reactivate that same instance, and Undo deactivates it. Both Do paths register
 * the object in JasonManager's listOfBoxes. They also add it to the pending paste group when the
 * mouse manager is adding new objects to a group, and to the player spawn list when its AssetData
 * is tab 3, asset 0. Undo removes it from the box and spawn lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnObjectCommand : Command
{
    /// <summary>
    /// Supplied by the caller to create the object. It must return a GameObject carrying AssetData,
    /// since Do reads that component right after the call.
    /// </summary>
    public delegate GameObject SpawnFunc(GameObject pf, bool setSortingOrder, int tabIndex, int assetIndex, int sortingOrderIndex, Vector2 spawnPos, Quaternion rotation, Vector3 scale);

    GameObject pf;
    bool setSortingOrder;
    int tabIndex;
    int assetIndex;
    int sortingOrderIndex;
    Vector2 spawnPos;
    Quaternion rotation;
    Vector3 scale;
    SpawnFunc onSpawn;
    bool placeInGroup;
    /// <summary>
    /// Null until the first Do. After that it holds the spawned object for every redo and undo, so
    /// Undo must not run before Do.
    /// </summary>
    private GameObject instance;
    public SpawnObjectCommand(GameObject pf, bool setSortingOrder, int tabIndex, int assetIndex, int sortingOrderIndex, Vector2 spawnPos, Quaternion rotation, Vector3 scale, SpawnFunc onSpawn)
    {
        this.pf = pf;
        this.setSortingOrder = setSortingOrder;
        this.tabIndex = tabIndex;
        this.assetIndex = assetIndex;
        this.sortingOrderIndex = sortingOrderIndex;
        this.spawnPos = spawnPos;
        this.rotation = rotation;
        this.scale = scale;
        this.onSpawn = onSpawn;
    }

    public override void Do()
    {
        if (instance == null)
        {
            if (MouseInputManager.instance.addNewObjectsToGroup)
            {
                // Each further paste is moved by the offset Paste grows one unit right and one down,
                // e.g. (1,-1) then (2,-2), the same for every object of that paste.
                if (LevelEditor.instance.amountOfPaste > 1)
                {
                    // spawnPos is overwritten here, but the offset is added only on the first Do,
                    // because a redo takes the else branch.
                    spawnPos = new Vector2(spawnPos.x + LevelEditor.instance.copySpawnOffset.x, spawnPos.y + LevelEditor.instance.copySpawnOffset.y);
                    Debug.Log("offset spawned");
                }
            }
            instance = onSpawn(pf, setSortingOrder, tabIndex, assetIndex, sortingOrderIndex, spawnPos, rotation, scale);
            if (!JasonManager.instance.listOfBoxes.Contains(instance))
                JasonManager.instance.listOfBoxes.Add(instance);
            if (MouseInputManager.instance.addNewObjectsToGroup && !MouseInputManager.instance.pastedObjectsToBeAddedGroup.Contains(instance))
                MouseInputManager.instance.pastedObjectsToBeAddedGroup.Add(instance);
            // Player spawns are recognized by tab index 3 and asset index 0 in the spawned
            // object's AssetData.
            if (!LevelEditor.instance.playerSpawnsList.Contains(instance.GetComponent<AssetData>()) && instance.GetComponent<AssetData>().tabIndex == 3 && instance.GetComponent<AssetData>().assetIndex == 0)
                LevelEditor.instance.playerSpawnsList.Add(instance.GetComponent<AssetData>());
        }
        else
        {
            // Redo reuses the deactivated object instead of spawning a new one, so changes made to
            // it persist across undo and redo.
            instance.SetActive(true);

            if (!JasonManager.instance.listOfBoxes.Contains(instance))
                JasonManager.instance.listOfBoxes.Add(instance);
            if (MouseInputManager.instance.addNewObjectsToGroup && !MouseInputManager.instance.pastedObjectsToBeAddedGroup.Contains(instance))
                MouseInputManager.instance.pastedObjectsToBeAddedGroup.Add(instance);
            if (!LevelEditor.instance.playerSpawnsList.Contains(instance.GetComponent<AssetData>()) && instance.GetComponent<AssetData>().tabIndex == 3 && instance.GetComponent<AssetData>().assetIndex == 0)
                LevelEditor.instance.playerSpawnsList.Add(instance.GetComponent<AssetData>());
        }
    }

    public override void Undo()
    {
        // The object is deactivated, not destroyed, so a later Do can bring it back. It is not
        // removed from pastedObjectsToBeAddedGroup.
        instance.SetActive(false);
        if (JasonManager.instance.listOfBoxes.Contains(instance))
            JasonManager.instance.listOfBoxes.Remove(instance);
        if (LevelEditor.instance.playerSpawnsList.Contains(instance.GetComponent<AssetData>()))
            LevelEditor.instance.playerSpawnsList.Remove(instance.GetComponent<AssetData>());
    }

    public override string ToString()
    {
        return "Spawn Object Command";
    }
}
