/*
 * Plays cutscene subtitles against a PlayableDirector's timeline, then loads the next level. Start
 * picks a font by language index, fades the current song and sets the dialog and music volumes
 * from the saved settings. Each frame the director's time is compared with the next CutsceneDot,
 * and reaching timeToLoadNew or pressing start fades to levelToLoad once.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

public class CutsceneDialog : MonoBehaviour
{
    public double timer;
    public float timeScale = 2f;
    public List<CutsceneDot> cutsceneDots = new List<CutsceneDot>();
    public int cutsceneIndex;
    public TextMeshProUGUI cutText;
    public PlayableDirector director;

    public float timeToLoadNew;
    public string levelToLoad;
    public float musicMultiplier = 0.1f;

    private bool triggeredNextLevel;

    public AudioSource dialogAudio;
    public AudioSource musicAudio;

    void Start()
    {
        director = GetComponent<PlayableDirector>();
        // Overrides the inspector value of timeScale with 1.
        timeScale = 1f;
        if (SystemSaveSettings.instance.languageIndex == 7 || SystemSaveSettings.instance.languageIndex == 8 || SystemSaveSettings.instance.languageIndex == 9)
        {
            cutText.font = TranslationsManager.instance.tmpAltFont;
        }

        if(SystemSaveSettings.instance.languageIndex == 6)
        {
            cutText.font = TranslationsManager.instance.koreanFont;
        }

        if (MusicManager.instance != null)
        {
            StartCoroutine(MusicManager.instance.FadeDownSong());
        }
        if(dialogAudio != null)
        {
            dialogAudio.volume = SystemSaveSettings.instance.soundVolume * SystemSaveSettings.instance.masterVolume;
        }
        if (musicAudio != null)
        {
            // Music plays at musicMultiplier times the usual music volume. For example, 0.1 × 0.8
            // music × 1 master gives 0.08.
            musicAudio.volume = musicMultiplier * (SystemSaveSettings.instance.musicVolume * SystemSaveSettings.instance.masterVolume);
        }
    }

    void Update()
    {
        timer = director.time;

        // Only the next dot is checked, so dots must be sorted by ascending startTime. If several
        // are passed in one frame, they appear one per frame.
        if (cutsceneIndex < cutsceneDots.Count)
        {
            if (timer >= cutsceneDots[cutsceneIndex].startTime)
            {
                cutText.text = TranslationsManager.instance.FindOutput(cutsceneDots[cutsceneIndex].id);
                cutsceneIndex++;
            }
        }

        if(timeToLoadNew > 0)
        {
            // The level loads 1.5 seconds after the timeline passes timeToLoadNew; a value of 0 or
            // less turns this off.
            if(timer >= timeToLoadNew && !triggeredNextLevel)
            {
                triggeredNextLevel = true;
                Invoke("DelayNext", 1.5f);
            }
        }
        
        // Start skips straight to the fade. triggeredNextLevel blocks a second request, including
        // one made during the 1.5-second wait.
        if(InputManager.instance.startBtnDwn && !triggeredNextLevel)
        {
            triggeredNextLevel = true;
            DelayNext();
        }
    }

    private void DelayNext()
    {
        FadeManager.instance.SetNewFade(false, levelToLoad);
    }
}

[System.Serializable]
public class CutsceneDot
{
    public string cutName;
    /// <summary>
    /// Seconds on the director's timeline, compared against director.time.
    /// </summary>
    public double startTime;
    public string line; // For debuggin!
    /// <summary>
    /// Translation key passed to TranslationsManager.FindOutput.
    /// </summary>
    public string id;
}
