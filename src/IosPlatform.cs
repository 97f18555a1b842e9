/*
 * Implements IManager for iOS. On start it caps the framerate at 60 and sets a fullscreen
 * resolution by device type, and it keeps player progress and settings as BinaryFormatter files
 * under Application.persistentDataPath. Save and SaveSettings have SaveManager or
 * SystemSaveSettings populate a new data object and serialize it, while Load and LoadSettings
 * deserialize it through SaveFileBinder and pass it back, so both singletons must be alive first.
 * Outfit, font, achievement and vibration calls have empty bodies.
 */
using System;
using System.IO;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;

public class IosPlatform : IManager
{
    public static PlatformScript instance;

    public void MyStart()
    {
        SetResolution();
    }

    // Sets a small fixed resolution for the device and caps the framerate at 60.
    void SetResolution()
    {
        Application.targetFrameRate = 60;
        float width = Screen.currentResolution.width;
        float height = Screen.currentResolution.height;
        int resolutionIndexCheck = 0;
        // The model string is matched as a substring, so any model name containing "iPad" takes
        // the tablet branch with 682x512.
        if (SystemInfo.deviceModel.Contains("iPad"))
        {
            // Tablet
            Screen.SetResolution(682, 512, true);
        }
        else
        //If not iPad, do this
        {
            // resolutionIndexCheck is set to 0 above and never changed, so every other device gets
            // 640x360.
            if (resolutionIndexCheck == 0)
            {
                Screen.SetResolution(640, 360, true);
            }
        }
    }

    public void Save()
    {
        BinaryFormatter bf = new BinaryFormatter();
        // File.Create truncates an existing save before the new data is serialized into it.
        FileStream file = File.Create(Application.persistentDataPath + "/TaniNaniSave.dat");

        PlayerData data = new PlayerData();

        MemoryStream stream = new MemoryStream();

        SaveManager.instance.InternalSave(data, stream);

        bf.Serialize(file, data);
        file.Close();
    }

    public void Load()
    {
        if (File.Exists(Application.persistentDataPath + "/TaniNaniSave.dat"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new SaveFileBinder();
            using FileStream file = File.Open(Application.persistentDataPath + "/TaniNaniSave.dat", FileMode.Open);

            // Throws if the file's root object isn't a PlayerData.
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
        // Runs even with no file on disk, so the in-memory save is always reset.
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
