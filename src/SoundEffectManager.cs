/*
 * Plays sound effects from a fixed pool of AudioSources held by a singleton that survives scene
 * loads and follows Camera.main every frame. Each play method takes the first source in
 * availableSoundHolders that is not playing and picks a random clip from the AudioFiles entry. It
 * sets the volume to soundVolume times masterVolume from SystemSaveSettings, times the entry's own
 * volume. When every source is busy, nothing plays.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundEffectManager : MonoBehaviour
{
    public static SoundEffectManager instance;

    public List<AudioSource> availableSoundHolders = new List<AudioSource>();
    public AudioReverbZone reverbZone;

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
    /// Keeps the Awake guard: a duplicate whose Start runs before its destroy completes does not
    /// take over.
    /// </summary>
    void Start()
    {
        if (instance == null)
            instance = this;
        // Snaps to the camera before the first Update. Both this line and Update need a camera
        // tagged MainCamera; without one, Camera.main is null.
        transform.position = Camera.main.gameObject.transform.position;
    }

    void Update()
    {
        transform.position = Camera.main.gameObject.transform.position;
    }

    public void PlaySound(AudioFiles _clip)
    {
        // Example: soundVolume 0.7, masterVolume 1 and a clip volume of 0.5 give 0.35. Volume is
        // set once at play time, so later changes to the settings do not reach sounds already
        // playing.
        float newVolume = SystemSaveSettings.instance.soundVolume * SystemSaveSettings.instance.masterVolume;

        for (int i = 0; i < availableSoundHolders.Count; i++)
        {
            if (!availableSoundHolders[i].isPlaying)
            {
                // Random.Range with ints leaves out its upper bound: three clips give index 0, 1
                // or 2. An empty audioClip array makes the indexing throw.
                int randomIndex = Random.Range(0, _clip.audioClip.Length);
                availableSoundHolders[i].spatialBlend = 0f;
                availableSoundHolders[i].clip = _clip.audioClip[randomIndex];
                availableSoundHolders[i].volume = newVolume * _clip.volume;
                availableSoundHolders[i].loop = false;
                availableSoundHolders[i].Play();
                break;
            }
        }
    }

    public AudioSource PlaySoundAndGetRef(AudioFiles _clip)
    {
        float newVolume = SystemSaveSettings.instance.soundVolume * SystemSaveSettings.instance.masterVolume;

        for (int i = 0; i < availableSoundHolders.Count; i++)
        {
            if (!availableSoundHolders[i].isPlaying)
            {
                int randomIndex = Random.Range(0, _clip.audioClip.Length);
                availableSoundHolders[i].spatialBlend = 0f;
                availableSoundHolders[i].clip = _clip.audioClip[randomIndex];
                availableSoundHolders[i].volume = newVolume * _clip.volume;
                availableSoundHolders[i].loop = false;
                availableSoundHolders[i].Play();
                return availableSoundHolders[i];
            }
        }
        // Null when the pool is full, so callers must check the result.
        return null;
    }

    public Transform PlaySoundAtPosition(AudioFiles _clip)
    {
        float newVolume = SystemSaveSettings.instance.soundVolume * SystemSaveSettings.instance.masterVolume;

        for(int i = 0; i < availableSoundHolders.Count; i++)
        {
            if(!availableSoundHolders[i].isPlaying)
            {
                int randomIndex = Random.Range(0, _clip.audioClip.Length);
                availableSoundHolders[i].spatialBlend = _clip.spatialBlend;
                availableSoundHolders[i].clip = _clip.audioClip[randomIndex];
                availableSoundHolders[i].volume = newVolume * _clip.volume;
                availableSoundHolders[i].loop = false;
                availableSoundHolders[i].Play();
                // Returns the source's transform so the caller can move it to where the sound
                // happens; unlike the other methods, the blend here comes from the clip entry.
                return availableSoundHolders[i].transform;
            }
        }

        // With no free source, nothing plays and the manager's own transform is returned; Update
        // moves that transform back to the camera every frame.
        return transform;
    }

    public AudioSource GetLoopingSource(AudioFiles _clip)
    {
        float newVolume = SystemSaveSettings.instance.soundVolume * SystemSaveSettings.instance.masterVolume;

        for (int i = 0; i < availableSoundHolders.Count; i++)
        {
            if (!availableSoundHolders[i].isPlaying)
            {
                int randomIndex = Random.Range(0, _clip.audioClip.Length);
                availableSoundHolders[i].spatialBlend = 0f;
                availableSoundHolders[i].clip = _clip.audioClip[randomIndex];
                availableSoundHolders[i].volume = newVolume * _clip.volume;
                // A looping source keeps isPlaying true, so it stays out of the pool until the
                // caller stops it.
                availableSoundHolders[i].loop = true;
                availableSoundHolders[i].Play();
                return availableSoundHolders[i];
            }
        }

        return null;
    }
}
