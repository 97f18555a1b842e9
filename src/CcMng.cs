/*
 * Holds the timers and flags of crowd control effects in one object that survives scene loads; a
 * duplicate destroys itself in Awake. Each frame, every positive timer counts down by
 * Time.deltaTime, and CameraScript reads camRotation to tilt the camera. camBool is cleared once
 * the camera rotation timer runs out, provided a DemoTimedEffect named "Camera Rotation" exists.
 */
using UnityEngine;
using WarpWorld.CrowdControl;

public class CcMng : MonoBehaviour
{
    public static CcMng instance;
    // Camera
    public float camRotation;

    public float inputFreeze;


    public float inverseInput;


    public float randomJumpStrength;
    [Space]
    public int extendedLeg = -1;
    public float extendLegTimer;
    [Space]
    public int disabledLeg = -1;
    public float disabledLegTimer;

    public float lowerView;

    public float jetpack;


    public float invisible;


    public float bounceMaterial;

    public bool camBool;
    public bool inputBool;
    public bool inverseBool;
    public bool jumpBool;
    public bool viewBool;
    public bool jetpackBool;
    public bool invisibleBool;
    public bool bounceBool;
    public bool extendBool;
    public bool disableBool;


    private DemoTimedEffect[] allEffects;
    public CCEffectInstance camEffect;

    private void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(this.gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        // Effects are gathered once, so DemoTimedEffect objects created later are not checked.
        allEffects = FindObjectsOfType<DemoTimedEffect>();
    }

    private void Update()
    {
        // Timers stop once they reach zero but can end slightly below it. For example, 0.01 minus
        // a 0.0167 frame leaves -0.0067, so readers test for > 0.
        if(camRotation > 0)
        {
            camRotation -= Time.deltaTime;
        }
        if(inputFreeze > 0)
        {
            inputFreeze -= Time.deltaTime;
        }
        if (inverseInput > 0)
        {
            inverseInput -= Time.deltaTime;
        }
        if (randomJumpStrength > 0)
        {
            randomJumpStrength -= Time.deltaTime;
        }
        if (extendLegTimer > 0)
        {
            extendLegTimer -= Time.deltaTime;
        }
        if (lowerView > 0)
        {
            lowerView -= Time.deltaTime;
        }
        if (jetpack > 0)
        {
            jetpack -= Time.deltaTime;
        }
        if (invisible > 0)
        {
            invisible -= Time.deltaTime;
        }
        if (bounceMaterial > 0)
        {
            bounceMaterial -= Time.deltaTime;
        }
        if (disabledLegTimer > 0)
        {
            disabledLegTimer -= Time.deltaTime;
        }

        // Only camBool is reset here; the other bool flags keep their values when their timers run
        // out.
        for (int i = 0; i < allEffects.Length; i++)
        {
            if (allEffects[i].displayName == "Camera Rotation")
            {
                if (camBool && camRotation <= 0)
                    camBool = false;
            }
        }
    }
}
