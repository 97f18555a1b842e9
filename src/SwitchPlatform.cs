/*
 * Implements IManager with bodies that do nothing, so saves, settings, vibration and every other
 * call routed here by PlatformScript have no effect.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;

public class SwitchPlatform : IManager
{
	public void MyStart()
	{
    
    }

    public void Save()
	{
       
    }

	public void Load()
	{
      
    }

    /// <summary>
    /// Reports success unconditionally without reading anything.
    /// </summary>
    public bool LoadData()
    {
        return true;
    }

    public void ResetSave()
	{
     
    }

    //SETTINGS
    public virtual void SaveSettings()
    {
   
    }

    public virtual void LoadSettings()
    {
     
    }

    void InitializeSettingsSaveData()
    {
        
    }

    void InitializeGameSaveData()
    {
       
    }

    /// <summary>
    /// Like LoadData, returns true without reading any data.
    /// </summary>
    bool LoadSettingsData()
    {
     
        return true;
    }

   

    public virtual void InitializeSaveOutfit()
    {

    }

    public virtual void SaveOutfit()
    {

    }

    public virtual void LoadOutfit()
    {

    }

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
