using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level and menu music and the ambience of the level's time of day. A song or ambience keeps
/// playing across scenes while the next setup asks for the same one; setting the current indices
/// to -2 makes the next setup start them again.
/// </summary>
public class MusicManager : MonoBehaviour
{
    public static MusicManager instance;

    public AudioSource myLevelSongSource;
    public AudioSource myAmbienceSource;
    public AudioFiles myMusicFile;
    private AudioFiles myAmbienceFile;

    [Header("Music Files")]
    public AudioFiles menuSong;
    public List<AudioFiles> levelSongs = new List<AudioFiles>();
    /// <summary>
    /// One ambience per mood (time of day), in the order of the level moods.
    /// </summary>
    public List<AudioFiles> ambienceFiles = new List<AudioFiles>();

    /// <summary>
    /// The mood whose ambience plays, -1 for none.
    /// </summary>
    public int currentTimeOfDayIndex = -2;
    /// <summary>
    /// The song that plays: a level song, or -1 for the menu song.
    /// </summary>
    public int currentTimeOfDayOverrideIndex = -2;
    public float fadeDownRate = 1f;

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

    /// <summary>
    /// Menus pass -1 for the mood and song: no ambience and the menu song. The game mode does not
    /// change the music.
    /// </summary>
    public void SetupAmbience(int mood, int song, int gameMode)
    {
        if (mood != currentTimeOfDayIndex)
        {
            currentTimeOfDayIndex = mood;
            myAmbienceSource.Stop();
            if (mood >= 0)
            {
                myAmbienceFile = ambienceFiles[mood];
                myAmbienceSource.clip = myAmbienceFile.audioClip[0];
                myAmbienceSource.Play();
            }
        }

        if (song != currentTimeOfDayOverrideIndex)
        {
            currentTimeOfDayOverrideIndex = song;
            if (song < 0)
                myMusicFile = menuSong;
            else
                myMusicFile = levelSongs[song];
            myLevelSongSource.clip = myMusicFile.audioClip[0];
            myLevelSongSource.Play();
        }

        AdjustVolume(false);
    }

    /// <summary>
    /// Fades the song out over fadeDownRate seconds and stops it; LevelManager starts it again in
    /// the next level.
    /// </summary>
    public IEnumerator FadeDownSong()
    {
        float startVolume = myLevelSongSource.volume;
        float timer = 0f;
        while (timer < fadeDownRate)
        {
            timer += Time.unscaledDeltaTime;
            myLevelSongSource.volume = Mathf.Lerp(startVolume, 0f, timer / fadeDownRate);
            yield return null;
        }
        myLevelSongSource.Stop();
    }

    /// <summary>
    /// Applies the music and master volumes at once; the callers pass false for fade.
    /// </summary>
    public void AdjustVolume(bool fade)
    {
        float volume = SystemSaveSettings.instance.musicVolume * SystemSaveSettings.instance.masterVolume;
        myLevelSongSource.volume = volume * myMusicFile.volume;
        if (myAmbienceFile != null)
        {
            myAmbienceSource.volume = volume * myAmbienceFile.volume;
        }
    }
}
