/*
 * Drives the level camera: an empty target object is kept on the first player or between the first
 * two players, and the camera eases toward that target (or toward customFollowTarget) plus a shake
 * offset that fades away, while the orthographic size eases toward a target zoom. Start collects
 * and numbers the players, and DelayStart runs 0.1 seconds later to place the players and camera
 * at a saved checkpoint or long-level save point and start the parallax layers. Each Update
 * advances and shows the run timer, keeps the speedrun flags in SaveManager, feeds the camera
 * position to overlay materials and computes targetPos. LateUpdate then moves and rotates the
 * camera toward it.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;
using Rewired;

public class CameraScript : MonoBehaviour
{ 
    /// <summary>
    /// Players the camera follows, filled in Start from the first amountOfActivePlayers
    /// PlayerMovement objects found. DelayStart, LateUpdate and ResetTransform read element 0
    /// without a check, so the list must not be empty once play starts.
    /// </summary>
    public List<Transform> playerTargetList = new List<Transform>();
    /// <summary>
    /// Set by both Awake and SetCamera, so whichever CameraScript called either one last is the one
    /// other scripts reach.
    /// </summary>
    public static CameraScript instance;
    /// <summary>
    /// Point the camera follows. Start points it at an empty object it creates, and LateUpdate
    /// rewrites that object's position each frame outside cutscene mode.
    /// </summary>
    public Transform targetObject;
    /// <summary>
    /// When set, Update builds targetPos from this transform instead of targetObject.
    /// </summary>
    public Transform customFollowTarget;
    /// <summary>
    /// Camera position captured in Update and used as the Lerp start in LateUpdate.
    /// </summary>
    private Vector3 myPos;
    private Vector3 targetPos;
    /// <summary>
    /// Lerp rate per unscaled second. At 60 fps, 5 × 0.0167 ≈ 0.083, so the camera covers about 8%
    /// of the remaining distance each frame.
    /// </summary>
    private float followSpeed = 5f;
    /// <summary>
    /// Starting camera position; its y is the fixed height in horizontal follow mode.
    /// </summary>
    private Vector3 startPos;
    /// <summary>
    /// Shake offset added to the follow point. ShakeCam raises it and OffsetManagement eases it
    /// back to zero.
    /// </summary>
    public Vector3 offset;
    /// <summary>
    /// Seconds spent in the off-screen check; no player is pushed until it reaches 1.
    /// </summary>
    private float withinCameraTimer;
    /// <summary>
    /// horizontal pins the camera's y to its starting height, and cutsceneMode stops LateUpdate
    /// from moving targetObject onto the players.
    /// </summary>
    public enum CameraFollowTypes
    {
        horizontalAndVertical,
        horizontal,
        cutsceneMode
    }

    public CameraFollowTypes camFollowType;

    /// <summary>
    /// Orthographic size the camera eases toward outside screenshot mode. Update replaces a value
    /// of 0 with defaultZoom.
    /// </summary>
    public float targetZoom;
    /// <summary>
    /// Size the camera eases toward instead while screenshot mode is on.
    /// </summary>
    public float editorZoom;
    private float defaultZoom = 26f;
    private Camera myCam;
    /// <summary>
    /// Empty object created in Start. It is the default targetObject, and FindTarget restores it
    /// when targetObject becomes null.
    /// </summary>
    private GameObject spawnedTargetPos;

    public List<ParallaxScript> parallaxes = new List<ParallaxScript>();
    public Material[] overlayTextures;
    /// <summary>
    /// Camera position copied each Update; CloudScript reads it to scroll its materials.
    /// </summary>
    public Vector2 camPos;
    public float overlayValue = 0.0085f;

    [Header("UI")]
    public TextMeshProUGUI timerText;
    public TextMeshProUGUI savedTimeText;
    private bool uiVisible = true;
    /// <summary>
    /// Run time in seconds. It counts only while timerActive is true, and DelayStart restores it
    /// from SaveManager.
    /// </summary>
    public float timer;
    /// <summary>
    /// Outline scale per unit of orthographic size; groundMultiplier below does the same for the
    /// ground outline.
    /// </summary>
    public float grassMultiplier = 1f;
    public float groundMultiplier = 1f;

    private Player rewiredPlayer;
    private int leftStickInt;
    public ParallaxScript foregroundParallax;
    public float stoneValue;
    public Material stoneMaterial;
    public GameObject stoneOverlay;
    /// <summary>
    /// Grid step, in world units, that the stone overlays snap to.
    /// </summary>
    public float snap;
    public GameObject[] stoneOverlays;
    /// <summary>
    /// Seconds left for the camera to match the player's rotation. SetRotation sets it to 5 and
    /// Update counts it down.
    /// </summary>
    private float rotTimer;
    /// <summary>
    /// While true, Update advances SaveManager.currentLevelTimer and the speedrun flags, and Timers
    /// advances timer.
    /// </summary>
    public bool timerActive = false;

    [Header("Switch Specific Outline")]
    public Transform grassOutlineObject;
    public Transform groundOutlineObject;
    private void Awake()
    {
        instance = this;
    }

    public void SetCamera()
    {
        instance = this;
    }

    private void Start()
    {
        // The starting orthographic size becomes the first zoom target, and the starting position
        // fixes the height used by horizontal follow mode.
        myCam = GetComponent<Camera>();
        targetZoom = myCam.orthographicSize;
        startPos = transform.position;
        rewiredPlayer = ReInput.players.GetPlayer(0);
        leftStickInt = ReInput.mapping.GetActionId("LeftJoystickClick");

        // Players are taken in the order FindObjectsOfType returns them. For example, with 2
        // active players and 3 found, indices 0 and 1 are followed with playerId 0 and 1, and
        // index 2 is deactivated.
        PlayerMovement[] players = (PlayerMovement[]) FindObjectsOfType(typeof(PlayerMovement));
        for (int i = 0; i < players.Length; i++)
        {
            if (i < SaveManager.instance.amountOfActivePlayers)
            {
                playerTargetList.Add(players[i].transform);
                players[i].playerId = i;
            }
            else
            {
                players[i].gameObject.SetActive(false);
                Debug.Log("Set a player to false. Index " + i);
            }
        }
        // The empty object lets the camera follow a point that is not itself a player, such as the
        // midpoint between two players.
        spawnedTargetPos = new GameObject();
        targetObject = spawnedTargetPos.transform;
        // With more than one player the camera starts wider, at size 32 instead of its inherited
        // size.
        if(playerTargetList.Count > 1)
        {
            targetZoom = 32;
        }

        // Placement runs in a later frame, at least 0.1 seconds after Start.
        Invoke("DelayStart", 0.1f);

        // Before a run starts (timer inactive and under one second on the level timer), the
        // force-jump and game-speed flags are cleared when the settings hold zero. plJumpForce is
        // indexed once per controller id, so it needs at least that many entries.
        if(!timerActive)
        {
            if(SaveManager.instance.currentLevelTimer < 1f)
            {
                for (int i = 0; i < AssignControllerTest.instance.controllerIds.Count; i++)
                {
                    // Check if all players have a "zero" value as their jump force. If that is the case, dont enable force jump checker.
                    if(SystemSaveSettings.instance.plJumpForce[i] == 0)
                    {
                        // Remove from savemanager
                        SaveManager.instance.usingForceJump = false;
                    }
                }
            }
        }

        if(!timerActive)
        {
            if(SaveManager.instance.currentLevelTimer < 1f)
            {
                if(SystemSaveSettings.instance.gameSpeed == 0)
                {
                    SaveManager.instance.usingGameSpeed = false;
                }
            }
        }
    }

    /// <summary>
    /// Pushes each player who has left the screen back toward the camera with an impulse of 100.
    /// Update calls it only after 3 seconds of level time, with more than one input type and versus
    /// mode off.
    /// </summary>
    private void CheckPlayerPositionInCamera()
    {
        float height = Screen.height;
        float width = Screen.width;
        for (int i = 0; i < playerTargetList.Count; i++)
        {
            // Screen coordinates run from 0 to Screen.width and from 0 to Screen.height, so any
            // point outside that box is off screen.
            Vector2 targetInScreenSpace = myCam.WorldToScreenPoint(playerTargetList[i].position);
            // If off screen push player into cam
            if (targetInScreenSpace.x > width || targetInScreenSpace.x < 0 || targetInScreenSpace.y > height || targetInScreenSpace.y < 0)
            {
                // Until withinCameraTimer reaches 1 second, the method returns at the first
                // off-screen player, so no one is pushed that frame.
                if (withinCameraTimer < 1f) { return; }
                // The direction is normalized in 3D before z is dropped, so any z gap between the
                // camera and the player shortens the 2D push.
                Vector3 direction = (transform.position - playerTargetList[i].position).normalized;
                Vector2 dir = new Vector2(direction.x, direction.y);
                playerTargetList[i].GetComponent<Rigidbody2D>().AddForce(dir * 100f, ForceMode2D.Impulse);
            }
        }
    }

    /// <summary>
    /// Places the follow target, and, when a save exists, the players and the camera. The parallax
    /// layers start following only after that placement.
    /// </summary>
    public void DelayStart()
    {
        if (playerTargetList.Count > 1)
        {
            // The first target sits 80% of the way from player 0 to player 1. For example, x
            // values 0 and 10 give 8; LateUpdate later switches to the midpoint.
            targetObject.transform.position = Vector2.Lerp(playerTargetList[0].transform.position, playerTargetList[1].transform.position, 0.8f);
        }
        else
        {
            targetObject.transform.position = playerTargetList[0].transform.position;
        }
        // A checkpoint whose x is exactly 0 reads as no checkpoint. Restoring one moves every
        // player there, snaps the camera to it at z -10 and resumes the timer from the saved level
        // timer.
        if (SaveManager.instance.latestCheckpoint.x != 0)
        {
            for (int i = 0; i < playerTargetList.Count; i++)
            {
                playerTargetList[i].transform.position = SaveManager.instance.latestCheckpoint;
            }
            targetObject.transform.position = SaveManager.instance.latestCheckpoint;

            transform.position = new Vector3(targetObject.transform.position.x, targetObject.transform.position.y, -10f);

            timer = SaveManager.instance.currentLevelTimer;
        }
        else if (SaveManager.instance.currentHolder != null && SaveManager.instance.currentHolder.saveLongLevel && SaveManager.instance.longLevelPos.x != 0 && SaveManager.instance.longLevelPos.y != 0 && !EndSlateScript.instance.enteredEndSlate)
        {
            // The long-level resume applies only when the current holder asks for it, both saved
            // coordinates are nonzero and the end slate has not been entered. It restores the
            // position, rotation and timer that SaveLongLevel wrote.
            for (int i = 0; i < playerTargetList.Count; i++)
            {
                playerTargetList[i].transform.position = SaveManager.instance.longLevelPos;
                playerTargetList[i].transform.rotation = SaveManager.instance.longLevelRot;
            }
            targetObject.transform.position = SaveManager.instance.longLevelPos;

            transform.position = new Vector3(targetObject.transform.position.x, targetObject.transform.position.y, -10f);

            SaveManager.instance.currentLevelTimer = SaveManager.instance.longLevelTimer;
            timer = SaveManager.instance.longLevelTimer;
        }
        // We are starting the level, so reset the timer.
        else
        {
            // A fresh start sets the level timer to zero, which also re-arms the under-one-second
            // flag checks in Start and Update.
            SaveManager.instance.currentLevelTimer = 0f;
        }
        for (int i = 0; i < parallaxes.Count; i++)
        {
            parallaxes[i].StartFollow();
        }
        foregroundParallax.StartFollow();
    }

    void FindTarget()
    {
        targetObject = spawnedTargetPos.transform;
    }

    /// <summary>
    /// Advances timer while timerActive, shows it as hours:minutes:seconds:milliseconds and
    /// publishes it to AutoSplitterData. For 3725.5 s: minutes is 62, seconds 5, milliseconds 500,
    /// hours 62/60 cut to 1 and remaining minutes 2, which gives 01:02:05:500.
    /// </summary>
    private void Timers()
    {
        if (timerActive)
        {
            timer += Time.deltaTime;
        }
        float minutes = Mathf.Floor(timer / 60);
        float seconds = timer % 60;
        float milliseconds = (int)(timer * 1000f) % 1000;
        float hours = minutes / 60;
        float remainingMinutes = minutes % 60;
        
        int hoursInt = (int)hours;
        int minutesInt = (int)remainingMinutes;
        int secondsInt = (int)seconds;
        int millisecondsInt = (int)milliseconds;
        timerText.text = hoursInt.ToString("D2") + ":" + minutesInt.ToString("D2") + ":" + secondsInt.ToString("D2") + ":" + millisecondsInt.ToString("D3");
        AutoSplitterData.inGameTime = timer;
    }

    /// <summary>
    /// Eases each offset component toward zero at a rate of 10 per second. At 60 fps, a 4-unit
    /// offset drops to about 3.33 after one frame.
    /// </summary>
    private void OffsetManagement()
    {
        if (offset.x != 0)
        {
            offset.x = Mathf.Lerp(offset.x, 0f, 10f * Time.deltaTime);
        }
        if (offset.y != 0)
        {
            offset.y = Mathf.Lerp(offset.y, 0f, 10f * Time.deltaTime);
        }
    }

    /// <summary>
    /// A camshake setting of 1 ignores shakes. Each component is clamped to 0–4 before it is added,
    /// but the running offset is not, so shakes on back-to-back frames stack until OffsetManagement
    /// decays them.
    /// </summary>
    public void ShakeCam(Vector2 newValues)
    {
        if(SystemSaveSettings.instance.camshake == 1)
        {
            return;
        }

        newValues.x = Mathf.Clamp(newValues.x, 0f, 4f);
        newValues.y = Mathf.Clamp(newValues.y, 0f, 4f);

        offset.x += newValues.x;
        offset.y += newValues.y;
    }

    private void Update()
    {
        // The off-screen push runs only in multiplayer outside versus mode, and only after 3
        // seconds of level time.
        if(SaveManager.instance.currentLevelTimer > 3f)
        {
            if(AssignControllerTest.instance.playerInputType.Count > 1 && !GameModeManager.instance.versusModeActive)
            {
                withinCameraTimer += Time.deltaTime;
                CheckPlayerPositionInCamera();
            }
        }

        // While the clock runs, any nonzero jump force or game speed marks the run as using it.
        // The marks stay set, because only the branches below clear them, and only within a
        // level's first second.
        if(timerActive)
        {
            SaveManager.instance.currentLevelTimer += Time.deltaTime;
            for (int i = 0; i < AssignControllerTest.instance.controllerIds.Count; i++)
            {
                // Check if jump force is not equal to zero
                if(SystemSaveSettings.instance.plJumpForce[i] != 0)
                {
                    SaveManager.instance.usingForceJump = true;
                }
            }
            // Check if game speed boost is on
            if(SystemSaveSettings.instance.gameSpeed != 0)
            {
                SaveManager.instance.usingGameSpeed = true;
            }
        }
        else if (!timerActive)
        {
            if(SaveManager.instance.currentLevelTimer < 1f)
            {
                for (int i = 0; i < AssignControllerTest.instance.controllerIds.Count; i++)
                {
                    // Check if all players have a "zero" value as their jump force. If that is the case, dont enable force jump checker.
                    if(SystemSaveSettings.instance.plJumpForce[i] == 0)
                    {
                        // Remove from savemanager
                        SaveManager.instance.usingForceJump = false;
                    }
                }
            }
        }

        if(!timerActive)
        {
            if(SaveManager.instance.currentLevelTimer < 1f)
            {
                if(SystemSaveSettings.instance.gameSpeed == 0)
                {
                    SaveManager.instance.usingGameSpeed = false;
                }
            }
        }
        Timers();
        OffsetManagement();

        // The outlines scale with the orthographic size. The ground outline's x is 1.77 times its
        // y.
        grassOutlineObject.localScale = new Vector3(myCam.orthographicSize * grassMultiplier, myCam.orthographicSize * grassMultiplier, myCam.orthographicSize * grassMultiplier);
        groundOutlineObject.localScale = new Vector3(myCam.orthographicSize * groundMultiplier * 1.77f, myCam.orthographicSize * groundMultiplier, myCam.orthographicSize * groundMultiplier);

        if (targetObject == null)
        {
            FindTarget();
        }

        if(targetZoom == 0)
        {
            targetZoom = defaultZoom;
        }

        // Zoom uses unscaled time, so it keeps easing when the time scale is 0. Going from size 26
        // toward 32, one 60 fps frame moves it about 0.5.
        if(!LevelManager.instance.inScreenshotMode)
        {
            myCam.orthographicSize = Mathf.Lerp(myCam.orthographicSize, targetZoom, (5 * Time.unscaledDeltaTime));
        }
        else
        {
            myCam.orthographicSize = Mathf.Lerp(myCam.orthographicSize, editorZoom, (5 * Time.unscaledDeltaTime));
        }

        camPos = transform.position;

        // Overlay materials receive the camera position scaled by 0.0056 through their
        // CameraScreenPosition vector.
        Vector2 converter = camPos * 0.0056f;

        for (int i = 0; i < overlayTextures.Length; i++)
        {
            overlayTextures[i].SetVector("CameraScreenPosition", converter);
        }

        // Stone overlays sit at the camera position rounded to the nearest multiple of snap, so
        // they move in steps. For example, snap 2 and x 5.3 give 6.
        Vector3 stoneOverlayPos = new Vector3 (Mathf.Round(transform.position.x / snap) * snap, Mathf.Round(transform.position.y / snap) * snap, 0f);

        for (int i = 0; i < stoneOverlays.Length; i++)
        {
            stoneOverlays[i].transform.position = stoneOverlayPos;
        }

        // LateUpdate reads myPos and targetPos. If targetObject is null and no custom target is
        // set, targetPos keeps last frame's value.
        myPos = transform.position;

        if (customFollowTarget == null)
        {
            if(targetObject != null)
            {
                targetPos = new Vector3(targetObject.transform.position.x + offset.x, targetObject.transform.position.y + offset.y, -10);
            }
        }
        else
        {
            targetPos = new Vector3(customFollowTarget.position.x + offset.x, customFollowTarget.position.y + offset.y, -10);
        }

        // Can go below zero; readers only test whether it is above 0.
        rotTimer -= Time.deltaTime;
    }

    /// <summary>
    /// Moves the follow point onto the players, then eases the camera's position and rotation
    /// toward it. In screenshot mode the follow is skipped and movement input pans the camera
    /// instead.
    /// </summary>
    private void LateUpdate()
    {
        if (targetObject != null && !LevelManager.instance.inScreenshotMode)
        {
            if(camFollowType != CameraFollowTypes.cutsceneMode)
            {
                // With two or more players only the first two count, at their midpoint; a third
                // player does not move the target.
                if(playerTargetList.Count > 1)
                {
                    targetObject.transform.position = Vector2.Lerp(playerTargetList[0].transform.position, playerTargetList[1].transform.position, 0.5f);
                }
                else
                {
                    targetObject.transform.position = playerTargetList[0].transform.position;
                }
            }

            // While targetObject points at some other transform, the spawned object still tracks
            // player 0.
            if(targetObject != spawnedTargetPos.transform)
            {
                spawnedTargetPos.transform.position = playerTargetList[0].transform.position;
            }

            switch(camFollowType)
            {
                case CameraFollowTypes.horizontal:
                    // Horizontal mode keeps the camera at its starting height whatever the
                    // target's y.
                    targetPos.y = startPos.y;
                    break;
            }

            // While delayedFadeUp is positive, the factor 5000 × deltaTime is above 1 at normal
            // frame rates, and Lerp clamps it, so the camera jumps straight to targetPos.
            if(FadeManager.instance.delayedFadeUp > 0f)
            {
                transform.position = Vector3.Lerp(myPos, targetPos, 5000f * Time.unscaledDeltaTime);        
            }
            else
            {
                transform.position = Vector3.Lerp(myPos, targetPos, followSpeed * Time.unscaledDeltaTime);
            }

            // Either SetRotation's 5-second window or a crowd control camRotation timer turns the
            // camera toward the player's rotation; otherwise it eases back upright.
            if(rotTimer > 0 || CcMng.instance.camRotation > 0)
            {
                transform.rotation = Quaternion.Slerp(this.transform.rotation, PlayerMovement.instance.transform.rotation, 5f * Time.deltaTime);
            }
            else
            {
                transform.rotation = Quaternion.Slerp(this.transform.rotation, Quaternion.identity, 5f * Time.deltaTime);
            }
        }

        if(LevelManager.instance.inScreenshotMode)
        {
            float x = InputManager.instance.hMove;
            float y = InputManager.instance.vMove;
            // Pans 25 world units per unscaled second at full input, even when the time scale is
            // 0.
            Vector2 dir = new Vector2(x * 25f * Time.unscaledDeltaTime, y * 25f * Time.unscaledDeltaTime);
            transform.Translate(dir);
        }
    }

    /// <summary>
    /// Puts the follow target on player 0, or at the midpoint of players 0 and 1, the same way
    /// LateUpdate does, and returns it.
    /// </summary>
    public Transform ResetTransform()
    {
        if(playerTargetList.Count > 1)
        {
            targetObject.transform.position = Vector2.Lerp(playerTargetList[0].transform.position, playerTargetList[1].transform.position, 0.5f);
        }
        else
        {
            targetObject.transform.position = playerTargetList[0].transform.position;
        }
        return targetObject;
    }

    public void SetRotation()
    {
        rotTimer = 5f;
    }

    /// <summary>
    /// Stores the timer and PlayerMovement.instance's position and rotation in SaveManager, the
    /// values DelayStart's long-level branch restores, then calls PlatformScript.instance.Save().
    /// </summary>
    public void SaveLongLevel()
    {
        SaveManager.instance.longLevelTimer = instance.timer;
        SaveManager.instance.longLevelPos = PlayerMovement.instance.transform.position;
        SaveManager.instance.longLevelRot = PlayerMovement.instance.transform.rotation;
        PlatformScript.instance.Save();
    }

    /// <summary>
    /// Draws a red line in the scene view from the camera to its follow target.
    /// </summary>
    private void OnDrawGizmos()
    {
        if (targetObject != null)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawLine(transform.position, targetObject.position);
        }
    }       
}
