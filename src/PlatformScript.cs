using UnityEngine;
using Rewired;

/// <summary>
/// Persistent singleton that forwards every platform call to manager, the IManager for the current
/// platform.
/// </summary>
public class PlatformScript : MonoBehaviour
{
	//Boilerplate code to allow access to the platform manager from literally anywhere.

	public IManager manager;
    public static PlatformScript instance;
    private Player rewiredPlayer;

    [Header("Fonts")]
    public Font currentFont;
    public Font playstationFont;
    public Font xboxFont;
    public Font NintendoSwitchFont;
    public Font keyboardFont;

    [Header("Platform Managers")]
    public GameObject nintendoManager;
    public GameObject steamManager;

    public int versionIndex;

    void Awake()
    {
        // The object is unparented first because DontDestroyOnLoad only keeps root objects.
        transform.SetParent(null);
    
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        //General singleton code: keeps the first platform object and removes any duplicates.
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        // A duplicate fails the instance == this check, so only the kept object gets the
        // DrmFreePlatform fallback with versionIndex 1.
        if(manager == null)
        {
            // DrmFreePlatform is the fallback platform when no other platform manager has been set.
            if (instance == this)
            {
                manager = new DrmFreePlatform();
                versionIndex = 1;
            }
        } 
      
    }

    /// <summary>
    /// Awake has already run, so the kept instance has a manager by this point.
    /// </summary>
    void Start()
    {
        //This calls the start of whatever platform, since MonoBehaviour hates overriding.
        manager.MyStart();
	}
    public virtual void MyStart()
    {

    }

    /// <summary>
    /// This and every forwarder below require manager to be non-null.
    /// </summary>
    public virtual void Save()
	{
        manager.Save();
	}

	public virtual void Load()
	{
        manager.Load();
	}

    public virtual void SaveSettings()
    {
        //Passing each of these to the current manager allows each manager to handle what functionality they have differently.
        manager.SaveSettings();
    }

    public virtual void LoadSettings()
    {
        manager.LoadSettings();
    }

    public virtual void SaveOutfit()
    {
        manager.SaveOutfit();
    }

    public virtual void LoadOutfit()
    {
        manager.LoadOutfit();
    }

    public virtual void ResetSave()
    {
        manager.ResetSave();
    }

    public virtual void RewardAchievement(string achievementName)
    {
        manager.RewardAchievement(achievementName);
    }

    public virtual void GetFont(string controllerName)
	{
        manager.GetFont(controllerName);
    }

    public virtual void UserManagement()
	{
       
    }
  

    public virtual void VibrateController(float motorLevel, float duration, int animationCurveIndex, int plIndex)
	{
        manager.VibrateController(motorLevel, duration, animationCurveIndex, plIndex);
    }

 

}
