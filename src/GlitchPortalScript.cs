/*
 * Runs a timed portal placed in a level. It shrinks away after objValue[0] seconds unless the
 * player enters first; on entry it pulls the player in and loads the level picked by objValue[1].
 * The teleportPlayer flag is shared by both paths, so whichever happens first blocks the other.
 * The timer never runs in the level editor. Outside the editor the portal hides itself at start
 * when a checkpoint with non-zero x is saved, and Teleport resets that checkpoint to zero before
 * changing scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GlitchPortalScript : MonoBehaviour
{
    private bool teleportPlayer;

    private AssetData ad;

    private float deleteTimer;

    public List<LevelHolder> levelHolders = new List<LevelHolder>();

    public AnimationCurve scaleDownCurve;

    public AudioFiles enterPortalSf;

    public AudioSource loopingSound;

    private void Start()
    {
        ad = GetComponent<AssetData>();
        deleteTimer = ad.objValue[0];
        // Hiding depends on latestCheckpoint.x alone, so a checkpoint at x = 0 counts as none.
        if (LevelEditor.instance == null && SaveManager.instance.latestCheckpoint.x != 0f)
        {
            gameObject.SetActive(false);
        }
    }

    private void Update()
    {
        if (LevelEditor.instance == null)
        {
            deleteTimer -= Time.deltaTime;
            if (deleteTimer <= 0f && !teleportPlayer)
            {
                teleportPlayer = true;
                // Turning off the collider stops OnTriggerEnter2D during the shrink, and the flag
                // keeps Update from starting RemoveMe again.
                GetComponent<BoxCollider2D>().enabled = false;
                StartCoroutine(RemoveMe());
            }
        }
    }

    private IEnumerator RemoveMe()
    {
        float timer = 0f;
        // The shrink lasts one second: the scale follows scaleDownCurve while the looping sound
        // falls linearly from its starting volume to zero.
        float rate = 1f;
        float perc = 0f;
        float audioVolume = loopingSound.volume;
        while (perc < 1f)
        {
            timer += Time.deltaTime;
            if (timer >= rate)
            {
                timer = rate;
            }
            perc = timer / rate;
            transform.localScale = Vector2.Lerp(Vector2.one, Vector2.zero, scaleDownCurve.Evaluate(perc));
            loopingSound.volume = Mathf.Lerp(audioVolume, 0f, perc);
            yield return null;
        }
        gameObject.SetActive(false);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Layer 9 is treated as the player. The object that enters must have a PlayerMovement, or
        // the next line throws.
        if (other.gameObject.layer == 9 && !teleportPlayer)
        {
            other.gameObject.GetComponent<PlayerMovement>().freezeInput = true;
            teleportPlayer = true;
            StartCoroutine(Teleport());
            SoundEffectManager.instance.PlaySound(enterPortalSf);
        }
    }

    private IEnumerator Teleport()
    {
        float timer = 0f;
        float rate = 1f;
        float perc = 0f;
        // objValue[1] is truncated to an int and must be a valid index into levelHolders.
        SaveManager.instance.currentHolder = levelHolders[(int)ad.objValue[1]];
        SaveManager.instance.currentLevel = SaveManager.instance.currentHolder.myLevelAsset;
        SaveManager.instance.customSoundFilesPlayed.Clear();
        CameraScript.instance.timerActive = false;
        PlayerMovement.instance.gameObject.GetComponent<PlayerAccessibility>().HideButtons(visibility: false);
        SaveManager.instance.latestCheckpoint = Vector2.zero;
        CameraScript.instance.customFollowTarget = transform;
        StartCoroutine(MusicManager.instance.FadeDownSong());
        while (perc < 1f)
        {
            timer += Time.deltaTime;
            if (timer >= rate)
            {
                timer = rate;
            }
            perc = timer / rate;
            // The player eases toward the portal centre by 5 × deltaTime per frame, spins 30
            // degrees a second and shrinks over one second. This acts on PlayerMovement.instance,
            // not on the collider that entered.
            PlayerMovement.instance.transform.position = Vector2.Lerp(PlayerMovement.instance.transform.position, transform.position, 5f * Time.deltaTime);
            PlayerMovement.instance.transform.Rotate(0f, 0f, 30f * Time.deltaTime);
            PlayerMovement.instance.transform.localScale = Vector2.Lerp(Vector2.one, Vector2.zero, scaleDownCurve.Evaluate(perc));
            yield return null;
        }
        FadeManager.instance.SetNewFade(tutorialScene: false, "TestScene");
    }
}
