/*
 * Sends layer 9 objects back to their checkpoint and calls ResetPosition on layer 20 quest items
 * that touch this trigger. Nothing happens in the level editor or once the end slate has been
 * entered.
 */
using UnityEngine;

public class DeathTrigger : MonoBehaviour
{
    [Header("Audio")]
    public AudioFiles triggerAudio;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(LevelEditor.instance != null)
        {
            return;
        }
        if (EndSlateUploader.instance.insideEndSlate || EndSlateScript.instance.enteredEndSlate) { return; }

        // A layer 9 object touching it while no fade-out is running plays the sound and has
        // ResetCheckpoint called, so it must carry a PlayerMovement component.
        if (other.gameObject.layer == 9 && !FadeManager.instance.fadingOut && !EndSlateScript.instance.enteredEndSlate || other.gameObject.layer == 9 && !FadeManager.instance.fadingOut && !EndSlateUploader.instance.insideEndSlate)
        {
            SoundEffectManager.instance.PlaySound(triggerAudio);
            other.gameObject.GetComponent<PlayerMovement>().ResetCheckpoint();
        }

        // Layer 20 objects are reset only when they carry a QuestItem component.
        if(other.gameObject.layer == 20)
        {
            if(other.GetComponent<QuestItem>() != null)
            {
                other.GetComponent<QuestItem>().ResetPosition();
            }
        }
    }
}
