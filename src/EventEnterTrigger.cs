using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fires linked objects when a player (layer 9) enters the trigger. objValue[0] == 1 makes it fire
/// once, and objValue[1] is its own id.
/// </summary>
public class EventEnterTrigger : InteractBase
{
    public List<InteractBase> listOfInteractables = new List<InteractBase>();
    private AssetData ad;
    private bool oneTimeTrigger;
    private void Start()
    {
        ad = GetComponent<AssetData>();

        Invoke("EditorCheckInteractables", .1f);

        // set one time trigger
        if (ad.objValue[0] == 1)
        {
            oneTimeTrigger = true;
        }
    }
    private void Update()
    {
        // The id is copied every frame, so editor changes to objValue[1] show up immediately.
        ad.idIndex = (int)ad.objValue[1];
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        // make sure it's a Player
        if (other.gameObject.layer == 9)
        {
            Trigger();
        }
    }
    public override void Trigger()
    {
        // trigger the interactables
        for (int x = 0; x < listOfInteractables.Count; x++)
        {
            listOfInteractables[x].Trigger();
        }

        if (oneTimeTrigger)
        {
            // Deactivating after the first fire is what makes the trigger one-time; linked objects
            // still fire that time.
            gameObject.SetActive(false);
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
            if (theInteractables[i].GetComponent<AssetData>().idIndex == ad.idIndex 
                && theInteractables[i].GetComponent<AssetData>() != ad 
                && ad.idIndex != 0 
                && theInteractables[i].GetComponent<EventEnterTrigger>() == null
                && !theInteractables[i].GetComponent<AssetData>().ignoreBeingTriggered)
            {
                listOfInteractables.Add(theInteractables[i]);
            }
        }
    }
}
