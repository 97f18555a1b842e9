using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Grants achievements through the current platform. Callers test the achievement's condition
/// before they call CheckAchievement.
/// </summary>
public class AchievementManager : MonoBehaviour
{
    public static AchievementManager instance;

    /// <summary>
    /// The time trial levels whose medal times the all-medals achievements compare against.
    /// </summary>
    public List<LevelHolder> timeTrialLevels = new List<LevelHolder>();

    void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
            Destroy(gameObject);
    }

    public void CheckAchievement(string achievementName)
    {
        Debug.Log("Achievement: " + achievementName);
        PlatformScript.instance.RewardAchievement(achievementName);
    }
}
