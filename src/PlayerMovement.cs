/*
 * Drives a four-legged player body in 2D physics by growing and shrinking four legs (a, b, x, y)
 * from button input read through Rewired. Update, through NormalInput, moves each leg's length
 * toward maxLegLength or back to zero. FixedUpdate then compares those lengths with the limits and
 * applies rotation torque and leg impulses through PushDirection and RetractPushDirection. The
 * per-leg fields Push, Pushed, InPush, CoyBool and Delay carry a leg's progress between the two
 * loops and are only cleared once that leg is fully retracted. Update also handles the sliding
 * sound and particles, the fall timers, checkpoint resets and pause toggling. Coroutines started
 * from TwitchLeg feed fake button states and a fake axis into the same path.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.Rendering.PostProcessing;
using Rewired;
using UnityEngine.Audio;

/// <summary>
/// Awake stores each instance in the static instance field, so with several players only the one
/// that ran Awake last is reachable through it.
/// </summary>
public class PlayerMovement : MonoBehaviour {
	/// <summary>
	/// Angle in degrees by which PushDirection rotates leg a's push through Rotate, once a push
	/// succeeds; the b, x and y angles below work the same way.
	/// </summary>
	public float aPushAngle;
	[HideInInspector]
	public bool usedRotation;
	/// <summary>
	/// Seconds of jetpack fuel, counted down in Update only while usingJetPack is true.
	/// </summary>
	private float jetpackTimer;
	/// <summary>
	/// Set by FillJetPack when it is given a fuel of 0; it lets the legs jet with no timer.
	/// </summary>
	private bool endlessJetpack;
	private bool usingJetPack;

	public bool freezeInput;

	public string userName;

	public TextMeshPro myNameText;

	public bool twitchPlays;

	public int playerId;

	public static PlayerMovement instance;

	public Player rewiredPlayer;

	/// <summary>
	/// Rewired action ids, looked up by action name in Start so that per-frame input reads pass
	/// ints instead of strings.
	/// </summary>
	[HideInInspector]
	public int aButtonInt;
	[HideInInspector]
	public int bButtonInt;
	[HideInInspector]
	public int xButtonInt;
	[HideInInspector]
	public int yButtonInt;
	[HideInInspector]
	public int rbButtonInt;
	[HideInInspector]
	public int lbButtonInt;
	[HideInInspector]
	public int horizontalInt;
	[HideInInspector]
	public int verticalInt;
	[HideInInspector]
	public int selectBtnInt;
	[HideInInspector]
	public int startBtnInt;
	[HideInInspector]
	public int rightStickInt;

	private float restartTimer;

	public GameObject playerArtObject;
	/// <summary>
	/// Scale written to the art object every frame by WobblePlayer; a successful push squashes one
	/// axis to 0.9 and WobblePlayer eases it back toward startWobble.
	/// </summary>
	private Vector2 playerWobble;
	private Vector2 startWobble;

	public GameObject aLeg;
	public GameObject bLeg;
	public GameObject xLeg;
	public GameObject yLeg;
	private float aLegLength;
	private float bLegLength;
	private float xLegLength;
	private float yLegLength;

	private Rigidbody2D myRigid;

	private Vector2 aLegStart;
	private Vector2 bLegStart;
	private Vector2 xLegStart;
	private Vector2 yLegStart;

	/// <summary>
	/// Marks a push attempt during the current extension, so FixedUpdate calls PushDirection only
	/// once per extension; it is cleared only when the leg's length reaches 0.
	/// </summary>
	private bool aPush;
	private bool bPush;
	private bool xPush;
	private bool yPush;

	/// <summary>
	/// True after a push has actually fired; it blocks the coyote push and the half-length sound,
	/// and it is cleared by full retraction or by a push that found no contact.
	/// </summary>
	private bool aPushed;
	private bool bPushed;
	private bool xPushed;
	private bool yPushed;

	/// <summary>
	/// Set once a leg passes half length without having pushed; if the leg then returns to 0,
	/// FixedUpdate spends this flag on a retract push.
	/// </summary>
	private bool aInPush;
	private bool bInPush;
	private bool xInPush;
	private bool yInPush;

	/// <summary>
	/// Cooldown for the retract push: set to 0.5 s after each one and reduced by deltaTime in
	/// Update.
	/// </summary>
	private float aDelay;
	private float bDelay;
	private float xDelay;
	private float yDelay;

	/// <summary>
	/// Leg length as a fraction of maxLegLength, from 0 to 1, used to place the leg art between its
	/// inside and outside positions.
	/// </summary>
	private float aPerc;
	private float bPerc;
	private float xPerc;
	private float yPerc;

	[Header("Adjustable Variables")]
	public float rotationSpeed = 90;
	public float bPushAngle = -5f;
	public float xPushAngle = -1f;
	public float yPushAngle = -5f;
	/// <summary>
	/// Push angle of the last leg that pushed successfully; it keeps that value until the next
	/// successful push.
	/// </summary>
	private float legAdjust;
	public float extendSpeed = 6;
	public float retractSpeed = 9;
	/// <summary>
	/// With extendSpeed 6, a held leg reaches 0.8 in about 0.133 s; with retractSpeed 9 it gets
	/// back to 0 in about 0.089 s.
	/// </summary>
	public float maxLegLength = 0.8f;

	public Transform[] aChecks;
	public Transform[] bChecks;
	public Transform[] xChecks;
	public Transform[] yChecks;

	public float extendPushForce = 120f;
	public float forceMultiplier = 1;
	public float retractPushForce = 30f;
	public LayerMask collisionLayers;
	public LayerMask triggerLayers;
	public LayerMask slideLayers;
	/// <summary>
	/// Jetpack force is extendPushForce * 2.5, which is 300 with the defaults, applied every frame
	/// as a continuous Force rather than an Impulse.
	/// </summary>
	private float jetpackMultiplier = 2.5f;

	public Transform aLegTransformCheck;
	public Transform bLegTransformCheck;
	public Transform xLegTransformCheck;
	public Transform yLegTransformCheck;

	/// <summary>
	/// Helper transforms created in Start. Update moves each one to the midpoint of its leg's first
	/// two check transforms, so every check array needs at least two elements.
	/// </summary>
	private Transform aLegOutsideCheck;
	private Transform bLegOutsideCheck;
	private Transform xLegOutsideCheck;
	private Transform yLegOutsideCheck;

	public Transform[] legCheckTransforms;

	[Header("Leg Variables")]
	public GameObject aLegArt;
	public GameObject bLegArt;
	public GameObject xLegArt;
	public GameObject yLegArt;

	/// <summary>
	/// A leg that touches ground through this linecast before it is fully extended arms its
	/// CoyBool. Losing that contact while the button is still held then forces a push, so a push is
	/// not lost when the ground drops away early.
	/// </summary>
	public Transform aLegCoyoteCheck;
	public Transform bLegCoyoteCheck;
	public Transform xLegCoyoteCheck;
	public Transform yLegCoyoteCheck;
	private bool aCoyBool;
	private bool bCoyBool;
	private bool xCoyBool;
	private bool yCoyBool;

	private bool aButton;
	private bool bButton;
	private bool xButton;
	private bool yButton;

	private bool twitchAButtonDwn;
	private bool twitchBButtonDwn;
	private bool twitchXButtonDwn;
	private bool twitchYButtonDwn;
	private float twitchHorizontal; 

	/// <summary>
	/// Local positions of each leg's art at 0% and 100% extension; for example, leg a at aPerc 0.5
	/// lerps to (0, -0.175).
	/// </summary>
	private Vector2 aLegInsidePos = new Vector2(0,1.5f);
	private Vector2 aLegOutsidePos = new Vector2(0,-1.85f);
	private Vector2 bLegInsidePos = new Vector2(-1.5f,0f);
	private Vector2 bLegOutsidePos = new Vector2(1.85f,0f);
	private Vector2 xLegInsidePos = new Vector2(1.5f,0);
	private Vector2 xLegOutsidePos = new Vector2(-1.85f,0);
	private Vector2 yLegInsidePos = new Vector2(0,-1.5f);
	private Vector2 yLegOutsidePos = new Vector2(0,1.85f);

	public AnimationCurve xLegCurve;
	public AnimationCurve yLegCurve;

	/// <summary>
	/// Length in seconds of the leg squash animation. A successful push resets that leg's timer to
	/// 0, Update clamps it at 0.2, and timer/0.2 is evaluated on xLegCurve and yLegCurve.
	/// </summary>
	private float legRate = 0.2f;
	private float aLegTimer;
	private float aLegPerc;
	private float bLegTimer;
	private float bLegPerc;
	private float xLegTimer;
	private float xLegPerc;
	private float yLegTimer;
	private float yLegPerc;

	/// <summary>
	/// While any leg button is held, accPressTimer is reset to 0.3, and it counts down once all are
	/// released. The rotated button mapping is only recomputed while it is at or below 0, so the
	/// mapping stays fixed during a run of presses.
	/// </summary>
	private float accMax = 0.3f;
	private float accPressTimer;

	[Space]
	public Transform[] allLegBases;
	private Vector2 topLeg;
	private Vector2 rightLeg;
	private Vector2 botLeg;
	private Vector2 leftLeg;

	public Transform topLegTr;
	public Transform rightLegTr;
	public Transform leftLegTr;
	public Transform botLegTr;

	[HideInInspector]
	public PlayerAccessibility plAcc;

	public bool usingNormalInput;

	[Space]
	public float maxScaleValue = 1;

	/// <summary>
	/// Orientation in degrees built in Update from two Vector2.Angle results.
	/// </summary>
	public float angle;
	public float secondAngle;

	private float particleRate = 0.3f;

	public bool resetting;

	[Header("Sliding")]
	public Transform aSlideCheck;
	public Transform bSlideCheck;
	public Transform xSlideCheck;
	public Transform ySlideCheck;
	private bool aSlide;
	private bool bSlide;
	private bool xSlide;
	private bool ySlide;

	public ParticleSystem aSlideParticle;
	public ParticleSystem bSlideParticle;
	public ParticleSystem xSlideParticle;
	public ParticleSystem ySlideParticle;
	[HideInInspector]
	public AudioSource loopingSlide;

	[Header("Particles")]
	public GameObject landParticle;
	public GameObject landParticleSmall;
	public GameObject jumpParticle;
	private float particleTimer;
	public GameObject goodJumpParticle;
	public ParticleSystem jetpackParticle; 

	private float fallingTimer;

	[HideInInspector]
	public PlayerOutfit playerOutfit;
 
	[Header("Audio")]
	public AudioFiles pushSfx;
	public AudioFiles groundSlideSfx;
	public AudioFiles iceSlideSfx;
	public AudioFiles jumpSfx;
	public AudioFiles landSfx;
	public AudioFiles landHardSfx;
	public AudioFiles airPushSfx;
	public AudioFiles goodJobSfx;
	public AudioFiles woodSpringSfx;
	public AudioFiles jumpVoice;
	public AudioFiles hardLandVoice;

	private AudioFiles curSlideSfx;

	private float kickTimer = 60;
	[Header("Twitch")]
	private float gravTimer;
	private bool toggleGravity;

	[Header("Debug")]
	public bool flyMode;

	private RecordGameplay recorder;

	private float achFallTimer;

	/// <summary>
	/// Increased on every successful push and reset only by a landing fast enough to spawn
	/// particles in OnCollisionEnter2D.
	/// </summary>
	private int jumpsWithoutTouchingGround;

	/// <summary>
	/// For rotated input, the button each leg reads: 0 reads a, 1 reads b, 2 reads y and 3 reads x.
	/// </summary>
	private int aRotLeg;
	private int bRotLeg;
	private int xRotLeg;
	private int yRotLeg;

	void Awake() {
		instance = this;
	}

	// Use this for initialization
	void Start () {
		// Start creates eight new empty GameObjects for the transform and outside checks, which
		// replaces any transforms assigned to the public check fields in the Inspector.
		myRigid = GetComponent<Rigidbody2D>();
		playerOutfit = GetComponent<PlayerOutfit>();

		rewiredPlayer = ReInput.players.GetPlayer(playerId);
		horizontalInt = ReInput.mapping.GetActionId("Horizontal");
		verticalInt = ReInput.mapping.GetActionId("Vertical");
		aButtonInt = ReInput.mapping.GetActionId("aButton");
		bButtonInt = ReInput.mapping.GetActionId("bButton");
		xButtonInt = ReInput.mapping.GetActionId("xButton");
		yButtonInt = ReInput.mapping.GetActionId("yButton");
		rbButtonInt = ReInput.mapping.GetActionId("rbButton");
		lbButtonInt = ReInput.mapping.GetActionId("lbButton");
		selectBtnInt = ReInput.mapping.GetActionId("selectButton");
		startBtnInt = ReInput.mapping.GetActionId("startButton");
		rightStickInt = ReInput.mapping.GetActionId("RightJoystickClick");

        Debug.Log("Player start");

		// Target scale that WobblePlayer eases toward. playerWobble itself starts at zero, so
		// after Start the art grows from zero scale up to this value.
		startWobble = playerArtObject.transform.localScale;

		aLegTransformCheck = new GameObject().transform;
		bLegTransformCheck = new GameObject().transform;
		xLegTransformCheck = new GameObject().transform;
		yLegTransformCheck = new GameObject().transform;

		aLegOutsideCheck = new GameObject().transform;
		bLegOutsideCheck = new GameObject().transform;
		xLegOutsideCheck = new GameObject().transform;
		yLegOutsideCheck = new GameObject().transform;

		// Cached so that Update can put the legs back at their rest positions each frame after
		// scaling.
		aLegStart = aLeg.transform.localPosition;
		bLegStart = bLeg.transform.localPosition;
		xLegStart = xLeg.transform.localPosition;
		yLegStart = yLeg.transform.localPosition;

		// Unparenting the name text means it no longer follows the body's position or rotation.
		myNameText.transform.SetParent(null);

		if (SaveManager.instance.customPlayerSpawn) {
			transform.position = new Vector2(SaveManager.instance.editorCamPos.x,SaveManager.instance.editorCamPos.y);
		}

		recorder = GetComponent<RecordGameplay>();

		plAcc = GetComponent<PlayerAccessibility>();
	}
	
	// Update is called once per frame
	void Update () {
		// The drop-below check runs before the freeze check, so even a frozen player is reset when
		// it falls below bottomRespawnPoint; a value of 0 turns the check off.
		if (SaveManager.instance.currentHolder != null) { 
			if (SaveManager.instance.currentHolder.bottomRespawnPoint != 0 && transform.position.y < SaveManager.instance.currentHolder.bottomRespawnPoint) {
                ResetCheckpoint();
            }
        }

		// Everything below, including leg input, pausing and the gravity restore, is skipped while
		// input is frozen or the end slate has been entered.
		if (freezeInput || EndSlateScript.instance.enteredEndSlate) {
			return;
		}

		if (myNameText != null) {
			myNameText.text = userName;
			myNameText.transform.localScale = Vector2.zero;
		}

		aDelay -= Time.deltaTime;
		bDelay -= Time.deltaTime;
		xDelay -= Time.deltaTime;
		yDelay -= Time.deltaTime;

		particleTimer -= Time.deltaTime;

		// A 90° counter-clockwise turn gives angle 90 and secondAngle 0. A 90° clockwise turn
		// gives angle 90 and secondAngle 180, which is above 90, so angle becomes 270.
		angle = Vector2.Angle(transform.up,Vector2.up);
		secondAngle = Vector2.Angle(transform.right,Vector2.up);
		if (secondAngle > 90) {
			angle += 180;
		}

		// Uses unscaled time so that holding select also works while paused; after 0.3 s
		// ResetCheckpoint runs, and its resetting guard stops repeat calls.
		if (rewiredPlayer.GetButton(selectBtnInt)) {
			PauseManager.instance.resetTimer += Time.unscaledDeltaTime;
			if (PauseManager.instance.resetTimer > 0.3f) {
				ResetCheckpoint();
			}
		} else {
			PauseManager.instance.resetTimer = 0;
		}
		//Adjust jump strength
		if (SystemSaveSettings.instance.plJumpForce[playerId] == 0) {
			forceMultiplier = 1;
		}
		if (SystemSaveSettings.instance.plJumpForce[playerId] == 1) {
			forceMultiplier = 1.1f;
		}
		if (SystemSaveSettings.instance.plJumpForce[playerId] == 2) {
			forceMultiplier = 1.2f;
		}
		if (SystemSaveSettings.instance.plJumpForce[playerId] == 3) {
			forceMultiplier = 1.3f;
		}
		if (SaveManager.instance.usingLevelEditor) {
			forceMultiplier = 1;
		} 

		//LEG PUSH UPDATE

		//Find best values here for leg scaling
		topLeg = transform.position;
		leftLeg = transform.position;
		rightLeg = transform.position;
		botLeg = transform.position;
		//Compare and find the position and transforms for all legs, top, bottom, right , and left
		for (int i = 0; i < allLegBases.Length; i++) {
			if (allLegBases[i].transform.position.y > topLeg.y) {
				topLeg = allLegBases[i].transform.position;
				topLegTr = allLegBases[i];
			}
			if (allLegBases[i].transform.position.y < botLeg.y) {
				botLeg = allLegBases[i].transform.position;
				botLegTr = allLegBases[i];
			}
			if (allLegBases[i].transform.position.x > rightLeg.x) {
				rightLeg = allLegBases[i].transform.position;
				rightLegTr = allLegBases[i];
			}
			if (allLegBases[i].transform.position.x < leftLeg.x) {
				leftLeg = allLegBases[i].transform.position;
				leftLegTr = allLegBases[i];
			}
		}

		// Each squash timer climbs to legRate and stays there until a successful push sets it back
		// to 0.
		aLegTimer += Time.deltaTime;
		if (aLegTimer >= legRate) {
			aLegTimer = legRate;
		}
		aLegPerc = aLegTimer/legRate;
		aLegArt.transform.localScale = new Vector2(xLegCurve.Evaluate(aLegPerc),yLegCurve.Evaluate(aLegPerc));

		bLegTimer += Time.deltaTime;
		if (bLegTimer >= legRate) {
			bLegTimer = legRate;
		}
		bLegPerc = bLegTimer/legRate;
		bLegArt.transform.localScale = new Vector2(xLegCurve.Evaluate(bLegPerc),yLegCurve.Evaluate(bLegPerc));

		xLegTimer += Time.deltaTime;
		if (xLegTimer >= legRate) {
			xLegTimer = legRate;
		}
		xLegPerc = xLegTimer/legRate;
		xLegArt.transform.localScale = new Vector2(xLegCurve.Evaluate(xLegPerc),yLegCurve.Evaluate(xLegPerc));

		yLegTimer += Time.deltaTime;
		if (yLegTimer >= legRate) {
			yLegTimer = legRate;
		}
		yLegPerc = yLegTimer/legRate;
		yLegArt.transform.localScale = new Vector2(xLegCurve.Evaluate(yLegPerc),yLegCurve.Evaluate(yLegPerc));

		bool startPressed = rewiredPlayer.GetButtonDown(startBtnInt);
		bool bPressed = rewiredPlayer.GetButtonDown(bButtonInt);
		// && binds tighter than ||, so this toggles pause on start, or on b while paused, and in
		// both cases only when btnDelay has run out.
		if (startPressed && PauseManager.instance.btnDelay <= 0 || bPressed && PauseManager.instance.pauseActive && PauseManager.instance.btnDelay <= 0) {
			Debug.Log("pressing start from pl code: " + PauseManager.instance.pauseActive);
			PauseManager.instance.TogglePause(playerId);
		}

		// Leg input and sliding are only processed once PauseManager's delay has dropped below
		// zero.
		if (PauseManager.instance.delay < 0) {
			NormalInput();
			Sliding();
		}

		WobblePlayer();

		// Fuel only drains while jetting, and the particle system follows usingJetPack, which
		// NormalInput sets.
		if (usingJetPack) {
			jetpackTimer -= Time.deltaTime;
			if (!jetpackParticle.isEmitting) {
				jetpackParticle.Play();
			}
		} else {
			if (jetpackParticle.isPlaying) {
				jetpackParticle.Stop();
			}
		}

		//the art for the legs is positioned after the scaling, we need to move back to its starting point
		aLeg.transform.localPosition = aLegStart;
		bLeg.transform.localPosition = bLegStart;
		xLeg.transform.localPosition = xLegStart;
		yLeg.transform.localPosition = yLegStart;

		aLegTransformCheck.position = aLeg.transform.position;
		bLegTransformCheck.position = bLeg.transform.position;
		xLegTransformCheck.position = xLeg.transform.position;
		yLegTransformCheck.position = yLeg.transform.position;

		// These midpoints are where SpawnJumpParticle places jump particles.
		aLegOutsideCheck.position = Vector2.Lerp(aChecks[0].position,aChecks[1].position,0.5f);
		bLegOutsideCheck.position = Vector2.Lerp(bChecks[0].position,bChecks[1].position,0.5f);
		xLegOutsideCheck.position = Vector2.Lerp(xChecks[0].position,xChecks[1].position,0.5f);
		yLegOutsideCheck.position = Vector2.Lerp(yChecks[0].position,yChecks[1].position,0.5f);

		// Physics2D.gravity is global, so while the flip lasts it affects every body in the scene;
		// the countdown only runs on Updates that get past the freeze check.
		gravTimer -= Time.deltaTime;
		if (gravTimer < 0) {
			if (toggleGravity) {
				Physics2D.gravity = new Vector2(0,-9.81f);
				toggleGravity = false;
			}
		}
		CheckFalling();
	} 

	/// <summary>
	/// While resetting is true, further calls return at once. In versus mode the flag is cleared
	/// again right away, so every fall is counted; otherwise it stays set and the active scene's
	/// name is passed to FadeManager.SetNewFade.
	/// </summary>
	public void ResetCheckpoint() {
		
		if (resetting) {
			return;
		}

        resetting = true;

        if (SaveManager.instance.currentHolder != null) {
        	// Stored progress for long levels is cleared, so a reset does not bring the player
        	// back at the saved position.
        	if (SaveManager.instance.currentHolder.saveLongLevel) {
		    	SaveManager.instance.longLevelEventList.Clear();
		    	SaveManager.instance.longLevelPos = Vector2.zero;
		    	SaveManager.instance.longLevelRot = Quaternion.identity;
		    	SaveManager.instance.longLevelTimer = 0;
		    }
        }

        // This stops the slide sound but leaves the reference set, so Sliding will not request a
        // new source while it is still held.
        if (loopingSlide != null) {
			loopingSlide.Stop();
		}

		if (GameModeManager.instance.versusModeActive) {
			SaveManager.instance.versusFalls[playerId]++;
			GameModeManager.instance.PlayerDied(this);
			resetting = false;
			return;
		}

        Scene scene = SceneManager.GetActiveScene();
        FadeManager.instance.SetNewFade(false, scene.name);
    }

	//Any sliding or stuff on the leg, this is where we put it. Pretty basic currently
    void Sliding()
    {
        float distForRay = 0.1f;
        // Below this speed every slide flag is cleared and the looping sound is stopped and
        // released.
        if (myRigid.velocity.magnitude > 5f)
        {
            //Check if sliding
            RaycastHit2D aSlideHit = Physics2D.Raycast(aSlideCheck.position, -transform.up, distForRay, slideLayers);
            if (aSlideHit.collider != null && aSlideHit.collider.gameObject.GetComponent<GroundMaterial>() != null)
            {
                aSlide = true;
                if (!loopingSlide) {
                	curSlideSfx = GetSurface(aSlideHit);
					loopingSlide = SoundEffectManager.instance.GetLoopingSource(curSlideSfx);
				}
            }
            else
            {
                aSlide = false;
            }

            RaycastHit2D bSlideHit = Physics2D.Raycast(bSlideCheck.position, transform.right, distForRay, slideLayers);
            if (bSlideHit.collider != null && bSlideHit.collider.gameObject.GetComponent<GroundMaterial>() != null)
            {
                bSlide = true;
                if (!loopingSlide) {
                	curSlideSfx = GetSurface(bSlideHit);
					loopingSlide = SoundEffectManager.instance.GetLoopingSource(curSlideSfx);
				}
            }
            else
            {
                bSlide = false;
            }
            
            RaycastHit2D xSlideHit = Physics2D.Raycast(xSlideCheck.position, -transform.right, distForRay, slideLayers);
            if (xSlideHit.collider != null && xSlideHit.collider.gameObject.GetComponent<GroundMaterial>() != null)
            {
                xSlide = true;
                if (!loopingSlide) {
                	curSlideSfx = GetSurface(xSlideHit);
					loopingSlide = SoundEffectManager.instance.GetLoopingSource(curSlideSfx);
				}
            }
            else
            {
                xSlide = false;
            }

            RaycastHit2D ySlideHit = Physics2D.Raycast(ySlideCheck.position, transform.up, distForRay, slideLayers);
            if (ySlideHit.collider != null && ySlideHit.collider.gameObject.GetComponent<GroundMaterial>() != null)
            {
                ySlide = true;
                    if (!loopingSlide) {
                    	curSlideSfx = GetSurface(ySlideHit);
						loopingSlide = SoundEffectManager.instance.GetLoopingSource(curSlideSfx);
					}
            }
            else
            {
                ySlide = false;
            }
        }
        else
        {
            aSlide = false;
            bSlide = false;
            xSlide = false;
            ySlide = false;

            StopSlideLoop();
        }


        //The particle for when it is sliding
        if (aSlide && !aSlideParticle.isPlaying) {
            aSlideParticle.Play();
        } else {
        	if (!aSlide && aSlideParticle.isPlaying) {
        		aSlideParticle.Stop();
        	}
        }

        if (bSlide && !bSlideParticle.isPlaying) {
            bSlideParticle.Play();
        } else {
        	if (!bSlide && bSlideParticle.isPlaying) {
        		bSlideParticle.Stop();
        	}
        }

        if (xSlide && !xSlideParticle.isPlaying) {
            xSlideParticle.Play();
        } else {
        	if (!xSlide && xSlideParticle.isPlaying) {
        		xSlideParticle.Stop();
        	}
        }

        if (ySlide && !ySlideParticle.isPlaying) {
            ySlideParticle.Play();
        } else {
        	if (!ySlide && ySlideParticle.isPlaying) {
        		ySlideParticle.Stop();
        	}
        }

        // Once no leg is sliding, the loop is released so the next slide can choose a new surface
        // sound.
        if (!aSlide && !bSlide && !xSlide && !ySlide) {
	        StopSlideLoop();
	    }
    }

    /// <summary>
    /// Time builds up while the body falls faster than 5 units/s with gravity on and is not
    /// sliding. When the fall ends, a run of at least 3 s checks the achievement, and the timer
    /// then resets.
    /// </summary>
    private void CheckFalling() {
    	if (myRigid.velocity.y < -5 && myRigid.gravityScale != 0 && loopingSlide == null) {
    		achFallTimer += Time.deltaTime;
    		return;
    	} else {
    		if (achFallTimer >= 3) {
    			AchievementManager.instance.CheckAchievement("FallFourSeconds");
    		}

    		achFallTimer = 0;
    	}

    }

    /// <summary>
    /// Snow gives the ice slide sound; dirt and every other material give the ground sound. Callers
    /// must already have checked that the collider has a GroundMaterial.
    /// </summary>
    AudioFiles GetSurface(RaycastHit2D slideHit) {
    	GroundMaterial surfaceCheck = slideHit.collider.gameObject.GetComponent<GroundMaterial>();
    	if (surfaceCheck.groundMat == GroundMaterial.GroundMaterials.dirt) {
    		return groundSlideSfx;
    	} else if (surfaceCheck.groundMat == GroundMaterial.GroundMaterials.snow) {
    		return iceSlideSfx;
    	} else {
    		return groundSlideSfx;
    	}
    }

    void OnDestroy() {
    	if (loopingSlide != null) {
			loopingSlide.Stop();
		}
    }

    /// <summary>
    /// Setting the reference to null lets the next slide contact request a new looping source.
    /// </summary>
    void StopSlideLoop() {
    	if (loopingSlide != null) {
	        loopingSlide.Stop();
	        loopingSlide = null;
        }
    }

    public void ResetButtonPositions() {
    	// These are the same values NormalInput's rotated mapping passes when every leg is on its
    	// default side: aInt 0, bInt 1, yInt 3, xInt 2.
    	plAcc.SetUiPos(0,1,3,2);
    }

	/// <summary>
	/// plRotBtnAlong 0 reads each leg's own button. With 1, each leg reads whichever face button
	/// matches the screen side it currently faces, and any other value leaves last frame's button
	/// states in place. The disabled-leg returns below exit the whole method, so later legs and the
	/// scale and art updates at its end are skipped that frame.
	/// </summary>
	private void NormalInput() {
		if (SystemSaveSettings.instance.plRotBtnAlong[playerId] == 0) {
			aButton = rewiredPlayer.GetButton(aButtonInt);
			bButton = rewiredPlayer.GetButton(bButtonInt);
			xButton = rewiredPlayer.GetButton(xButtonInt);
			yButton = rewiredPlayer.GetButton(yButtonInt);
		}
		if (SystemSaveSettings.instance.plRotBtnAlong[playerId] == 1) {
			if (accPressTimer <= 0) {

				int aInt = 0;
				int bInt = 1;
				int xInt = 2;
				int yInt = 3;

				// Leg on the bottom reads a, on the right b, on the top y and on the left x. For
				// example, after a 180° turn leg a is on top, so aRotLeg becomes 2 and leg a
				// follows yButton. The Int values are the UI slots passed to SetUiPos.
				if (topLegTr == aSlideCheck) {
					aRotLeg = 2;
					aInt = 2;
				} 

				if (rightLegTr == aSlideCheck) {
					aRotLeg = 1;
					aInt = 3;
				} 

				if (leftLegTr == aSlideCheck) {
					aRotLeg = 3;
					aInt = 1;
				}

				if (botLegTr == aSlideCheck) {
					aRotLeg = 0;
				}

				if (topLegTr == bSlideCheck) {
					bRotLeg = 2;
					bInt = 0;
				} 

				if (leftLegTr == bSlideCheck) {
					bRotLeg = 3;
					bInt = 3;
				} 

				if (botLegTr == bSlideCheck) {
					bRotLeg = 0;
					bInt = 2;
				}

				if (rightLegTr == bSlideCheck) {
					bRotLeg = 1;
				}

				if (topLegTr == xSlideCheck) {
					xRotLeg = 2;
					yInt = 0;
				} 

				if (rightLegTr == xSlideCheck) {
					xRotLeg = 1;
					yInt = 1;
				} 

				if (botLegTr == xSlideCheck) {
					xRotLeg = 0;
					yInt = 2;
				}

				if (leftLegTr == xSlideCheck) {
					xRotLeg = 3;
				}

				if (rightLegTr == ySlideCheck) {
					yRotLeg = 1;
					xInt = 3;
				} 

				if (leftLegTr == ySlideCheck) {
					yRotLeg = 3;
					xInt = 1;
				} 

				if (botLegTr == ySlideCheck) {
					yRotLeg = 0;
					xInt = 0;
				}
				if (topLegTr == ySlideCheck) {
					yRotLeg = 2;
				}

				plAcc.SetUiPos(aInt,bInt,yInt,xInt);
			}

			if (aRotLeg == 0) {
				aButton = rewiredPlayer.GetButton(aButtonInt);
			} else if (aRotLeg == 1) {
				aButton = rewiredPlayer.GetButton(bButtonInt);
			}else if (aRotLeg == 2) {
				aButton = rewiredPlayer.GetButton(yButtonInt);
			}else if (aRotLeg == 3) {
				aButton = rewiredPlayer.GetButton(xButtonInt);
			}

			if (bRotLeg == 0) {
				bButton = rewiredPlayer.GetButton(aButtonInt);
			} else if (bRotLeg == 1) {
				bButton = rewiredPlayer.GetButton(bButtonInt);
			}else if (bRotLeg == 2) {
				bButton = rewiredPlayer.GetButton(yButtonInt);
			}else if (bRotLeg == 3) {
				bButton = rewiredPlayer.GetButton(xButtonInt);
			}

			if (xRotLeg == 0) {
				xButton = rewiredPlayer.GetButton(aButtonInt);
			} else if (xRotLeg == 1) {
				xButton = rewiredPlayer.GetButton(bButtonInt);
			}else if (xRotLeg == 2) {
				xButton = rewiredPlayer.GetButton(yButtonInt);
			}else if (xRotLeg == 3) {
				xButton = rewiredPlayer.GetButton(xButtonInt);
			}

			if (yRotLeg == 0) {
				yButton = rewiredPlayer.GetButton(aButtonInt);
			} else if (yRotLeg == 1) {
				yButton = rewiredPlayer.GetButton(bButtonInt);
			}else if (yRotLeg == 2) {
				yButton = rewiredPlayer.GetButton(yButtonInt);
			}else if (yRotLeg == 3) {
				yButton = rewiredPlayer.GetButton(xButtonInt);
			}
		}

		// A leg that has already pushed drops its InPush flag, so releasing it will not also
		// trigger a retract push.
		if (aPushed) {
			aInPush = false;
		}
		if (bPushed) {
			bInPush = false;
		}
		if (xPushed) {
			xInPush = false;
		}
		if (yPushed) {
			yInPush = false;
		}

		// Jetting stops when every leg button is released; an extending leg sets it again below
		// while fuel remains.
		if (!aButton && !bButton && !xButton && !yButton) {
			usingJetPack = false;
		}

		// Any leg press starts the camera timer and marks the run as active in AutoSplitterData;
		// the level id is only written when it is 100.
		if (aButton || bButton || xButton || yButton) {
			if (!EndSlateScript.instance.enteredEndSlate && !PauseManager.instance.pauseActive) {
				CameraScript.instance.timerActive = true;
				AutoSplitterData.isRunning = 1;
				if (SaveManager.instance.currentHolder != null) {
					if (SaveManager.instance.currentHolder.levelId == 100) {
						AutoSplitterData.levelID = SaveManager.instance.currentHolder.levelId;
					}
				}
			}
			
			accPressTimer = accMax;
		} else {
			accPressTimer -= Time.deltaTime;
		}

		// A leg extends on its real button, on its fake button state, or when CcMng forces this
		// leg through extendedLeg and extendLegTimer.
		if (aButton || twitchAButtonDwn || (CcMng.instance.extendedLeg == 0 && CcMng.instance.extendLegTimer > 0)) {
			if (CcMng.instance.disabledLeg == 0 && CcMng.instance.disabledLegTimer > 0 || CcMng.instance.inputFreeze > 0) {
				return;
			}
			// Growth is framerate independent: extendSpeed units per second, clamped at
			// maxLegLength.
			aLegLength += extendSpeed*Time.deltaTime;
			if (aLegLength >= maxLegLength) {
				aLegLength = maxLegLength;
			}
			CheckForInteract(aChecks);

			//SFX
			if (aLegLength > maxLegLength/2f && !aPushed) {
				if (!aInPush) {
					SoundEffectManager.instance.PlaySound(airPushSfx);
				}
				aInPush = true;
			}
			
			bool aTouching = Physics2D.Linecast(aChecks[0].position, aLegCoyoteCheck.position,collisionLayers.value);
			if (aTouching && aLegLength <maxLegLength) {
				aCoyBool = true;
			}
			if (aCoyBool && !aTouching && !aPushed) {
				aPush = true;
				// forcePush is true, so PushDirection skips the contact test and treats the push
				// as touching.
				PushDirection(Vector2.down,aChecks, extendPushForce*forceMultiplier, true, false);
			} 

			// Jet force is applied on every frame the leg is held while fuel, endless mode or
			// CcMng's jetpack is active.
			if (endlessJetpack || jetpackTimer > 0 || CcMng.instance.jetpack > 0) {
				JetPackLeg(Vector2.down,aChecks, extendPushForce*jetpackMultiplier);
				usingJetPack = true;
			}
		} else {
			// Retraction runs at retractSpeed; reaching 0 clears aPush and aPushed, so the next
			// extension can push again, and the coyote flag is cleared on every retracting frame.
			if (!aButton || !twitchAButtonDwn) {
				aLegLength -= retractSpeed*Time.deltaTime;
				if (aLegLength <= 0) {
					aLegLength = 0;
					aPush = false;
					aPushed = false;
				}
				aCoyBool = false;
			}
		}

		// Leg b follows the same steps as leg a, pushing along local right.
		if (bButton || twitchBButtonDwn || (CcMng.instance.extendedLeg == 1 && CcMng.instance.extendLegTimer > 0)) {
			if (CcMng.instance.disabledLeg == 1 && CcMng.instance.disabledLegTimer > 0 || CcMng.instance.inputFreeze > 0) {
				return;
			}
			bLegLength += extendSpeed*Time.deltaTime;
			if (bLegLength >= maxLegLength) {
				bLegLength = maxLegLength;
			}
			CheckForInteract(bChecks);
			
			//SFX
			if (bLegLength > maxLegLength/2f && !bPushed) {
				if (!bInPush) {
					SoundEffectManager.instance.PlaySound(airPushSfx);
				}
				bInPush = true;
			}
			
			bool bTouching = Physics2D.Linecast(bChecks[0].position, bLegCoyoteCheck.position,collisionLayers.value);
			if (bTouching && bLegLength <maxLegLength) {
				bCoyBool = true;
			}
			if (bCoyBool && !bTouching && !bPushed) {
				bPush = true;
				PushDirection(Vector2.right,bChecks, extendPushForce*forceMultiplier, true, false);
			} 

			if (endlessJetpack || jetpackTimer > 0 || CcMng.instance.jetpack > 0) {
				JetPackLeg(Vector2.right,bChecks, extendPushForce*jetpackMultiplier);
				usingJetPack = true;
			}
		} else {
			if (!bButton || !twitchBButtonDwn) {
				bLegLength -= retractSpeed*Time.deltaTime;
				if (bLegLength <= 0) {
					bLegLength = 0;
					bPush = false;
					bPushed = false;
				}
				bCoyBool = false;
			}
		}

		// Leg x follows the same steps, pushing along local left.
		if (xButton || twitchXButtonDwn || (CcMng.instance.extendedLeg == 2 && CcMng.instance.extendLegTimer > 0)) {
			if (CcMng.instance.disabledLeg == 2 && CcMng.instance.disabledLegTimer > 0 || CcMng.instance.inputFreeze > 0) {
				return;
			}
			xLegLength += extendSpeed*Time.deltaTime;
			if (xLegLength >= maxLegLength) {
				xLegLength = maxLegLength;
			}
			CheckForInteract(xChecks);
			
			//SFX
			if (xLegLength > maxLegLength/2f && !xPushed) {
				if (!xInPush) {
					SoundEffectManager.instance.PlaySound(airPushSfx);
				}
				xInPush = true;
			}
			
			bool xTouching = Physics2D.Linecast(xChecks[0].position, xLegCoyoteCheck.position,collisionLayers.value);
			if (xTouching && xLegLength <maxLegLength) {
				xCoyBool = true;
			}
			if (xCoyBool && !xTouching && !xPushed) {
				xPush = true;
				PushDirection(Vector2.left,xChecks, extendPushForce*forceMultiplier, true, false);
			} 

			if (endlessJetpack || jetpackTimer > 0 || CcMng.instance.jetpack > 0) {
				JetPackLeg(Vector2.left,xChecks, extendPushForce*jetpackMultiplier);
				usingJetPack = true;
			}
		} else {
			if (!xButton || !twitchXButtonDwn) {
				xLegLength -= retractSpeed*Time.deltaTime;
				if (xLegLength <= 0) {
					xLegLength = 0;
					xPush = false;
					xPushed = false;
				}
				xCoyBool = false;
			}
		}

		// Leg y follows the same steps, pushing along local up.
		if (yButton || twitchYButtonDwn || (CcMng.instance.extendedLeg == 3 && CcMng.instance.extendLegTimer > 0)) {
			if (CcMng.instance.disabledLeg == 3 && CcMng.instance.disabledLegTimer > 0 || CcMng.instance.inputFreeze > 0) {
				return;
			}
			yLegLength += extendSpeed*Time.deltaTime;
			if (yLegLength >= maxLegLength) {
				yLegLength = maxLegLength;
			}
			CheckForInteract(yChecks);
			
			//SFX
			if (yLegLength > maxLegLength/2f && !yPushed) {
				if (!yInPush) {
					SoundEffectManager.instance.PlaySound(airPushSfx);
				}
				yInPush = true;
			}
			
			bool yTouching = Physics2D.Linecast(yChecks[0].position, yLegCoyoteCheck.position,collisionLayers.value);
			if (yTouching && yLegLength <maxLegLength) {
				yCoyBool = true;
			}
			if (yCoyBool && !yTouching && !yPushed) {
				yPush = true;
				PushDirection(Vector2.up,yChecks, extendPushForce*forceMultiplier, true, false);
			} 

			if (endlessJetpack || jetpackTimer > 0 || CcMng.instance.jetpack > 0) {
				JetPackLeg(Vector2.up,yChecks, extendPushForce*jetpackMultiplier);
				usingJetPack = true;
			}
		} else {
			if (!yButton || !twitchYButtonDwn) {
				yLegLength -= retractSpeed*Time.deltaTime;
				if (yLegLength <= 0) {
					yLegLength = 0;
					yPush = false;
					yPushed = false;
				}
				yCoyBool = false;
			}
		}

		aPerc = aLegLength/maxLegLength;
		bPerc = bLegLength/maxLegLength;
		xPerc = xLegLength/maxLegLength;
		yPerc = yLegLength/maxLegLength;

		// Legs a and y stretch along their local Y axis and b and x along X; the length itself is
		// the scale, so maxLegLength 0.8 means a scale of 0.8.
		aLeg.transform.localScale = new Vector3(aLeg.transform.localScale.x,aLegLength,1);
		bLeg.transform.localScale = new Vector3(bLegLength,bLeg.transform.localScale.y,1);
		xLeg.transform.localScale = new Vector3(xLegLength,xLeg.transform.localScale.y,1);
		yLeg.transform.localScale = new Vector3(yLeg.transform.localScale.x,yLegLength,1);

		aLegArt.transform.localPosition = Vector2.Lerp(aLegInsidePos,aLegOutsidePos,aPerc);
		bLegArt.transform.localPosition = Vector2.Lerp(bLegInsidePos,bLegOutsidePos,bPerc);
		xLegArt.transform.localPosition = Vector2.Lerp(xLegInsidePos,xLegOutsidePos,xPerc);
		yLegArt.transform.localPosition = Vector2.Lerp(yLegInsidePos,yLegOutsidePos,yPerc); 
	}

	/// <summary>
	/// Casts 0.1 units along the body's up from every check on triggerLayers and calls Trigger on
	/// each InteractBase it hits. Because NormalInput calls this on every frame a leg is extending,
	/// Trigger can be called on many frames in a row.
	/// </summary>
	private void CheckForInteract(Transform[] dirChecks) {
		for (int i = 0; i < dirChecks.Length; i++) {
			RaycastHit2D interactHit = Physics2D.Raycast(dirChecks[i].transform.position, transform.up, 0.1f, triggerLayers.value);
			if (interactHit.collider != null) {
				if (interactHit.collider.gameObject.GetComponent<InteractBase>() != null) {
					interactHit.collider.gameObject.GetComponent<InteractBase>().Trigger();
				}
			}
		}
	}

	/// <summary>
	/// A fuel of 0 turns on endless mode; any other value is the number of seconds of jetting left.
	/// </summary>
	public void FillJetPack(float jetpackFuel) {
		if (jetpackFuel == 0) {
			endlessJetpack = true;
		}
		jetpackTimer = jetpackFuel;
	}

	//Jetpack Function
	private void JetPackLeg(Vector2 dir, Transform[] dirChecks, float forceValue) {
		//If the player isnt already busy with a face, update the face
		if (!playerOutfit.faceBusy)
	    {
	        if (SoundEffectManager.instance != null) {
	            SoundEffectManager.instance.PlaySound(pushSfx);
	        }
	        StartCoroutine(playerOutfit.ChangeFace(playerOutfit.pushFace, 0.3f));
	    }
		//Add force to rigidbody
		 
		dir *= forceValue;
		Vector3 newDir = transform.TransformVector(dir);
		newDir *= -1;

		myRigid.AddForce(newDir, ForceMode2D.Force); 
	
	}


	//Rigidbody function for leg push
	private void PushDirection(Vector2 dir, Transform[] dirChecks, float forceValue, bool forcePush, bool ignoreTouchCollision) {

		// While CcMng's randomJumpStrength is active, each push is scaled by a random factor from
		// 0.1 to 3.
		if (CcMng.instance.randomJumpStrength > 0) {
			float newStrength = Random.Range(0.1f,3f);
			forceValue *= newStrength;
		}

		// The good-jump effect plays when the body is already moving upward faster than 1 at the
		// moment of the push.
		if (myRigid.velocity.y > 1) {
			SoundEffectManager.instance.PlaySound(goodJobSfx);
			GameObject newGood = Instantiate(goodJumpParticle, transform.position, Quaternion.identity);
			newGood.GetComponent<GoodJumpScript>().myOwner = transform;
		}

		bool touching = false;
		if (!ignoreTouchCollision) {
			touching = TouchingCollision(dirChecks);
		}

		if (forcePush) {
			touching = true;
		}

		if (!touching) {
			//Quick retract
			if (dir.x == 0 && dir.y == -1) {
				aPushed = false;
			}
			if (dir.x == 0 && dir.y == 1) {
				yPushed = false;
			}
			if (dir.x == 1 && dir.y == 0) {
				bPushed = false;
			}
			if (dir.x == -1 && dir.y == 0) {
				xPushed = false;
			}
		} else {
			SaveManager.instance.achJumpThousand += 1;

			jumpsWithoutTouchingGround += 1;

			if (jumpsWithoutTouchingGround >= 10) {
				AchievementManager.instance.CheckAchievement("JumpsWithoutTouchingGround");
			}

			SaveManager.instance.versusJumps[playerId] += 1;
			//Quick save info
			if (dir.x == 0 && dir.y == -1) {
				aPushed = true;
				legAdjust = aPushAngle;
				playerWobble.x = 0.9f;
				aLegTimer = 0;
			}
			if (dir.x == 0 && dir.y == 1) {
				yPushed = true;
				legAdjust = yPushAngle;
				playerWobble.x = 0.9f;
				yLegTimer = 0;
			}
			if (dir.x == 1 && dir.y == 0) {
				bPushed = true;
				legAdjust = bPushAngle;
				playerWobble.y = 0.9f;
				bLegTimer = 0;
			}
			if (dir.x == -1 && dir.y == 0) {
				xPushed = true;
				legAdjust = xPushAngle;
				playerWobble.y = 0.9f;
				xLegTimer = 0;
			}
			//If the player isnt already busy with a face, update the face
			if (!playerOutfit.faceBusy) {
				if (SoundEffectManager.instance != null) {
					SoundEffectManager.instance.PlaySound(pushSfx);
				}
				StartCoroutine(playerOutfit.ChangeFace(playerOutfit.pushFace, 0.3f));
			}
			//Add force to rigidbody
			Vector2 legDir = dir;
			// Worked example for leg b with the defaults: (1,0) rotated by -5° gives about (0.996,
			// -0.087), and times 120 that is about (119.5, -10.5). It is turned into world space
			// and negated before the impulse.
			dir = Rotate(dir,legAdjust);
			dir *= forceValue;
			Vector3 newDir = transform.TransformVector(dir);
			newDir *= -1;

			if (CameraScript.instance != null) {
				CameraScript.instance.ShakeCam(newDir);
			}
			SpawnJumpParticle(legDir);
			// Random.Range with ints leaves out the upper bound, so 14 to 19 pass: 6 in 20, or 30%
			// of pushes.
			if (Random.Range(0,20) > 13) {
				SoundEffectManager.instance.PlaySound(jumpVoice);
			}
			SoundEffectManager.instance.PlaySound(jumpSfx);
			myRigid.AddForce(newDir,ForceMode2D.Impulse);
		}
	}

	/// <summary>
	/// Rumbles the controller, then applies the given vector as an impulse.
	/// </summary>
	public void ExternalPush(Vector2 direction) {
		VibrateController(0.4f,0.1f);
		Debug.Log("I was pushed");
		myRigid.AddForce(direction,ForceMode2D.Impulse);
	}

	/// <summary>
	/// Picks the outside-check midpoint of the leg that pushed, falling back to leg a's for any
	/// other direction.
	/// </summary>
	private void SpawnJumpParticle(Vector2 dir) {
		Transform spawnPoint = aLegOutsideCheck;
		if (dir.x == 0 && dir.y == -1) {
			spawnPoint = aLegOutsideCheck;
		}
		if (dir.x == 0 && dir.y == 1) {
			spawnPoint = yLegOutsideCheck;
		}
		if (dir.x == 1 && dir.y == 0) {
			spawnPoint = bLegOutsideCheck;
		}
		if (dir.x == -1 && dir.y == 0) {
			spawnPoint = xLegOutsideCheck;
		}

		Instantiate(jumpParticle,spawnPoint.position,transform.rotation);
	}

	/// <summary>
	/// Standard counter-clockwise 2D rotation: (1,0) rotated by 90 gives (0,1), and negative
	/// degrees rotate clockwise.
	/// </summary>
	public static Vector2 Rotate(Vector2 v, float degrees) {
	    float radians = degrees * Mathf.Deg2Rad;
	    float sin = Mathf.Sin(radians);
	    float cos = Mathf.Cos(radians);
	     
	    float tx = v.x;
	    float ty = v.y;
	
	    return new Vector2(cos * tx - sin * ty, sin * tx + cos * ty);
	}

	/// <summary>
	/// Pushes straight away from the leg, with no angle adjustment; with the default
	/// retractPushForce that is an impulse of 30.
	/// </summary>
	private void RetractPushDirection(Vector2 dir, float forceValue) {
		if (CcMng.instance.randomJumpStrength > 0) {
			float newStrength = Random.Range(0.1f,3f);
			forceValue *= newStrength;
		}

		dir *= forceValue;
		Vector3 newDir = transform.TransformVector(dir);
		newDir *= -1;

		myRigid.AddForce(newDir,ForceMode2D.Impulse);
	}

	/// <summary>
	/// Casts 0.1 units along world up, not the body's up, from each check and returns true at the
	/// first hit on collisionLayers, after that hit's side effects have run. The collider hit by
	/// another player must have a parent transform, and a layer 20 object must have a Rigidbody2D.
	/// </summary>
	private bool TouchingCollision(Transform[] myChecks) {
		for (int i = 0; i < myChecks.Length; i++) {

			RaycastHit2D hit = Physics2D.Raycast(myChecks[i].position, Vector2.up, 0.1f, collisionLayers.value);
			if (hit.collider != null) {

				if (hit.collider.GetComponentInParent<PlayerMovement>() != null) {

					Vector2 dirFromMe = hit.collider.transform.parent.transform.position - transform.position;
					// Forces grow with the distance between the two centres: another player 1.5
					// units away gets an impulse of 30, and this player recoils by 6 the other
					// way.
					Vector2 sendForce = dirFromMe * 20;
					Vector2 recoilForce = dirFromMe * 4;

					Debug.Log("Sending other player in direction: " + sendForce);
					hit.collider.GetComponentInParent<PlayerMovement>().ExternalPush(sendForce);
					recoilForce *= -1;
					Debug.Log("Sending myself in direction: " + recoilForce);
					ExternalPush(recoilForce);
					PlayerOutfit otherOutfit = hit.collider.GetComponentInParent<PlayerOutfit>();
					//If the player isnt already busy with a face, update the face
                    if (!otherOutfit.faceBusy) {
                        SoundEffectManager.instance.PlaySound(pushSfx);
                        StartCoroutine(otherOutfit.ChangeFace(otherOutfit.pushFace, 0.3f));
                    }
				}

				if (hit.collider.gameObject.layer == 20) {
					Vector2 forceDir = hit.collider.transform.position - transform.position;
					// Layer 20 objects are knocked away by 8 times their offset from the player,
					// or by 2 times if they carry a QuestItem.
					float speedValue = 8;
					if (hit.collider.gameObject.GetComponent<QuestItem>() != null) {
						speedValue = 2;
					}
					Vector2 itemForce = forceDir * speedValue;
					hit.collider.gameObject.GetComponent<Rigidbody2D>().AddForce(itemForce,ForceMode2D.Impulse);
				}

				if (hit.collider.gameObject.GetComponent<GroundMaterial>() != null) {
					if (hit.collider.gameObject.GetComponent<GroundMaterial>().groundMat == GroundMaterial.GroundMaterials.woodSpring) {
						SoundEffectManager.instance.PlaySound(woodSpringSfx);
					}
				}
				return true;
			}
		}
		return false;
	}

	// fixedUpadte is called on a physics basis, Since Rigidbodies and stuff use physics, we call all physics related stuff in fixed update
	void FixedUpdate () {

		// Rotation and the length-based pushes stop while frozen; the CcMng null check lets this
		// run without that manager.
		if (freezeInput || (CcMng.instance != null && CcMng.instance.inputFreeze > 0)) {
			return;
		}

		float horizontalAxis = rewiredPlayer.GetAxisRaw(horizontalInt);
		// The per-player rotation setting scales the torque: with rotationSpeed 90, a value of 1
		// and a 0.02 s step, each step adds a torque impulse of 1.8.
		float rotationValue = SystemSaveSettings.instance.rotationVolumeList[playerId];

		if (SystemSaveSettings.instance.plLockRot[playerId] == 1) {
			horizontalAxis = 0;
		}

		
		if (CcMng.instance != null && CcMng.instance.inverseInput > 0) {
			horizontalAxis *= -1f;
		}

		//pl Rotation right
		if (horizontalAxis > 0.3f || twitchHorizontal > 0.3f)
		{
			if (!EndSlateScript.instance.enteredEndSlate) {
				CameraScript.instance.timerActive = true;
			}
			myRigid.AddTorque(-rotationSpeed*rotationValue*Time.fixedDeltaTime, ForceMode2D.Impulse);
			if (!playerOutfit.faceBusy && !playerOutfit.reallyFalling && myRigid.velocity.x < 1 && myRigid.velocity.y < 1 && !LevelManager.instance.inScreenshotMode) {
				StartCoroutine(playerOutfit.ChangeFace(playerOutfit.pushFace,0.3f));
			}
			usedRotation = true;
		}
		//pl Rotation Left
		if (horizontalAxis < -0.3f || twitchHorizontal < -0.3f)
		{
			if (!EndSlateScript.instance.enteredEndSlate) {
				CameraScript.instance.timerActive = true;
			}
			myRigid.AddTorque(rotationSpeed*rotationValue*Time.fixedDeltaTime, ForceMode2D.Impulse);
			if (!playerOutfit.faceBusy && !playerOutfit.reallyFalling && myRigid.velocity.x < 1 && myRigid.velocity.y < 1 && !LevelManager.instance.inScreenshotMode) {
				StartCoroutine(playerOutfit.ChangeFace(playerOutfit.pushFace,0.3f));
			}
			usedRotation = true;
		}

		//Leg pushed to full length
		if (aLegLength >= maxLegLength && !aPush)
		{
			aPush = true;
			PushDirection(Vector2.down,aChecks, extendPushForce*forceMultiplier, false, false);
		}
		//Retract push is player extends and retracts leg too quickly
		if (aLegLength <= 0 && aInPush && aDelay < 0)
		{
			RetractPushDirection(Vector2.down, retractPushForce);
			aInPush = false;
			aDelay = 0.5f;
		}


		if (bLegLength >= maxLegLength && !bPush)
		{
			bPush = true;
			PushDirection(Vector2.right,bChecks, extendPushForce*forceMultiplier, false, false);
		}
		if (bLegLength <= 0 && bInPush && bDelay < 0)
		{
			RetractPushDirection(Vector2.right, retractPushForce);
			bInPush = false;
			bDelay = 0.5f;
		}

		if (xLegLength >= maxLegLength && !xPush)
		{
			xPush = true;
			PushDirection(Vector2.left,xChecks, extendPushForce*forceMultiplier, false, false);
		}
		if (xLegLength <= 0 && xInPush && xDelay < 0)
		{
			RetractPushDirection(Vector2.left, retractPushForce);
			xInPush = false;
			xDelay = 0.5f;
		}

		if (yLegLength >= maxLegLength && !yPush)
		{
			yPush = true;
			PushDirection(Vector2.up,yChecks, extendPushForce*forceMultiplier, false, false);
		}
		if (yLegLength <= 0 && yInPush && yDelay < 0)
		{
			RetractPushDirection(Vector2.up, retractPushForce);
			yInPush = false;
			yDelay = 0.5f;
		}

		// Inside FixedUpdate, Time.deltaTime returns the fixed step, so the falling face starts
		// after about 1.1 s of falling at -2 or faster.
		if (myRigid.velocity.y <= -2) {
			fallingTimer += Time.deltaTime;
			if (fallingTimer > 1.1f && !playerOutfit.falling) {
				playerOutfit.StartFalling();
			}
		} else {
			if (playerOutfit.falling) {
				playerOutfit.StopFalling();
			}
			fallingTimer = 0;
		}

		// Leg art positions are copied into the recorder's next frame after the leg updates for
		// this step.
		if (recorder != null) {
			recorder.nextFrame.aPos = aLegArt.transform.localPosition;
			recorder.nextFrame.bPos = bLegArt.transform.localPosition;
			recorder.nextFrame.xPos = xLegArt.transform.localPosition;
			recorder.nextFrame.yPos = yLegArt.transform.localPosition;
		}
	}

	/// <summary>
	/// With a 10 * deltaTime lerp at 60 fps, each frame closes about a sixth of the gap, so 0.9
	/// moves to about 0.917 after one frame.
	/// </summary>
	void WobblePlayer() {
		if (playerWobble.x != startWobble.x) {
			playerWobble.x = Mathf.Lerp(playerWobble.x,startWobble.x,10 * Time.deltaTime);
		}
		if (playerWobble.y != startWobble.y) {
			playerWobble.y = Mathf.Lerp(playerWobble.y,startWobble.y,10 * Time.deltaTime);
		}
		playerArtObject.transform.localScale = playerWobble;
	}

	/// <summary>
	/// Only impacts faster than 3 units/s count, at most once every 0.3 s. Above 20 the large
	/// particle and the hard-landing sounds are used. Damage is half the speed, so an impact at 24
	/// deals 12.
	/// </summary>
	private void OnCollisionEnter2D(Collision2D col) {
		if (myRigid.velocity.magnitude > 3 && particleTimer <= 0) {
			particleTimer = particleRate;
			GameObject newSpawn = landParticleSmall;
			if (myRigid.velocity.magnitude > 20) {
				newSpawn = landParticle;
				SoundEffectManager.instance.PlaySound(landHardSfx);
				// Integer range 0 to 19; 16 to 19 pass, so the voice plays on 20% of hard
				// landings.
				if (Random.Range(0,20) > 15) {
					SoundEffectManager.instance.PlaySound(hardLandVoice);
				}
			} else {
				SoundEffectManager.instance.PlaySound(landSfx);
			}

			jumpsWithoutTouchingGround = 0;

			// The particle spawns at the point on the other collider closest to the body's centre,
			// at z -1.
			Vector2 pos = col.gameObject.GetComponent<Collider2D>().ClosestPoint(transform.position);
			GameObject spawn = Instantiate(newSpawn,pos,Quaternion.identity);
			spawn.transform.position = new Vector3(spawn.transform.position.x,spawn.transform.position.y,-1);
			spawn.GetComponent<ParticleSystem>().Play();

			playerOutfit.TakeDamage(myRigid.velocity.magnitude/2f);
		}
	}

    void FlyMode () {
		if (flyMode) {
			myRigid.isKinematic = true;
			myRigid.constraints = RigidbodyConstraints2D.FreezeAll;
			myRigid.constraints = RigidbodyConstraints2D.None;
		}
		else {
			myRigid.isKinematic = false;
		}
	}

	/// <summary>
	/// Moves the transform up to 25 units per second at full axis, in its own local space, without
	/// going through the rigidbody.
	/// </summary>
	private void FlyModeActive() {
		float x = rewiredPlayer.GetAxis(horizontalInt);
		float y = rewiredPlayer.GetAxis(verticalInt);

		Vector2 moveValue = new Vector2(x,y);
		transform.Translate(moveValue*25*Time.deltaTime);
	}

	public void VibrateController(float motorLevel, float duration) {
		// The vibration setting is divided by 10 as a scale: 0.4 with a setting of 5 gives 0.2 on
		// motor 0.
		motorLevel *= SystemSaveSettings.instance.plVibStrength[playerId]/10f;

		Debug.Log("VIbrating, value is: " + motorLevel);
		rewiredPlayer.SetVibration(0,motorLevel,duration);
	}

	/// <summary>
	/// Applies lengths to scales and art like the end of NormalInput, but leg b scales on Y and
	/// legs x and y use negative scales.
	/// </summary>
	private void TwitchVisualLegs() {//Player scripts required for leg visual
		//Display the array of legs
		if (aPushed) {
			aInPush = false;
		}
		if (bPushed) {
			bInPush = false;
		}
		if (xPushed) {
			xInPush = false;
		}
		if (yPushed) {
			yInPush = false;
		}

		aPerc = aLegLength/maxLegLength;
		bPerc = bLegLength/maxLegLength;
		xPerc = xLegLength/maxLegLength;
		yPerc = yLegLength/maxLegLength;

		aLeg.transform.localScale = new Vector3(aLeg.transform.localScale.x,aLegLength,1);
		bLeg.transform.localScale = new Vector3(bLeg.transform.localScale.x,bLegLength,1);
		xLeg.transform.localScale = new Vector3(-xLegLength,xLeg.transform.localScale.y,1);
		yLeg.transform.localScale = new Vector3(yLeg.transform.localScale.x,-yLegLength,1);

		aLegArt.transform.localPosition = Vector2.Lerp(aLegInsidePos,aLegOutsidePos,aPerc);
		bLegArt.transform.localPosition = Vector2.Lerp(bLegInsidePos,bLegOutsidePos,bPerc);
		xLegArt.transform.localPosition = Vector2.Lerp(xLegInsidePos,xLegOutsidePos,xPerc);
		yLegArt.transform.localPosition = Vector2.Lerp(yLegInsidePos,yLegOutsidePos,yPerc);

	}

	/// <summary>
	/// Indices 0 to 3 hold the matching leg for myTimer seconds; index 4 treats myTimer as an axis
	/// value for TwitchDirection.
	/// </summary>
	public void TwitchLeg(float myTimer, int legIndex) {
		Debug.Log("inside here as player " + playerId);
		kickTimer = 60;
		//Legs list at top of twitch controller are specific, 4 will be horizontal
		if (legIndex == 0) {
			StartCoroutine(MyTwitchLegA(myTimer));
		}
		if (legIndex == 1) {
			StartCoroutine(MyTwitchLegB(myTimer));
		}
		if (legIndex == 2) {
			StartCoroutine(MyTwitchLegX(myTimer));
		}
		if (legIndex == 3) {
			StartCoroutine(MyTwitchLegY(myTimer));
		}

		//So here we need to do the directions, will need to set a speed per frame
		if (legIndex == 4) {
			StartCoroutine(TwitchDirection(myTimer));
		}
	}

	/// <summary>
	/// Holds the fake axis for 0.5 s and then sets it to 0; an older coroutine that ends early can
	/// zero a newer value.
	/// </summary>
	IEnumerator TwitchDirection(float myDirection) {
		float myTimer = 0.5f;
		while (myTimer > 0) {
			myTimer -= Time.deltaTime;
			twitchHorizontal = myDirection;
			yield return null;
		}
		twitchHorizontal = 0;
	}

	/// <summary>
	/// Holds the fake button down for myTimer seconds, then forces it up for half as long;
	/// overlapping coroutines for the same leg overwrite each other's flag every frame.
	/// </summary>
	IEnumerator MyTwitchLegA(float myTimer) {
		float backTimer = myTimer/2f;
		while (myTimer > 0) {
			twitchAButtonDwn = true;
			myTimer -= Time.deltaTime;
			yield return null;
		}
		while (backTimer > 0) {
			backTimer -= Time.deltaTime;
			twitchAButtonDwn = false;
			yield return null;
		}
	}
	IEnumerator MyTwitchLegB(float myTimer) {
		float backTimer = myTimer/2f;
		while (myTimer > 0) {
			myTimer -= Time.deltaTime;
			twitchBButtonDwn = true;
			yield return null;
		}
		while (backTimer > 0) {
			backTimer -= Time.deltaTime;
			twitchBButtonDwn = false;
			yield return null;
		}
	}
	IEnumerator MyTwitchLegX(float myTimer) {
		float backTimer = myTimer/2f;
		while (myTimer > 0) {
			myTimer -= Time.deltaTime;
			twitchXButtonDwn = true;
			yield return null;
		}
		while (backTimer > 0) {
			backTimer -= Time.deltaTime;
			twitchXButtonDwn = false;
			yield return null;
		}
	}
	IEnumerator MyTwitchLegY(float myTimer) {
		float backTimer = myTimer/2f;
		while (myTimer > 0) {
			myTimer -= Time.deltaTime;
			twitchYButtonDwn = true;
			yield return null;
		}
		while (backTimer > 0) {
			backTimer -= Time.deltaTime;
			twitchYButtonDwn = false;
			yield return null;
		}
	}

	/// <summary>
	/// Flips global gravity upward for one second; Update puts it back to (0, -9.81) once gravTimer
	/// drops below zero.
	/// </summary>
	public void SetTwitchGravity() {
		Physics2D.gravity = new Vector2(0,9.81f);
		toggleGravity = true;
		gravTimer = 1;
	}
}
