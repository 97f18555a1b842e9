/*
 * Implements IManager for the desktop build. Start forces 1920x1080 fullscreen, player progress
 * and settings go to two BinaryFormatter files under Application.persistentDataPath, and vibration
 * is passed to Rewired. Saving has SaveManager or SystemSaveSettings fill a new data object before
 * it is serialized, and loading deserializes through SaveFileBinder and returns the object to the
 * same singleton, so each Load must use the file name its Save writes.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public class DrmFreePlatform : IManager
{
    public static PlatformScript instance;

    public void MyStart()
    {
        // Fixed regardless of the monitor's own resolution.
        Screen.SetResolution(1920, 1080, true);
    }

    public void Save()
    {
        BinaryFormatter bf = new BinaryFormatter();
        // File.Create overwrites any earlier save before the new data is written.
        FileStream file = File.Create(Application.persistentDataPath + "/HoplegsAlphaSavefile.dat");

        PlayerData data = new PlayerData();

        MemoryStream stream = new MemoryStream();

        SaveManager.instance.InternalSave(data, stream);

        bf.Serialize(file, data);
        file.Close();
    }

    public void Load()
    {
        // No file means no load call, so SaveManager keeps whatever state it already has.
        if (File.Exists(Application.persistentDataPath + "/HoplegsAlphaSavefile.dat"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new SaveFileBinder();
            using FileStream file = File.Open(Application.persistentDataPath + "/HoplegsAlphaSavefile.dat", FileMode.Open);

            PlayerData data = (PlayerData)bf.Deserialize(file);
            file.Close();

            SaveManager.instance.InternalLoad(data);
        }
    }

    public void ResetSave()
    {
        if (File.Exists(Application.persistentDataPath + "/HoplegsAlphaSavefile.dat"))
        {
            File.Delete(Application.persistentDataPath + "/HoplegsAlphaSavefile.dat");
        }
        // Called even when no file was found, so memory and disk both end up cleared.
        SaveManager.instance.ResetCurrentSave();
    }

    public virtual void SaveSettings()
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + "/SettingsDevFile.dat");

        SettingsData data = new SettingsData();

        MemoryStream stream = new MemoryStream();

        SystemSaveSettings.instance.InternalSave(data, stream);

        bf.Serialize(file, data);
        file.Close();
    }

    public virtual void LoadSettings()
    {
        if (File.Exists(Application.persistentDataPath + "/SettingsDevFile.dat"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new SaveFileBinder();
            using FileStream file = File.Open(Application.persistentDataPath + "/SettingsDevFile.dat", FileMode.Open);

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
        // Only motor 0 of InputManager's Rewired player is driven, and the curve index and player
        // index arguments don't change the call.
        InputManager.instance.rewiredPlayer.SetVibration(0, motorLevel, duration);
    }
}
