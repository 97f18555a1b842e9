/*
 * Holds editor data for a placed level asset and draws its ID-based connections while a level
 * editor exists. Half a second after Start, SetNewId either hands off to a component's own
 * CustomConnect or links this object to every other AssetData that shares its nonzero idIndex,
 * creating one line object per match. Update then keeps those lines anchored each frame, refreshes
 * idIndex from objValue, and spawns and follows a floating ID label. Scale animates the object's
 * size along a curve, and when it plays scaleDown it removes the label, the lines and the object
 * itself.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class AssetData : MonoBehaviour
{
    public bool objectScalable = true;
    [Header("Editor Things")]
    public float scalingValue = 0.5f;
    public bool hideInList;
    public int assetOrder;
    public string assetName;
    public string assetEditorDescription;
    public int tabIndex;
    public int assetIndex;
    public int idIndex;
    public int sortingIndex;
    /// <summary>
    /// Line objects created by SetNewId; entry i is paired with storedConnectionObjects[i] by
    /// index, so the two lists must be filled and cleared together.
    /// </summary>
    public List<GameObject> connectionList = new List<GameObject>();
    public List<GameObject> storedConnectionObjects = new List<GameObject>();
    public List<string> objString = new List<string>();
    public List<float> objValue = new List<float>();
    public List<bool> objBool = new List<bool>();
    public List<bool> invertedBool = new List<bool>();
    public List<float> objMin = new List<float>();
    public List<float> objMax = new List<float>();
    public List<float> objButtonPositiveValue = new List<float>();
    public List<float> objButtonNegativeValue = new List<float>();
    public List<bool> customPropertyEvent = new List<bool>();

    public float objectValue;

    public Sprite assetSprite;

    /// <summary>
    /// Duration in seconds of the Scale animation; perc = timer / rate runs from 0 to 1 over it.
    /// </summary>
    float rate = .2f;
    public AnimationCurve scaleUp;
    public AnimationCurve scaleDown;
    float timer;
    float perc;
    /// <summary>
    /// Full-size scale that the curves multiply; an x of zero counts as unset, and Scale then
    /// captures the current localScale.
    /// </summary>
    public Vector2 targetScale;

    /// <summary>
    /// Starts as the label prefab; Update replaces it with the spawned instance, so later code
    /// hides the instance rather than the prefab.
    /// </summary>
    public GameObject idVizObject;
    public IdVisualizer myIdViz;

    public int sortIndexObjValue;

    [Header("Connect Using ID")]
    public bool useConnections;
    public bool ignoreBeingTriggered;
    public int myObjectId;
    public int updateConnectionIndex;
    public GameObject linerenderPrefab;

    [Header("Object Properties")]
    public bool useObjectProperties;

    //dev save
    [Header("Dev Save")]
    public int saveIndex;

    // Start is called before the first frame update
    void Start()
    {
        // The scene-wide scan in SetNewId is deferred by half a second, so it also sees objects
        // created after this one in the meantime.
        Invoke("SetNewId", .5f);
    }

    public IEnumerator Scale(AnimationCurve curve)
    {
        if(targetScale.x == 0)
        {
            targetScale = transform.localScale;
        }

        timer = 0;
        perc = 0;

        // Clamping timer to rate makes perc land exactly on 1, which ends the loop; at 60 fps
        // (deltaTime about 0.0167) that takes 12 frames.
        while(perc < 1)
        {
            timer += Time.deltaTime;
            if(timer >= rate)
            {
                timer = rate;
            }
            perc = timer / rate;

            transform.localScale = new Vector2(targetScale.x * curve.Evaluate(perc), targetScale.y * curve.Evaluate(perc));

            yield return null;
        }

        // Only the scale-down animation is destructive: it removes the ID label, all connection
        // lines and finally this GameObject.
        if(curve == scaleDown)
        {
            if(myIdViz != null)
            {
                Destroy(myIdViz.gameObject);
                myIdViz = null;
            }

            for (int i = 0; i < connectionList.Count; i++)
            {
                Destroy(connectionList[i]);
            }

            connectionList.Clear();

            if(idVizObject != null)
            {
                idVizObject.SetActive(false);
            }

            Destroy(gameObject);

        }
    }

    // Update is called once per frame
    void Update()
    {
        if(LevelEditor.instance == null)
        {
            return;
        }

        //for editor
        if(objValue.Count > 0)
        {
            // myObjectId is used as an index into objValue, so it must be below objValue.Count
            // whenever the list is non-empty; e.g. objValue [0, 3] with myObjectId 1 gives idIndex
            // 3.
            idIndex = (int)objValue[myObjectId];
        }
        
        if(connectionList.Count > 0) //this means that this object is connected to another
        {
            for (int i = 0; i < connectionList.Count; i++)
            {
                connectionList[i].GetComponent<LineRenderer>().SetPosition(0, transform.position); //first one will always be the vis obj
                // A destroyed target compares equal to null in Unity, so its line collapses onto
                // this object instead of pointing at a stale position.
                if(storedConnectionObjects[i] != null)
                {
                    connectionList[i].GetComponent<LineRenderer>().SetPosition(1, storedConnectionObjects[i].transform.position);
                }
                else
                {
                    connectionList[i].GetComponent<LineRenderer>().SetPosition(1, transform.position);
                }
            }
        }

        //updating id visualizer to always be on top of a connect using id object
        if(idVizObject != null)
        {
            // Spawns the label once; myIdViz stays set afterwards, so later frames only update its
            // text and position.
            if(myIdViz == null)
            {
                GameObject idViz = Instantiate(idVizObject, transform.position, Quaternion.identity);
                myIdViz = idViz.GetComponent<IdVisualizer>();
                myIdViz.myParent = gameObject;

                idVizObject = idViz;
            }

            myIdViz.idText.text = idIndex.ToString();
            idVizObject.transform.position = transform.position;
        }
    }

    public void SetNewId()
    {

        if (linerenderPrefab == null || !useConnections || LevelEditor.instance == null)
        {
            return;
        }


        // Existing lines are discarded first, so repeated calls rebuild the connections instead of
        // stacking duplicates.
        for (int i = 0; i < connectionList.Count; i++)
        {
            Destroy(connectionList[i]);
        }
        connectionList.Clear();
        storedConnectionObjects.Clear();


        //check if this is one of the custom connection events
        if (CustomConnection())
        {
            return;
        }
        //check if connect using id is nothing (0)
        if (idIndex == 0)
        {
            return;
        }


        AssetData[] allObjects = FindObjectsOfType<AssetData>();

        for (int i = 0; i < allObjects.Length; i++)
        {
            // Matches every other AssetData with the same idIndex and skips any object flagged
            // ignoreBeingTriggered; e.g. three objects with idIndex 4 give each of them two lines.
            if (allObjects[i].idIndex == idIndex && allObjects[i].gameObject != gameObject && !allObjects[i].ignoreBeingTriggered)
            {
                GameObject line = Instantiate(linerenderPrefab, transform.position, Quaternion.identity);
                connectionList.Add(line);
                line.GetComponent<LineRenderer>().SetPosition(0, transform.position);
                line.GetComponent<LineRenderer>().SetPosition(1, allObjects[i].transform.position);
                storedConnectionObjects.Add(allObjects[i].gameObject);
            }
        }
    }

    /// <summary>
    /// Checks the component types in a fixed order, calls CustomConnect on the first one present
    /// and on no other, and returns true so that SetNewId stops.
    /// </summary>
    bool CustomConnection()
    {
        //if button
        if (GetComponent<ButtonInteract>() != null)
        {
            GetComponent<ButtonInteract>().CustomConnect();
            return true;
        }
        //if NPC
        if (GetComponent<NpcScript>() != null)
        {
            GetComponent<NpcScript>().CustomConnect();
            return true;
        }
        //if cutscene event
        if (GetComponent<EventLoopTrigger>() != null)
        {
            GetComponent<EventLoopTrigger>().CustomConnect();
            return true;
        }
        //if cutscene event
        if (GetComponent<EventDelayTrigger>() != null)
        {
            GetComponent<EventDelayTrigger>().CustomConnect();
            return true;
        }
        //if cutscene event
        if (GetComponent<EventCutsceneTrigger>() != null)
        {
            GetComponent<EventCutsceneTrigger>().CustomConnect();
            return true;
        }
        //if cutscene event
        if (GetComponent<EventStaticCameraTrigger>() != null)
        {
            GetComponent<EventStaticCameraTrigger>().CustomConnect();
            return true;
        }
        //if cutscene event
        if (GetComponent<EventOnStartTrigger>() != null)
        {
            GetComponent<EventOnStartTrigger>().CustomConnect();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Hides the ID label and destroys the connection lines, behind the same guard as SetNewId plus
    /// idIndex 0, so objects that never drew ID lines are left untouched.
    /// </summary>
    public void DeleteInEditor()
    {
        if (linerenderPrefab == null || !useConnections || idIndex == 0 || LevelEditor.instance == null)
        {
            return;
        }

        if(idVizObject != null)
        {
            idVizObject.SetActive(false);
        }

        for (int i = 0; i < connectionList.Count; i++)
        {
            Destroy(connectionList[i]);
        }

        connectionList.Clear();
    }
}
