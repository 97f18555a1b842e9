/*
 * Switches the camera to a fixed view. An enter trigger saves the current follow mode, target and
 * zoom, then puts the camera in cutscene mode aimed at this object with targetCameraZoom. An exit
 * trigger restores the saved follow mode and clears the target. In both cases it then calls
 * Trigger on every interactable whose id equals idsToTrigger. Triggers are ignored while the level
 * editor is open, and there Update shows a marker sized by the chosen zoom instead.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventStaticCameraTrigger : InteractBase
{
    public List<InteractBase> listOfInteractables = new List<InteractBase>();
    public List<PlayerMovement> allPlayers = new List<PlayerMovement>();

    private AssetData ad;
    private int idsToTrigger;
    private float targetCameraZoom;
    private float oldZoom;
    
    public enum StaticCameraTriggerTypes { enter, exit };
    public StaticCameraTriggerTypes camTriggerType;

    public bool staticCameraActive;

    private CameraScript.CameraFollowTypes oldFollowType;
    private Transform oldTarget;
    public List<Vector2> markerSizes = new List<Vector2>();
    public GameObject customLinerender;
    public GameObject markerObject;

    private void Start()
    {
        // get data from AssetData.cs
        ad = GetComponent<AssetData>();
        ad.idIndex = (int)ad.objValue[0];
        idsToTrigger = (int)ad.objValue[1];
        targetCameraZoom = ad.objValue[2];
        // Only a value of 1 sets enter here; any other value leaves the serialized camTriggerType
        // unchanged.
        if(ad.objValue[3] == 1)
        {
            camTriggerType = StaticCameraTriggerTypes.enter;
        }
        Invoke("EditorCheckInteractables", .1f);
    }
    public override void Trigger()
    {
        // In the editor, neither the camera change nor the chained triggers happen.
        if(LevelEditor.instance != null)
        {
            return;
        }

        switch (camTriggerType)
        {
            case StaticCameraTriggerTypes.enter:
                staticCameraActive = true;

                PrepareStaticCamera();
                break;
            case StaticCameraTriggerTypes.exit:
                EndStaticCamera();
                break;
        }

        // Linked interactables fire after the camera change, for both enter and exit.
        for (int i = 0; i < listOfInteractables.Count; i++)
        {
            listOfInteractables[i].Trigger();
        }
    }
    private void Update()
    {
        if (LevelEditor.instance == null)
        {
            return;
        }

        if ((int)ad.objValue[3] == 1)
        {
            markerObject.SetActive(true);
            // markerSizes is indexed by the zoom minus 26, so a zoom of 26 uses the first entry
            // and the zoom must lie between 26 and 25 plus Count.
            markerObject.transform.localScale = markerSizes[((int)ad.objValue[2]) - 26];
        }
        else
        {
            markerObject.SetActive(false);
        }
    }
    private void PrepareStaticCamera()
    {
        oldFollowType = CameraScript.instance.camFollowType;
        CameraScript.instance.camFollowType = CameraScript.CameraFollowTypes.cutsceneMode;
        oldTarget = CameraScript.instance.targetObject;
        CameraScript.instance.targetObject = transform;
        oldZoom = CameraScript.instance.targetZoom;
        CameraScript.instance.targetZoom = targetCameraZoom;
    }
    private void EndStaticCamera()
    {
        // Restores the follow mode saved by this same object's enter trigger; oldFollowType is only set if
        // this object was itself triggered on enter.
        CameraScript.instance.camFollowType = oldFollowType;
        // On exit, the zoom is set to this exit object's own targetCameraZoom value.
        CameraScript.instance.targetZoom = targetCameraZoom;
        CameraScript.instance.targetObject = null;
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

        // get players
        PlayerMovement[] allPlayers = FindObjectsOfType<PlayerMovement>();
        for (int p = 0; p < allPlayers.Length; p++)
        {
            // Players are appended without clearing the list first, so each call adds the current
            // players again.
            this.allPlayers.Add(allPlayers[p]);
        }
    }
    public void CustomConnect()
    {
        AssetData[] allAssets = FindObjectsOfType(typeof(AssetData)) as AssetData[];
        for (int i = 0; i < allAssets.Length; i++)
        {
            // update custom connections
            if ((int)ad.objValue[ad.updateConnectionIndex] > 0 && allAssets[i].idIndex == (int)ad.objValue[ad.updateConnectionIndex] && 
                allAssets[i].gameObject != gameObject && !allAssets[i].ignoreBeingTriggered)
            {
                // A line is drawn only for a positive value at updateConnectionIndex, using
                // customLinerender.
                GameObject newLine = Instantiate(customLinerender, transform.position, Quaternion.identity);
                ad.connectionList.Add(newLine);
                newLine.GetComponent<LineRenderer>().SetPosition(0, transform.position);
                newLine.GetComponent<LineRenderer>().SetPosition(1, allAssets[i].transform.position);
                ad.storedConnectionObjects.Add(allAssets[i].gameObject);
            }
        }
    }
}
