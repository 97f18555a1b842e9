/*
 * Implements IManager for mobile. On start it caps the framerate and picks a fullscreen resolution
 * from the screen's current size. It also keeps player progress and settings as BinaryFormatter
 * files under Application.persistentDataPath. Save and SaveSettings create a fresh data object,
 * let SaveManager or SystemSaveSettings fill it, then serialize it, and Load and LoadSettings read
 * the same file back through SaveFileBinder and hand the result to that same singleton. Both
 * singletons must exist before any save or load call, and the outfit, font, achievement and
 * vibration members have empty bodies here.
 */
using System.IO;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using Rewired;

public class AndroidPlatform : IManager
{
    public static PlatformScript instance;

    public void MyStart()
	{
        SetResolution();
	}

    // Android and standalone aren't very good at scaling stuff at the moment. This sets the resolution as small as it can within the supported resolutions to ensure that it can display. Also sets its framerate at 60 so android devices don't melt. 
    void SetResolution()
	{
        Application.targetFrameRate = 60;
        float width = Screen.currentResolution.width;
        float height = Screen.currentResolution.height;
        int resolutionIndexCheck = 0;
        // Both sides must reach the threshold: 1920x1080 gives index 1 and 1280x720, while
        // 1024x768 fails on width and falls to 640x360.
        if (width >= 1280 && height >= 720)
		{
            resolutionIndexCheck = 1;
		}
        if (resolutionIndexCheck == 0)
		{
            Screen.SetResolution(640, 360, true);
		}
        if(resolutionIndexCheck == 1)
		{
            Screen.SetResolution(1280, 720, true);
		}

	}

    public void Save()
	{
		BinaryFormatter bf = new BinaryFormatter();
		// File.Create replaces any existing save, so the previous progress is gone once this runs,
		// even if serialization later throws.
		FileStream file = File.Create(Application.persistentDataPath + "/TaniNaniSave.dat");

		PlayerData data = new PlayerData();

        MemoryStream stream = new MemoryStream();

        SaveManager.instance.InternalSave(data, stream);

		bf.Serialize(file, data);
		file.Close();
    }

	public void Load ()
	{
        // A missing file leaves the current in-memory save untouched, and this path must match the
        // one Save writes.
        if (File.Exists(Application.persistentDataPath + "/TaniNaniSave.dat"))
        {
			BinaryFormatter bf = new BinaryFormatter();
			bf.Binder = new SaveFileBinder();
            using FileStream file = File.Open(Application.persistentDataPath + "/TaniNaniSave.dat", FileMode.Open);

            // The cast throws if the file holds a different root type.
            PlayerData data = (PlayerData)bf.Deserialize(file);
            file.Close();

            SaveManager.instance.InternalLoad(data);
        }
	}

    public void ResetSave()
	{
		if (File.Exists(Application.persistentDataPath + "/TaniNaniSave.dat"))
		{
            File.Delete(Application.persistentDataPath + "/TaniNaniSave.dat");
        }
        // Runs whether or not a file existed, so the in-memory save is reset either way.
        SaveManager.instance.ResetCurrentSave();
    }

    public virtual void SaveSettings()
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + "/SettingsDev.dat");

        SettingsData data = new SettingsData();

        MemoryStream stream = new MemoryStream();

        SystemSaveSettings.instance.InternalSave(data, stream);

        bf.Serialize(file, data);
        file.Close();
    }

    public virtual void LoadSettings()
    {
        if (File.Exists(Application.persistentDataPath + "/SettingsDev.dat"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new SaveFileBinder();
            using FileStream file = File.Open(Application.persistentDataPath + "/SettingsDev.dat", FileMode.Open);

            SettingsData data = (SettingsData)bf.Deserialize(file);
            file.Close();

            SystemSaveSettings.instance.InternalLoad(data);
        }
    }

    public virtual void SaveOutfit()
    {

    }

    public virtual void LoadOutfit()
    {

    }

    public virtual void InitializeSaveOutfit()
    {

    }

    //Genericified below this line.

    public void GetFont(string controllerName)
    {

    }

    public void RewardAchievement(string ach)
    {

    }

    public void VibrateController(float motorLevel, float duration, int animationCurveIndex, int plIndex)
    {

    }
}
