/*
 * Runs a short cutscene when triggered. Every PlayerMovement has its input frozen, and the camera
 * switches to cutscene mode aimed at this object for cutsceneTime seconds before its previous
 * target and mode are restored. Alongside this, after delayTime seconds it calls Trigger on every
 * interactable whose id equals idsToTrigger. Start reads these settings from AssetData.objValue
 * and builds the target list a tenth of a second later through Invoke.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventCutsceneTrigger : InteractBase
{
    public List<InteractBase> listOfInteractables = new List<InteractBase>();
    private AssetData ad;
    private int idsToTrigger;
    private float delayTime;
    private float cutsceneTime;
    private bool inUse;
    public GameObject customLinerender;

    private void Start()
    {
        // get data from AssetData.cs
        ad = GetComponent<AssetData>();
        ad.idIndex = (int)ad.objValue[0];
        idsToTrigger = (int)ad.objValue[1];
        cutsceneTime = ad.objValue[2];
        delayTime = ad.objValue[3];
        
        // The 0.1 s delay lets other objects' Start run first, so their idIndex values are set
        // before they are matched here.
        Invoke("EditorCheckInteractables", .1f);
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
            // A match needs idIndex equal to idsToTrigger, a different AssetData than this one and
            // no ignoreBeingTriggered flag; a zero idsToTrigger matches nothing.
            if (theInteractables[i].GetComponent<AssetData>().idIndex == idsToTrigger && theInteractables[i]
                    .GetComponent<AssetData>() != ad && idsToTrigger != 0 && !theInteractables[i].GetComponent<AssetData>().ignoreBeingTriggered)
            {
                listOfInteractables.Add(theInteractables[i]);
            }
        }
    }
    
    public override void Trigger()
    {
        // inUse blocks a second Trigger until Cutscene has finished and cleared it.
        if (inUse)
        {
            return;
        }
        
        inUse = true;
        
        Debug.Log("Trigger");
        StartCoroutine(Cutscene());
        StartCoroutine(TriggerNext());
    }
    private IEnumerator Cutscene()
    {
        Debug.Log("Cutscene");
        PlayerMovement[] allPlayers = FindObjectsOfType<PlayerMovement>();
        for (int x = 0; x < allPlayers.Length; x++)
        {
            allPlayers[x].freezeInput = true;
        }
        
        // The old mode and target are kept in locals so this coroutine can put them back after the
        // wait.
        CameraScript.CameraFollowTypes oldFollowType = CameraScript.instance.camFollowType;
        CameraScript.instance.camFollowType = CameraScript.CameraFollowTypes.cutsceneMode;
        Transform oldTarget = CameraScript.instance.targetObject;
        CameraScript.instance.targetObject = transform;
        // Both coroutines start together, so with cutsceneTime 3 and delayTime 1 the linked
        // objects fire 2 seconds before the camera returns.
        yield return new WaitForSeconds(cutsceneTime);
        CameraScript.instance.targetObject = oldTarget;
        CameraScript.instance.camFollowType = oldFollowType;
        
        // Only the players found when the cutscene began are unfrozen here.
        for (int y = 0; y < allPlayers.Length; y++)
        {
            allPlayers[y].freezeInput = false;
        }

        inUse = false;
    }
    
    IEnumerator TriggerNext()
    {
        Debug.Log("Trigger NExt");
        yield return new WaitForSeconds(delayTime);
        // trigger the interactables after the delay
        for (int x = 0; x < listOfInteractables.Count; x++)
        {
            listOfInteractables[x].Trigger();
        }
    }
    public void CustomConnect()
    {
        AssetData[] allAssets = FindObjectsOfType(typeof(AssetData)) as AssetData[];
        // Each asset is tested twice: against the value at myObjectId, drawn with the asset's
        // default line prefab, and against a positive value at updateConnectionIndex, drawn with
        // customLinerender, so one asset can get two lines.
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
            if ((int)ad.objValue[ad.updateConnectionIndex] > 0 
                && allAssets[i].idIndex == (int)ad.objValue[ad.updateConnectionIndex] 
                && allAssets[i].gameObject != gameObject 
                && !allAssets[i].ignoreBeingTriggered)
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
