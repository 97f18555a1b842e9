/*
 * A goal flag that ends the level once the number of players inside its trigger matches the
 * camera's player list. Start hides the rings and icons. In play (no LevelEditor instance) it
 * starts the electric particles when the object's first value is 1, and with more than one
 * controller it enlarges the collider and shows the rings and icons. Update picks the flag sprite
 * and material from that same value and bobs the flag when the value is nonzero. It also scales
 * two goal icons by how many players are inside. When the counts match, TriggerEndLevel writes
 * completion, best time, par, token and experience data into SaveManager, then starts the end
 * slate and fade.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using HeathenEngineering.UIX;

public class LevelReset : MonoBehaviour
{
    /// <summary>
    /// Set by TriggerEndLevel; from then on OnTriggerExit2D stops removing players, so the list
    /// stays at its final count.
    /// </summary>
    bool triggered;

    /// <summary>
    /// objValue[0], cast to int, indexes objectSprites and objectMaterials, so both arrays need an
    /// entry for every value used. Value 0 shows the pole and keeps the flag still; any other value
    /// hides the pole and bobs the flag.
    /// </summary>
    AssetData ad;


    public bool showDebug = true;
    public Color gizmosColor = Color.white;

    public SpriteRenderer flagObject;
    Camera cam;    

    public bool saveTimer = false;

    /// <summary>
    /// goalIcons is indexed alongside outerRings in Start, so it needs at least as many entries.
    /// Update reads indices 0 and 1 of goalIcons and goalIconTargetSizes when more than one
    /// controller is assigned, so each needs two entries.
    /// </summary>
    public List<GameObject> playersInGoal = new List<GameObject>();
    public List<GameObject> outerRings = new List<GameObject>();
    public List<Transform> goalIcons = new List<Transform>();
    Vector2 goalIconSize = new Vector2(1f, 1f);
    public List<Vector2> goalIconTargetSizes = new List<Vector2>();


    public GameObject poleObj;

    public ParticleSystem[] electricParticles;

    public Sprite[] objectSprites;

    public Material[] objectMaterials;

    [Space]
    public AnimationCurve movingCurve;
    float moveTimer;
    /// <summary>
    /// Captured in Start; the bobbing motion offsets only y from this point.
    /// </summary>
    Vector2 startPos;
    // Start is called before the first frame update
    void Start()
    {
        startPos = transform.position;

        ad = GetComponent<AssetData>();

        // Everything starts hidden, so the level editor's early return leaves the rings and icons
        // off.
        for (int i = 0; i < outerRings.Count; i++)
        {
            outerRings[i].SetActive(false);
            goalIcons[i].gameObject.SetActive(false);
        }

        if (LevelEditor.instance != null)
            return;

        if ((int)ad.objValue[0] == 1)
        {
            for (int i = 0; i < electricParticles.Length; i++)
            {
                electricParticles[i].Play();
            }
        }


        if (AssignControllerTest.instance.controllerIds.Count > 1)
        {
            // With several controllers the trigger area becomes 12 by 8 units so that more than
            // one player fits.
            GetComponent<BoxCollider2D>().size = new Vector2(12, 8);

            for (int i = 0; i < outerRings.Count; i++)
            {
                outerRings[i].SetActive(true);
                goalIcons[i].gameObject.SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < outerRings.Count; i++)
            {
                outerRings[i].SetActive(false);
            }
        }
    }

    [Header("Audio")]
    public AudioFiles goalAudio;
    // Update is called once per frame
    void Update()
    {
        flagObject.sprite = objectSprites[(int)ad.objValue[0]];
        flagObject.sharedMaterial = objectMaterials[(int)ad.objValue[0]];

        if ((int)ad.objValue[0] == 0)
        {
            poleObj.SetActive(true);
        }
        else
        {
            poleObj.SetActive(false);
            if (LevelEditor.instance == null)
            {
                // The timer runs at half speed, so after 2 seconds movingCurve is evaluated at 1.
                moveTimer += 0.5f * Time.deltaTime;

                transform.position = new Vector2(startPos.x, startPos.y + movingCurve.Evaluate(moveTimer));
            }
        }     

        if (AssignControllerTest.instance.controllerIds.Count > 1)
        {
            // Worked cases: 0 players hides both icons, 1 shows the first only, and 2 or more
            // shows both. The >= 1 branch resets the second icon to zero before the >= 2 branch
            // can enlarge it again.
            if (playersInGoal.Count == 0)
            {
                goalIconTargetSizes[0] = new Vector2(0, 0);
                goalIconTargetSizes[1] = new Vector2(0, 0);
            }
            if (playersInGoal.Count >= 1)
            {
                goalIconTargetSizes[0] = goalIconSize;
                goalIconTargetSizes[1] = new Vector2(0, 0);
            }
            if (playersInGoal.Count >= 2)
            {
                goalIconTargetSizes[1] = goalIconSize;
            }

            // Levels with an id below 200 hide the rings and icons every frame, even in
            // multiplayer; the scaling below still runs on the hidden icons.
            if (SaveManager.instance.currentHolder != null && SaveManager.instance.currentHolder.levelId < 200)
            {
                for (int i = 0; i < outerRings.Count; i++)
                {
                    outerRings[i].SetActive(false);
                    goalIcons[i].gameObject.SetActive(false);
                }
            }

            // Lerp with 5 * deltaTime eases the scale: at 60 fps the factor is about 0.083, so
            // each frame closes roughly 8% of the remaining gap.
            goalIcons[0].localScale = Vector2.Lerp(goalIcons[0].localScale, goalIconTargetSizes[0], 5 * Time.deltaTime);
            goalIcons[1].localScale = Vector2.Lerp(goalIcons[1].localScale, goalIconTargetSizes[1], 5 * Time.deltaTime);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Only layer 9 objects count as players, nothing is added while fading out, and Contains
        // keeps each player listed once.
        if (other.gameObject.layer == 9 && !FadeManager.instance.fadingOut && !playersInGoal.Contains(other.gameObject))
        {
            playersInGoal.Add(other.gameObject);            
        }

        // The count is re-tested on every entering collider, not only on players.
        if (playersInGoal.Count == CameraScript.instance.playerTargetList.Count)
        {
            TriggerEndLevel();
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.layer == 9 && !FadeManager.instance.fadingOut && playersInGoal.Contains(other.gameObject) && !triggered)
        {
            playersInGoal.Remove(other.gameObject);
        }
    }

    /// <summary>
    /// Experience starts at 7. A first completion under par without rotation gives 7 + 15 + 2 + 2 =
    /// 26, and a long level adds 25 more.
    /// </summary>
    void TriggerEndLevel()
    {        
        triggered = true;
        int addExp = 7;

        // Unlocks picked up during the level are merged into unlockedItems without duplicates.
        for (int i = 0; i < SaveManager.instance.listOfPickedUpUnlocks.Count; i++)
        {
            if (!SaveManager.instance.unlockedItems.Contains(SaveManager.instance.listOfPickedUpUnlocks[i]))
            {
                SaveManager.instance.unlockedItems.Add(SaveManager.instance.listOfPickedUpUnlocks[i]);
            }
        }

        SaveManager.instance.customSoundFilesPlayed.Clear();
        CameraScript.instance.timerActive = false;
        SaveManager.instance.latestCheckpoint = Vector2.zero;
        SoundEffectManager.instance.PlaySound(goalAudio);
        CameraScript.instance.customFollowTarget = transform;
        // A non-empty uLevelName shows EndSlateUploader's slate and returns early. That skips
        // completion records, experience, the regular end slate and PlatformScript.Save.
        if (SaveManager.instance.uLevelName != "")
        {
            SaveManager.instance.currentTokenGrabbed = false;
            StartCoroutine(EndSlateUploader.instance.ShowEndSlate());
            FadeManager.instance.endGameDelay = 0.5f;
            FadeManager.instance.SetNewFade(false, "");
            GetComponent<BoxCollider2D>().enabled = false;
            return;
        }

        // Holders flagged ignoreSave skip the completion, best-time and par records but can still
        // earn the bonuses further down.
        if (SaveManager.instance.currentHolder != null && !SaveManager.instance.currentHolder.ignoreSave)
        {
            if (!SaveManager.instance.completedLevels.Contains(SaveManager.instance.currentHolder.levelId))
            {
                SaveManager.instance.completedLevels.Add(SaveManager.instance.currentHolder.levelId);
                // completedTimer is kept parallel to completedLevels by index, so the timer at
                // index i belongs to the level at index i.
                SaveManager.instance.completedTimer.Add(SaveManager.instance.currentLevelTimer);
                Debug.Log("Added level for the first time");
                addExp += 15;
            }
            else if(SaveManager.instance.completedLevels.Contains(SaveManager.instance.currentHolder.levelId))
            {
                Debug.Log("level arealdy exist | " + SaveManager.instance.currentLevelTimer);
                // Finds the stored index for this level; a strictly faster time replaces the
                // stored time and adds 5 experience.
                for (int i = 0; i < SaveManager.instance.completedLevels.Count; i++)
                {
                    if (SaveManager.instance.currentHolder.levelId == SaveManager.instance.completedLevels[i])
                    {
                        if(SaveManager.instance.currentLevelTimer < SaveManager.instance.completedTimer[i])
                        {
                            SaveManager.instance.completedTimer[i] = SaveManager.instance.currentLevelTimer;
                            Debug.Log("changed tiem");
                            addExp += 5;
                        }
                    }
                }
            }

            // A level is added to the par list at most once, and only when its time is strictly
            // below parTime.
            if (!SaveManager.instance.completedLevelsWithPar.Contains(SaveManager.instance.currentHolder.levelId))
            {
                if (SaveManager.instance.currentLevelTimer < SaveManager.instance.currentHolder.parTime)
                {
                    SaveManager.instance.completedLevelsWithPar.Add(SaveManager.instance.currentHolder.levelId);
                }            
            }
        }

        // The par bonus is given whether or not ignoreSave is set.
        if(SaveManager.instance.currentHolder != null && SaveManager.instance.currentLevelTimer < SaveManager.instance.currentHolder.parTime)
        {
            addExp += 2;
        }

        if(!PlayerMovement.instance.usedRotation)
        {
            addExp += 2;
        }

        // The first rotation-free completion of a level runs the OneRotation achievement check and
        // records the level, so later runs skip both.
        if (SaveManager.instance.currentHolder != null && !PlayerMovement.instance.usedRotation)
        {
            if(!SaveManager.instance.completedLevelsWithNoRotation.Contains(SaveManager.instance.currentHolder.levelId))
            {
                AchievementManager.instance.CheckAchievement("OneRotation");
                SaveManager.instance.completedLevelsWithNoRotation.Add(SaveManager.instance.currentHolder.levelId);
            }
        }

        if (SaveManager.instance.currentTokenGrabbed)
        {
            if (SaveManager.instance.currentHolder != null)
            {
                // Each level's token is counted once; amountOfTokens rises only on the first grab.
                if (!SaveManager.instance.tokensGrabbed.Contains(SaveManager.instance.currentHolder.levelId))
                {
                    SaveManager.instance.tokensGrabbed.Add(SaveManager.instance.currentHolder.levelId);
                    SaveManager.instance.amountOfTokens += 1;
                }
            }
        }

        SaveManager.instance.currentTokenGrabbed = false;

        // Completing a long level clears its saved progress, so the next entry starts fresh.
        if (SaveManager.instance.currentHolder != null && SaveManager.instance.currentHolder.saveLongLevel)
        {
            SaveManager.instance.longLevelEventList.Clear();
            SaveManager.instance.longLevelPos = Vector3.zero;
            SaveManager.instance.longLevelRot = Quaternion.identity;
            SaveManager.instance.longLevelTimer = 0;
            addExp += 25;
        }

        // In level editor mode, expToGive is left unchanged.
        if (!SaveManager.instance.usingLevelEditor)
        {
            SaveManager.instance.expToGive = addExp;
        }

        EndSlateScript.instance.EnterEndSlate();
        FadeManager.instance.endGameDelay = 0.5f;
        FadeManager.instance.SetNewFade(false, "");
        // Disabling the collider stops further enter and exit events once the level has ended.
        GetComponent<BoxCollider2D>().enabled = false;
        // Saving comes last, after every SaveManager field above has been updated.
        PlatformScript.instance.Save();
    }

    void OnDrawGizmos()
    {
        if (!showDebug)
            return;

        Gizmos.color = gizmosColor;
        // The cube uses the transform's scale, not the collider size, so it may not match the
        // widened multiplayer trigger.
        Gizmos.DrawCube(transform.position, transform.localScale);
    }
}
