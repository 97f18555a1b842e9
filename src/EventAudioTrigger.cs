/*
 * Plays a one-shot narrator clip when a layer-9 collider enters this 2D trigger, or when Trigger
 * is called, as long as no narration is already running. The clip is the narratorDialogs entry
 * picked by the second AssetData value. Each play adds the object's id to
 * SaveManager.customSoundFilesPlayed, and Start hides any object whose id is already there, so
 * saved narrations do not repeat. Update pauses the clip while the pause menu is open and sets
 * pausedNarrator so that ResumeNarrator can unpause it later.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventAudioTrigger : InteractBase
{
    private AssetData ad;
    public List<NarratorDialog> narratorDialogs = new List<NarratorDialog>();

    private AudioFiles myAudioFile;
    private string myNarratorText;
    private AudioSource editorVoice;
    private AudioSource narratorVoice;
    public bool pausedNarrator;

    private void Start()
    {
        ad = GetComponent<AssetData>();
        // objValue[0] holds the id, and it must be set before the save check below, which looks it
        // up.
        ad.idIndex = (int)ad.objValue[0];

        // deactivate if it's already triggered
        if (SaveManager.instance.customSoundFilesPlayed.Contains(ad.idIndex)) 
        {
            gameObject.SetActive(false);
        }

        // pick the sound
        myAudioFile = narratorDialogs[((int)ad.objValue[1])].narratorDialog;
        
    }
    public override void Trigger()
    {
        if (!LevelManager.instance.narratorInUse)
        {
            PlaySound();
        }
    }
    private void Update()
    {
        if(narratorVoice != null && narratorVoice.isPlaying && PauseManager.instance.pauseActive)
        {
            narratorVoice.Pause();
            pausedNarrator = true;
        }
    }
    public void ResumeNarrator()
    {
        narratorVoice.UnPause();
        pausedNarrator = false;
    }
    
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer == 9)
        {
            if (!LevelManager.instance.narratorInUse)
            {
                PlaySound();
            }
        }
    }
    private void PlaySound() 
    {
        // Disabling the box collider stops OnTriggerEnter2D from starting the clip a second time.
        GetComponent<BoxCollider2D>().enabled = false;
        narratorVoice = SoundEffectManager.instance.PlaySoundAndGetRef(myAudioFile);
        SaveManager.instance.customSoundFilesPlayed.Add(ad.idIndex);
        StartCoroutine(LevelManager.instance.PlayNarrator(narratorDialogs[((int)ad.objValue[1])].ids, narratorDialogs[((int)ad.objValue[1])].textTimers));
    }
    // used to play narration in the editor
    public void EditorPlaySound() 
    {
        if(editorVoice != null)
        {
            editorVoice.Stop();
        }
        editorVoice = SoundEffectManager.instance.PlaySoundAndGetRef(narratorDialogs[((int)ad.objValue[1])].narratorDialog);
    }
}

[System.Serializable]
public class NarratorDialog
{
    public string[] ids;
    public float[] textTimers;
    public AudioFiles narratorDialog;
}
