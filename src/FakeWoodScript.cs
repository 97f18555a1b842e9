/*
 * Makes a platform that, when marked fake, shrinks away after a layer-9 or layer-20 object stays
 * in contact with it, and that can grow back. After removeDelay seconds, ScaleMeDown animates the
 * scale to zero over 0.2 s along scaleDownCurve. If respawnRate is positive, Update counts that
 * long down and then ScaleMeUp restores the starting scale. The scaling flag keeps one animation
 * running at a time. Settings come from AssetData.objValue, and nothing runs in the level editor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FakeWoodScript : MonoBehaviour
{
    private AssetData ad;
    public AnimationCurve scaleDownCurve;
    public AnimationCurve scaleUpCurve;
    private float timer;
    private float perc;
    private float rate = .2f;

    private Vector2 startScale;

    private float respawnRate;
    private float removeDelay;
    private float respawnTimer;
    private bool respawnActive;

    private bool scaling;

    private bool fakeWood;

    public AudioFiles acendSfx;
    public AudioFiles decendSfx;

    private void Start()
    {
        ad = GetComponent<AssetData>();

        if (LevelEditor.instance != null)
        {
            return;
        }

        startScale = transform.localScale;

        if (ad.objValue[1] == 1)
        {
            fakeWood = true;
        }
        respawnRate = ad.objValue[2];
        removeDelay = ad.objValue[3];
    }
    private void Update()
    {
        // The id is copied every frame, before the editor check, so idIndex follows edits to
        // objValue made in the level editor.
        ad.idIndex = (int)ad.objValue[0];

        if (LevelEditor.instance != null)
        {
            return;
        }

        if (respawnTimer > 0)
        {
            respawnTimer -= Time.deltaTime;
            return;
        }
        else if (respawnTimer <= 0 && respawnActive && !scaling)
        {
            scaling = true;
            StartCoroutine(ScaleMeUp());
        }
    }
    void OnCollisionStay2D(Collision2D other)
    {
        if (other.gameObject.layer == 9 || other.gameObject.layer == 20)
        {
            // scaling is set before the delay starts, so continued contact does not queue more
            // shrink coroutines.
            if (!scaling && fakeWood)
            {
                scaling = true;
                StartCoroutine(ScaleMeDown());
            }
        }
    }
    IEnumerator ScaleMeDown()
    {
        yield return new WaitForSeconds(removeDelay);
        timer = 0;
        perc = 0;

        SoundEffectManager.instance.PlaySoundAtPosition(decendSfx).position = transform.position;

        while (perc < 1)
        {
            timer += Time.deltaTime;
            if (timer >= rate)
            {
                timer = rate;
            }
            // timer is clamped to rate, so perc reaches exactly 1 and the loop ends; with a rate
            // of 0.2 at 60 fps that takes about 12 frames.
            perc = timer / rate;

            transform.localScale = Vector2.LerpUnclamped(startScale, Vector2.zero, scaleDownCurve.Evaluate(perc));
            yield return null;
        }

        scaling = false;

        if (respawnRate > 0)
        {
            respawnTimer = respawnRate;
            respawnActive = true;
        }
    }
    IEnumerator ScaleMeUp()
    {
        respawnActive = false;

        timer = 0;
        perc = 0;

        SoundEffectManager.instance.PlaySoundAtPosition(acendSfx).position = transform.position;

        while (perc < 1)
        {
            timer += Time.deltaTime;
            if (timer >= rate)
            {
                timer = rate;
            }
            perc = timer / rate;

            transform.localScale = Vector2.LerpUnclamped(Vector2.zero, startScale, scaleUpCurve.Evaluate(perc));
            yield return null;
        }

        scaling = false;
    }
}
