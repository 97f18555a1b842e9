/// <summary>
/// One platform's handling of saves, settings, outfits, achievements, fonts and vibration;
/// PlatformScript passes each of its calls on to the current one.
/// </summary>
public interface IManager
{
    void MyStart();
    void Save();
    void Load();
    void SaveSettings();
    void LoadSettings();
    void SaveOutfit();
    void LoadOutfit();
    void ResetSave();
    void RewardAchievement(string achievementName);
    void GetFont(string controllerName);
    void VibrateController(float motorLevel, float duration, int animationCurveIndex, int plIndex);
}
