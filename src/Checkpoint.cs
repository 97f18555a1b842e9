/*
 * A checkpoint that stores its position in SaveManager.latestCheckpoint the first time a layer 9
 * object enters its trigger, or when Trigger is called; CameraScript.DelayStart later moves the
 * players there. Outside the level editor the flag starts at zero scale with the sprite hidden,
 * and perc rises from 0 to 1 over half a second after triggering.
 */
using UnityEngine;

public class Checkpoint : InteractBase
{
    private bool triggered;
    [Header("Audio")]
    public AudioFiles touchPlayerSfx;
    public GameObject flagObject;
    public AnimationCurve raiseFlagCurve;

    private float timer;
    private float rate = 0.5f;
    private float perc;

    private Vector2 startScale;
    private float totalTime;

    public ParticleSystem confettiParticle;
    void Start()
    {
        if(LevelEditor.instance == null)
        {
            startScale = flagObject.transform.localScale;
            flagObject.transform.localScale = Vector2.zero;
            GetComponent<SpriteRenderer>().enabled = false;
        }
    }

    void Update()
    {
        totalTime += Time.deltaTime;
        if(triggered && perc < 1)
        {
            timer += Time.deltaTime;
            if (timer >= rate)
            {
                timer = rate;
            }
            perc = timer / rate;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer == 9)
        {
            if (!triggered)
            {
                SaveManager.instance.latestCheckpoint = this.transform.position;
                triggered = true;
                Debug.Log("Saved checkpoiint");

                // Touches within the first second of this checkpoint's updates still save it, but
                // play no confetti or sound.
                if (totalTime > 1f)
                {
                    confettiParticle.Play();
                    SoundEffectManager.instance.PlaySound(touchPlayerSfx);
                }
            }
        }
    }

    public override void Trigger()
    {
        // Saves the checkpoint the same way a touch does, without confetti or sound.
        if (!triggered)
        {
            SaveManager.instance.latestCheckpoint = this.transform.position;
            triggered = true;
            Debug.Log("Saved checkpoiint");
        }
    }
}
