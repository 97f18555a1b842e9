/*
 * Starts the object upPos units above where it was placed and slides it back down over rate
 * seconds, shaped by curve.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SlideDownOnStart : MonoBehaviour
{
    public AnimationCurve curve;
    public AnimationCurve normalCurve;
    public float rate = 0.7f;
    public float multiply = 1;

    float timer;
    float perc;
    public float upPos;
    Vector2 newStart;
    bool startCurve;

    private void Start()
    {
        transform.position = new Vector2(transform.position.x, transform.position.y + upPos);
        StartCoroutine(Slide());
    }

    /// <summary>
    /// Uses scaled Time.deltaTime, so the slide stops while the time scale is zero. Timer clamping
    /// ends exactly on the start position; with rate 0.7, perc is 0.5 after 0.35 s.
    /// </summary>
    IEnumerator Slide()
    {
        Vector2 startPos = transform.position;
        Vector2 endPos = new Vector2(transform.position.x, transform.position.y - upPos);
        while (perc < 1)
        {
            timer += Time.deltaTime;
            if (timer >= rate)
            {
                timer = rate;
            }
            perc = timer / rate;
            transform.position = Vector2.LerpUnclamped(startPos, endPos, curve.Evaluate(perc));
            yield return null;
        }

        newStart = transform.position;
        startCurve = true;
    }
}
