/*
 * Relays a trigger after a delay. When triggered, it waits delayValue seconds and then calls
 * Trigger on every interactable whose id equals idsToTrigger. The id, delay and target id come
 * from AssetData.objValue in Start, and the target list is built 0.1 s later. Trigger calls that
 * arrive while a delay is pending are ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventDelayTrigger : InteractBase
{
    public List<InteractBase> listOfInteractables = new List<InteractBase>();
    private AssetData ad;
    private float delayValue;
    private bool triggered;
    private int idsToTrigger;
    public GameObject customLinerender;

    private void Start()
    {
        // get data from AssetData.cs
        ad = GetComponent<AssetData>();
        ad.idIndex = (int)ad.objValue[0];
        delayValue = ad.objValue[1];
        idsToTrigger = (int)ad.objValue[2];

        Invoke("EditorCheckInteractables", .1f);
    }
    public override void Trigger()
    {
        if (!triggered)
        {
            StartCoroutine(Delay());
            // triggered stays true until Delay finishes, so repeat calls during the wait are
            // dropped rather than queued.
            triggered = true;
        }
    }
    private IEnumerator Delay()
    {
        yield return new WaitForSeconds(delayValue);
        // trigger the interactables after the delay
        for (int x = 0; x < listOfInteractables.Count; x++)
        {
            listOfInteractables[x].Trigger();
        }
        // The flag is cleared only after the loop, so a target that triggers this object back
        // during the loop is ignored.
        triggered = false;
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
        // A line is drawn only when the value at updateConnectionIndex is positive; each match
        // adds one line and records its target in storedConnectionObjects.
        for (int i = 0; i < allAssets.Length; i++)
        {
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
