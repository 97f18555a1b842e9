/*
 * Fires its linked interactables once when a level starts outside the editor. 0.4 s after Start,
 * it gathers every interactable whose idIndex equals its own id, and it calls Trigger on each if
 * no LevelEditor instance exists. Its own Trigger does nothing, so other events cannot fire it
 * again. CustomConnect draws editor lines and uses a separate prefab for quest item assets.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventOnStartTrigger : InteractBase
{
    public List<InteractBase> listOfInteractables = new List<InteractBase>();
    private AssetData ad;
    private int idsToTrigger;
    [Header("Editor")]
    public GameObject questItemLinerenderer;

    private void Start()
    {
        // get data from AssetData.cs
        ad = GetComponent<AssetData>();
        ad.idIndex = (int)ad.objValue[0];
        // The object's own id is also the id it triggers, so its targets share its idIndex.
        idsToTrigger = (int)ad.objValue[0];

        // At 0.4 s this runs after the 0.1 s lookups scheduled by other triggers, so their lists
        // exist when they are triggered.
        Invoke("EditorCheckInteractables", .4f);
    }
    public void EditorCheckInteractables()
    {
        // clear the list first
        listOfInteractables.Clear();

        // now get a list of all scripts
        InteractBase[] theInteractables = FindObjectsOfType(typeof(InteractBase)) as InteractBase[];

        // find everything that has the id I need and add it to the list
        for (int i = 0; i < theInteractables.Length; i++)
        {
            if (theInteractables[i].GetComponent<AssetData>().idIndex == idsToTrigger && 
                theInteractables[i].GetComponent<AssetData>() != ad && 
                idsToTrigger != 0 &&
                !theInteractables[i].GetComponent<AssetData>().ignoreBeingTriggered)
            {
                listOfInteractables.Add(theInteractables[i]);
            }
        }

        // In the level editor the list is built only for display, and the targets fire only in
        // play.
        if(LevelEditor.instance == null)
        {
            for (int i = 0; i < listOfInteractables.Count; i++)
            {
                listOfInteractables[i].Trigger();
            }
        }
    }
    public override void Trigger()
    {
    }
    public void CustomConnect()
    {
        AssetData[] allAssets = FindObjectsOfType(typeof(AssetData)) as AssetData[];
        for (int i = 0; i < allAssets.Length; i++)
        {
            // update custom connections
            if (allAssets[i].idIndex == (int)ad.objValue[ad.updateConnectionIndex] && 
                allAssets[i].gameObject != gameObject && 
                !allAssets[i].ignoreBeingTriggered &&
                (int)ad.objValue[ad.updateConnectionIndex] != 0)
            {
                GameObject newLine = Instantiate(ad.linerenderPrefab, transform.position, Quaternion.identity);
                ad.connectionList.Add(newLine);
                newLine.GetComponent<LineRenderer>().SetPosition(0, transform.position);
                newLine.GetComponent<LineRenderer>().SetPosition(1, allAssets[i].transform.position);
                ad.storedConnectionObjects.Add(allAssets[i].gameObject);
            }

            // custom connect for for quest item
            if(allAssets[i].assetName == "QuestItemEditor_Pf" &&
                (int)ad.objValue[0] > 0 &&
                allAssets[i].idIndex == (int)ad.objValue[0] &&
                allAssets[i].gameObject != gameObject &&
                !allAssets[i].ignoreBeingTriggered)
            {
                // Quest item assets are matched by assetName and by an idIndex equal to a positive
                // objValue[0], and they are linked with questItemLinerenderer.
                GameObject newLine = Instantiate(questItemLinerenderer, transform.position, Quaternion.identity);
                ad.connectionList.Add(newLine);
                newLine.GetComponent<LineRenderer>().SetPosition(0, transform.position);
                newLine.GetComponent<LineRenderer>().SetPosition(1, allAssets[i].transform.position);
                ad.storedConnectionObjects.Add(allAssets[i].gameObject);
            }
        }
    }
}
