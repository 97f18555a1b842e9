/*
 * Runs a quest-giver character. It collects the quest items whose quest id matches its own and the
 * objects it must trigger, then shows those items in a speech bubble that pops open or shut as any
 * player comes within 10 units. After a half-second wait, Update checks player distance, advances
 * the bubble's progress, checks deliveries, squishes and blinks; LateUpdate then applies the
 * bubble scale from the shared dialog fields. When every quest item has come within range, the NPC
 * turns happy and calls Trigger once on each linked object. In the level editor it only hides
 * pieces and draws connection lines.
 */
using System.Collections.Generic;
using UnityEngine;

public class NpcScript : InteractBase
{
    /// <summary>
    /// objValue is read as follows: [0] is this NPC's quest id, [1] is the id of the objects to
    /// trigger, and [2] equal to 1 means delivered items shrink away.
    /// </summary>
    AssetData ad;
    public List<QuestItem> listOfMyQuestItems = new List<QuestItem>();
    int idsToTrigger;
    public List<InteractBase> listOfInteractables = new List<InteractBase>();

    float startTimer;
    float firstTimer; //for unknown reasons you have to wait one extra frame to get all the data??? this is a tiny bit of time for that

    PlayerMovement[] allPl;

    float reactDistance = 10;

    float distanceToPlayer;

    public GameObject dialogNode;

    public GameObject templateItem;
    /// <summary>
    /// Kept index-aligned with listOfMyQuestItems; CloseQuestItem removes the same index from both
    /// lists.
    /// </summary>
    List<GameObject> speechBubbleItems = new List<GameObject>();

    public Transform moveNode;

    public SpriteRenderer speechBubbleRen;

    bool closeEnough;

    public AnimationCurve scaleUpCurve;
    public AnimationCurve scaleDownCurve;
    AnimationCurve currentCurve;

    float dialogRate = .5f;

    float dialogTimer;
    float dialogPerc;

    Vector2 startScale;
    Vector2 endScale;

    public SpriteRenderer questItemSprRen;

    bool finishedQuest;

    public AnimationCurve xSquishCurve;
    public AnimationCurve ySquishCurve;

    float timer;

    public Animator anim;
    public SpriteRenderer faceRen;
    public Sprite happyFace;
    public Sprite sadFace;
    public Sprite sadBlink;

    float blinkTimer;
    float blinkRate = 1;

    bool happyNpc;

    [Header("Audio")]
    public AudioFiles happyGhost;
    public AudioFiles sadGhost;
    bool playedSadGhost;

    void Start()
    {
        ad = GetComponent<AssetData>();
        // The ids are read here so they are ready before the lookup that Invoke delays by 0.1 s.
        ad.idIndex = (int)ad.objValue[0];
        idsToTrigger = (int)ad.objValue[1];

        Invoke(nameof(EditorCheckInteractables), .1f);

        if(LevelEditor.instance != null)
        {
            for (int i = 0; i < npcPiecesHideInEditor.Count; i++)
            {
                npcPiecesHideInEditor[i].SetActive(false);
            }
            return;
        }

        //disable NPC
        GetComponent<SpriteRenderer>().enabled = false;

        // Starting at progress 1 on the scale-down curve leaves the bubble in its closed state
        // until a player comes near.
        currentCurve = scaleDownCurve;
        dialogTimer = dialogRate;

        dialogPerc = 1;
        startScale = Vector2.one;
        endScale = Vector2.zero;

        anim = GetComponent<Animator>();

        GetComponent<BoxCollider2D>().isTrigger = true;
    }

    public void EditorCheckInteractables()
    {
        //when initializing, ignore if you have 0 connections then you can get the quest item and idsToTrigger
        listOfMyQuestItems.Clear();
        // Matches quest items to this NPC by comparing their questId with the id read from
        // objValue[0].
        QuestItem[] allQuestItems = (QuestItem[])FindObjectsOfType(typeof(QuestItem));
        for (int i = 0; i < allQuestItems.Length; i++)
        {
            if (allQuestItems[i].questId == ad.idIndex)
            {
                listOfMyQuestItems.Add(allQuestItems[i]);
            }
        }

        if (listOfMyQuestItems.Count > 0)
        {
            questItemSprRen.sprite = listOfMyQuestItems[0].GetComponent<SpriteRenderer>().sprite;
        }

        //get triggerable objects
        InteractBase[] allInteractables = (InteractBase[])FindObjectsOfType(typeof(InteractBase));

        Debug.Log(allInteractables.Length);

        for (int i = 0; i < allInteractables.Length; i++)
        {
            // Skips this object itself and objects flagged ignoreBeingTriggered. When idsToTrigger
            // is 0 it links nothing.
            if (allInteractables[i].GetComponent<AssetData>().idIndex == idsToTrigger && allInteractables[i].GetComponent<AssetData>() != ad && idsToTrigger != 0 && !allInteractables[i].GetComponent<AssetData>().ignoreBeingTriggered)
            {
                listOfInteractables.Add(allInteractables[i]);
            }
        }

        allPl = FindObjectsOfType<PlayerMovement>();

        if(LevelEditor.instance == null)
        {
            
            SetupSpeechBubble();
        }
    }

    void SetupSpeechBubble()
    {
        for(int i = 0; i < listOfMyQuestItems.Count; i++)
        {
            Vector2 pos = new Vector2(i * 8, 0);
            GameObject speechBubbleItem = Instantiate(templateItem, pos, Quaternion.identity);
            speechBubbleItem.SetActive(true);
            speechBubbleItem.transform.SetParent(moveNode);
            speechBubbleItem.transform.localScale = Vector3.one;
            speechBubbleItem.transform.localPosition = pos;
            // The width grows by 8 per item from 12, so the last pass leaves it at 12 + 8·(n−1);
            // for example, three items give 28.
            speechBubbleRen.size = new Vector2(12 + i * 8, 9);
            speechBubbleItem.GetComponent<SpriteRenderer>().sprite = listOfMyQuestItems[i].GetComponent<SpriteRenderer>().sprite;
            speechBubbleItems.Add(speechBubbleItem);
        }

        // Shifting by 4 per extra item (half the 8 spacing) keeps the row centred, e.g. 3 items
        // shift left by 8.
        int extraQuestItems = listOfMyQuestItems.Count - 1;

        moveNode.localPosition = new Vector2(moveNode.localPosition.x - (extraQuestItems * 4), moveNode.localPosition.y);

        Debug.Log(extraQuestItems + " list");
    }

    void Update()
    {
        if(LevelEditor.instance != null)
        {
            return;
        }

        firstTimer += Time.deltaTime;

        if(firstTimer < .5f)
        {
            return;
        }

        bool keepClose = false;

        // keepClose becomes true if at least one player is within reactDistance; destroyed players
        // are skipped.
        if(allPl.Length != 0)
        {
            for (int i = 0; i < allPl.Length; i++)
            {
                if (allPl[i] != null)
                {
                    distanceToPlayer = Vector2.Distance(transform.position, allPl[i].transform.position);
                    if (distanceToPlayer < reactDistance)
                    {
                        keepClose = true;
                    }
                }
            }
        }

        // These branches fire only when closeEnough changes, so the timers reset once per approach
        // or departure. The sad sound plays only on the first approach.
        if(keepClose && !closeEnough && !finishedQuest)
        {
            closeEnough = true;
            dialogTimer = 0;
            dialogPerc = 0;
            currentCurve = scaleUpCurve;

            startScale = Vector2.zero;
            endScale = Vector2.one;
            
            if(!playedSadGhost)
            {
                SoundEffectManager.instance.PlaySoundAtPosition(sadGhost).position = transform.position;
                playedSadGhost = true;
            }
        }
        else if(!keepClose && closeEnough && !finishedQuest)
        {
            closeEnough = false;
            dialogTimer = 0;
            dialogPerc = 0;
            currentCurve = scaleDownCurve;

            startScale = Vector2.one;
            endScale = Vector2.zero;
        }

        // Progress is clamped to 1: with dialogRate 0.5, a 0.1 s frame moves it by 0.2. LateUpdate
        // turns this progress into the bubble's scale.
        dialogTimer += Time.deltaTime;

        if (dialogTimer >= dialogRate)
        {
            dialogTimer = dialogRate;
        }

        dialogPerc = dialogTimer / dialogRate;

        // Runs after progress is computed, so a delivery this frame resets the bubble to progress
        // 0 before LateUpdate reads it.
        CloseQuestItem();

        VisualSquish();

        startTimer += Time.deltaTime;

        BlinkManager();
    }

    void VisualSquish()
    {
        // timer never resets, so any repetition of the squish comes from the curves' wrap mode.
        timer += Time.deltaTime;

        transform.localScale = new Vector2(xSquishCurve.Evaluate(timer), ySquishCurve.Evaluate(timer));
    }

    void CloseQuestItem()
    {
        for(int i = 0; i < listOfMyQuestItems.Count; i++)
        {
            // An item only has to be within reactDistance of the NPC to count as delivered; no
            // player position is checked here.
            if(Vector2.Distance(transform.position, listOfMyQuestItems[i].transform.position) < reactDistance)
            {
                dialogTimer = 0;
                dialogPerc = 0;
                currentCurve = scaleDownCurve;

                startScale = Vector2.one;
                endScale = Vector2.zero;

                speechBubbleItems[i].GetComponent<SpriteRenderer>().color = Color.gray;
                speechBubbleItems.RemoveAt(i);

                // Release and removal use the same index in both lists, so the bubble icons stay
                // matched to their items.
                listOfMyQuestItems[i].ReleaseConnection(true);
                GameObject quest = listOfMyQuestItems[i].gameObject;
                listOfMyQuestItems.RemoveAt(i);
                if (listOfMyQuestItems.Count == 0)
                {
                    happyNpc = true;
                    anim.SetBool("Happy", happyNpc);
                    SoundEffectManager.instance.PlaySoundAtPosition(happyGhost).position = transform.position;
                }

                if(ad.objValue[2] == 1)
                {
                    StartCoroutine(quest.GetComponent<QuestItem>().ScaleMeDown());
                }
            }
        }



        // startTimer only counts after the first half-second wait, so the quest can finish no
        // earlier than about one second in. An NPC with no quest items finishes at that point.
        if (startTimer >= .5f && !finishedQuest && listOfMyQuestItems.Count == 0)
        {
            finishedQuest = true;

            // finishedQuest stops this from running again and also stops the bubble reacting to
            // players.
            for (int i = 0; i < listOfInteractables.Count; i++)
            {
                listOfInteractables[i].Trigger();
            }
        }
    }

    void BlinkManager()
    {
        if(!happyNpc)
        {
            blinkTimer += Time.deltaTime;
            // Shows the blink sprite from blinkRate until blinkRate + 0.5 s, then restarts. The
            // int overload of Random.Range excludes 3, so the next gap is 1 or 2 seconds.
            if (blinkTimer >= blinkRate)
            {
                faceRen.sprite = sadBlink;
                if (blinkTimer >= blinkRate + .5f)
                {
                    blinkTimer = 0;
                    blinkRate = Random.Range(1, 3);
                }
            }
            else
            {
                faceRen.sprite = sadFace;
            }
        }
        else
        {
            faceRen.sprite = happyFace;
        }
    }

    private void LateUpdate()
    {
        if(LevelEditor.instance != null)
        {
            return;
        }

        // LerpUnclamped lets curve values outside 0–1 push the bubble's scale past its end points.
        dialogNode.transform.localScale = Vector2.LerpUnclamped(startScale, endScale, currentCurve.Evaluate(dialogPerc));
    }

    /// <summary>
    /// Draws editor lines from this NPC to every other object whose id matches the nonzero
    /// connection value. With a separate prefab, it also draws lines to quest item editor objects
    /// whose id matches objValue[0]. Each line and its target are recorded in the AssetData lists.
    /// </summary>
    public void CustomConnect()
    {
        AssetData[] allData = (AssetData[])FindObjectsOfType(typeof(AssetData));
        for (int i = 0; i < allData.Length; i++)
        {
            //connect to any object with this id, unless its this object
            if (allData[i].idIndex == (int)ad.objValue[ad.updateConnectionIndex] && allData[i].gameObject != gameObject && !allData[i].ignoreBeingTriggered && (int)ad.objValue[ad.updateConnectionIndex] != 0)
            {
                GameObject spawnedLine = Instantiate(ad.linerenderPrefab, transform.position, Quaternion.identity);
                ad.connectionList.Add(spawnedLine);
                spawnedLine.GetComponent<LineRenderer>().SetPosition(0, transform.position);
                spawnedLine.GetComponent<LineRenderer>().SetPosition(1, allData[i].transform.position);

                ad.storedConnectionObjects.Add(allData[i].gameObject);
            }

            //quest items
            if (allData[i].assetName == "QuestItemEditor_Pf" && (int)ad.objValue[0] > 0 && allData[i].idIndex == (int)ad.objValue[0] && allData[i].gameObject != gameObject && !allData[i].ignoreBeingTriggered)
            {
                GameObject questLine = Instantiate(questItemLinerenderer, transform.position, Quaternion.identity);
                ad.connectionList.Add(questLine);
                questLine.GetComponent<LineRenderer>().SetPosition(0, transform.position);
                questLine.GetComponent<LineRenderer>().SetPosition(1, allData[i].transform.position);

                ad.storedConnectionObjects.Add(allData[i].gameObject);
            }
        }
    }

    [Header("Editor")]
    public GameObject questItemLinerenderer;
    public GameObject hiddenPartsInEditor;
    /// <summary>
    /// Deactivated in Start when the level editor is running.
    /// </summary>
    public List<GameObject> npcPiecesHideInEditor = new List<GameObject>();
}
