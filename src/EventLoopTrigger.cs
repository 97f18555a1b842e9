/*
 * Fires its linked interactables on a repeating timer. While active, Update adds frame time to a
 * timer, and each time the timer reaches loopRate it calls Trigger on every interactable whose id
 * equals idsToTrigger. maxTriggers caps the number of firings, and 0 means no cap. Trigger toggles
 * active, so other events can start and stop the loop. The settings come from AssetData.objValue
 * in Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventLoopTrigger : InteractBase
{
    public List<InteractBase> listOfInteractables = new List<InteractBase>();
    private AssetData ad;
    public bool active;
    public float loopRate = 2;
    private float timer;

    private int idsToTrigger;
    
    private int maxTriggers;
    private int curTriggers;
    
    public GameObject customLinerender;

    private void Start()
    {
        // get data from AssetData.cs
        ad = GetComponent<AssetData>();
        ad.idIndex = (int)ad.objValue[0];
        // A value of 1 starts the loop running; any other value leaves it off until triggered.
        if ((int)ad.objValue[1] == 1)
        {
            active = true;
        }
        loopRate = ad.objValue[2];
        idsToTrigger = (int)ad.objValue[3];
        maxTriggers = (int)ad.objValue[4];
        
        Invoke("EditorCheckInteractables", .1f);
    }
    private void Update()
    {
        // With no linked targets the timer runs regardless of active, and such firings only
        // advance curTriggers.
        if (active || listOfInteractables.Count == 0)
        {
            // With maxTriggers 3, firing stops once curTriggers reaches 3; a negative maxTriggers
            // fails both tests, so nothing fires.
            if (maxTriggers == 0 || (maxTriggers > 0 && curTriggers < maxTriggers))
            {
                timer += Time.deltaTime;
                if (timer >= loopRate)
                {
                    // Resetting to 0 instead of subtracting loopRate drops the overshoot, so a
                    // loopRate of 2 fires slightly more than 2 seconds apart.
                    timer = 0;
                    TriggerInteractables();
                }
            }
        }
    }
    public override void Trigger()
    {
        if (active)
        {
            active = false;
        }
        else
        {
            active = true;
        }
    }
    private void TriggerInteractables()
    {
        // The count rises once per firing, not once per target, and nothing here resets it.
        curTriggers++;
        // trigger the interactables
        for (int i = 0; i < listOfInteractables.Count; i++)
        {
            listOfInteractables[i].Trigger();
        }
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
    }
    public void CustomConnect()
    {
        AssetData[] allAssets = FindObjectsOfType(typeof(AssetData)) as AssetData[];
        // Default lines go to assets whose idIndex equals the value at myObjectId, and
        // customLinerender lines go to those matching a positive value at updateConnectionIndex.
        for (int i = 0; i < allAssets.Length; i++)
        {
            // creat custom connections
            if (allAssets[i].idIndex == (int)ad.objValue[ad.myObjectId] 
                && allAssets[i].gameObject != gameObject 
                && !allAssets[i].ignoreBeingTriggered
                && (int)ad.objValue[ad.myObjectId] != 0)
            {
                GameObject newLine = Instantiate(ad.linerenderPrefab, transform.position, Quaternion.identity);
                ad.connectionList.Add(newLine);
                newLine.GetComponent<LineRenderer>().SetPosition(0, transform.position);
                newLine.GetComponent<LineRenderer>().SetPosition(1, allAssets[i].transform.position);
                ad.storedConnectionObjects.Add(allAssets[i].gameObject);
            }

            // update custom connections
            if ((int)ad.objValue[ad.updateConnectionIndex] > 0 && allAssets[i].idIndex == (int)ad.objValue[ad.updateConnectionIndex] && 
                allAssets[i].gameObject != gameObject && !allAssets[i].ignoreBeingTriggered)
            {
                GameObject newLine = Instantiate(customLinerender, transform.position, Quaternion.identity);
                ad.connectionList.Add(newLine);
                newLine.GetComponent<LineRenderer>().SetPosition(0, transform.position);
                newLine.GetComponent<LineRenderer>().SetPosition(1, allAssets[i].transform.position);
                ad.storedConnectionObjects.Add(allAssets[i].gameObject);
            }
        }
    }
}
