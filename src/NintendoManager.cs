/*
 * A MonoBehaviour holding inspector-set values for saving, controller tracking and vibration
 * curves, whose Unity lifecycle and public methods have empty bodies.
 */
using UnityEngine;

using Rewired;

public class NintendoManager : MonoBehaviour
{
    public static NintendoManager instance;
    public int resolutionIndexCheck;
    /// <summary>
    /// Public fields are serialized by Unity, so values set in the inspector override these
    /// defaults.
    /// </summary>
    public string mountName = "saveData";
    public string saveDataPath = "saveData:/";


    // The maximum size of SaveData (in bytes).
    public int journalSaveDataSize = 64000;

    // The buffer size used to read the save data.
    public int loadBufferSize = 64000;

    public int joyConLeft;
    public int joyConRight;
    public int gameInFocus;

    [Header("Vibration Patterns")]
    public AnimationCurve emptyCurve;
    public AnimationCurve spreadOutCurve;
    public AnimationCurve swapChunkPos;
    public AnimationCurve summaryVibrate;
    public AnimationCurve winVibration;
    public AnimationCurve quickVibration;
    /// <summary>
    /// Private and not serialized, so the inspector never sets it.
    /// </summary>
    AnimationCurve selectedCurve;

    void OnGUI()
    {

    }
    private void Awake()
    {
      
    }

    private void Start()
    {

    }

    public void CheckIfSingleJoycon()
    {

    }

    public void initialize()
    {

    }

    void OnDestroy()
    {

    }

    public void StopVibrating()
    {

    }
}
