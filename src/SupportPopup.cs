/*
 * Plays a short popup animation. On Start the object scales up along spawnCurve over 0.25 s. Every
 * LateUpdate it drifts along its own up axis at 4 units per second. When aliveTimer, set from
 * outside, drops below zero, DeSpawn scales it down along removeCurve and then deactivates it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SupportPopup : MonoBehaviour
{
    public AnimationCurve spawnCurve;
    public AnimationCurve removeCurve;
    public AnimationCurve sideCurve;
    float rate = 0.25f;
    float sideWaySine = 1;
    public float aliveTimer;
    float perc;
    float timer;
    bool scalingDown;
    Vector3 startPos;

    float startTime;

    private void Start()
    {
        startTime = Time.time;
        StartCoroutine(Spawn());
    }

    private void LateUpdate()
    {
        // Motion is framerate-independent; for example, at 60 fps each frame moves it about 0.067
        // units.
        transform.position += transform.up * 4 * Time.deltaTime;
    }

    IEnumerator Spawn()
    {
        while (perc < 1)
        {
            timer += Time.deltaTime;

            if (timer >= rate)
            {
                timer = rate;
            }

            perc = timer / rate;
            transform.localScale = Vector3.LerpUnclamped(Vector3.zero, Vector3.one, spawnCurve.Evaluate(perc));

            yield return null;
        }
    }
    IEnumerator DeSpawn()
    {
        perc = 0;
        timer = 0;

        while (perc < 1)
        {
            timer += Time.deltaTime;

            if (timer >= rate)
            {
                timer = rate;
            }

            perc = timer / rate;
            transform.localScale = Vector3.LerpUnclamped(Vector3.one, Vector3.zero, removeCurve.Evaluate(perc));

            yield return null;
        }
        gameObject.SetActive(false);
    }

    private void Update()
    {
        aliveTimer -= Time.deltaTime;
        // scalingDown ensures DeSpawn is started only once, even though aliveTimer keeps falling
        // every frame.
        if (aliveTimer < 0 && !scalingDown)
        {
            scalingDown = true;
            StartCoroutine(DeSpawn());
        }
    }
}
