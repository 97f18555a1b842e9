/*
 * Moves every player to this object's position when triggered and snaps the camera and its target
 * there at z -10. It then calls Trigger on each interactable whose id equals idsToTrigger, using a
 * list built 0.1 s after Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventMovePlayerTrigger : InteractBase
{
    public List<InteractBase> listOfInteractables = new List<InteractBase>();
    private AssetData ad;
    private int idsToTrigger;
    private void Start()
    {
        // get data from AssetData.cs
        ad = GetComponent<AssetData>();
        ad.idIndex = (int)ad.objValue[0];
        idsToTrigger = (int)ad.objValue[1];

        Invoke("EditorCheckInteractables", .1f);
    }
    public override void Trigger()
    {
        MovePlayer();

        // Players are moved before the linked objects fire, so those objects see the players at
        // the new spot.
        for (int i = 0; i < listOfInteractables.Count; i++)
        {
            listOfInteractables[i].Trigger();
        }
    }
    private void MovePlayer() {
        PlayerMovement[] allPlayers = FindObjectsOfType<PlayerMovement>();
        foreach (PlayerMovement plr in allPlayers)
        {
            plr.transform.position = transform.position;
        }
        // This moves the transform the camera targets, not only the camera itself, so targetObject
        // must be set.
        CameraScript.instance.targetObject.position = new Vector3(transform.position.x, transform.position.y, -10);
        CameraScript.instance.transform.position = new Vector3(transform.position.x, transform.position.y, -10);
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
            // Unlike the other triggers, this match does not skip assets flagged
            // ignoreBeingTriggered.
            if (theInteractables[i].GetComponent<AssetData>().idIndex == idsToTrigger 
                && theInteractables[i].GetComponent<AssetData>() != ad 
                && idsToTrigger != 0)
            {
                listOfInteractables.Add(theInteractables[i]);
            }
        }
    }
}
