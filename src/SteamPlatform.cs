/*
 * Implements IManager for the Steam build. Player progress and settings are stored as
 * BinaryFormatter files under Application.persistentDataPath, and controller vibration goes
 * through Rewired. Saving fills a new data object via SaveManager or SystemSaveSettings and
 * serializes it, and loading deserializes through SaveFileBinder and passes the object back to
 * that singleton. MyStart leaves the resolution and framerate as they are.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Rewired;

public class SteamPlatform : IManager
{
    public static PlatformScript instance;

    public void MyStart()
	{
	}

    //Standard save logic.
	public void Save()
	{
		BinaryFormatter bf = new BinaryFormatter();
		// Overwrites any existing file, and the name must match the one Load and ResetSave check.
		FileStream file = File.Create(Application.persistentDataPath + "/HoplegsSavefile.dat");

		PlayerData data = new PlayerData();

        MemoryStream stream = new MemoryStream();


        SaveManager.instance.InternalSave(data, stream);

		bf.Serialize(file, data);
		file.Close();
    }

	public void Load ()
	{
        // When no save exists nothing is loaded and SaveManager keeps its current state.
        if (File.Exists(Application.persistentDataPath + "/HoplegsSavefile.dat"))
        {
			BinaryFormatter bf = new BinaryFormatter();
			bf.Binder = new SaveFileBinder();
            using FileStream file = File.Open(Application.persistentDataPath + "/HoplegsSavefile.dat", FileMode.Open);

            PlayerData data = (PlayerData)bf.Deserialize(file);
            file.Close();

            SaveManager.instance.InternalLoad(data);
        }
	}

    public void ResetSave()
	{
		if (File.Exists(Application.persistentDataPath + "/HoplegsSavefile.dat"))
		{
            File.Delete(Application.persistentDataPath + "/HoplegsSavefile.dat");
        }
        SaveManager.instance.ResetCurrentSave();
    }
  

    public void GetFont(string controllerName)
	{

    }

    public virtual void SaveSettings()
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + "/Settings.dat");

        SettingsData data = new SettingsData();

        MemoryStream stream = new MemoryStream();

        SystemSaveSettings.instance.InternalSave(data, stream);

        bf.Serialize(file, data);
        file.Close();
    }

    public virtual void LoadSettings()
    {
        // Settings live in their own file, so resetting the player save leaves them in place.
        if (File.Exists(Application.persistentDataPath + "/Settings.dat"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new SaveFileBinder();
            using FileStream file = File.Open(Application.persistentDataPath + "/Settings.dat", FileMode.Open);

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

    public void RewardAchievement(string ach)
    {

    }

    public void VibrateController(float motorLevel, float duration, int animationCurveIndex, int plIndex)
   {
        // Logs on every call, including the motor level and duration passed in.
        Debug.Log("Vibrating - " + motorLevel + " is the motorlevel and " + duration + " is the duration.");
        // Only motor 0 of InputManager's Rewired player is set, and the curve and player index
        // arguments are ignored.
        InputManager.instance.rewiredPlayer.SetVibration(0, motorLevel, duration);
    }
}
