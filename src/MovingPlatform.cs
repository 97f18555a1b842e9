/*
 * Grows the object from zero to its starting scale when it appears. When ScaleDown is called, it
 * shrinks the object back to zero and then destroys it. One coroutine drives both, and it resizes
 * the attached particle shape every frame to follow the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MovingPlatform : MonoBehaviour
{
    public AnimationCurve scaleUpCurve;
    public AnimationCurve scaleDownCurve;

    private float timer;

    private float perc;

    Vector2 fullScale;

    public ParticleSystem particle;

    private float rate = .5f;

    private void Start()
    {
        fullScale = transform.localScale;
        StartCoroutine(Scale(scaleUpCurve));
    }

    public void ScaleDown()
    {
        StopAllCoroutines();
        StartCoroutine(Scale(scaleDownCurve));
    }

    IEnumerator Scale(AnimationCurve curve)
    {
        Vector2 startScale = Vector2.zero;
        Vector2 endScale = fullScale;
        // Passing the scale-down curve selects shrink mode; any other curve grows from zero to
        // fullScale.
        if(curve == scaleDownCurve)
        {
            startScale = fullScale;
            endScale = Vector2.zero;
            particle.Stop();
        }
        timer = 0;
        perc = 0;
        // timer is clamped to rate, so perc reaches exactly 1 and the loop ends. For example, rate
        // 0.5 at 60 fps takes about 30 frames.
        while (perc < 1)
        {
            timer += Time.deltaTime;
            if (timer >= rate)
            {
                timer = rate;
            }
            perc = timer / rate;

            transform.localScale = Vector2.LerpUnclamped(startScale, endScale, curve.Evaluate(perc));
            var shape = particle.shape;
            shape.scale = new Vector3(transform.localScale.x * 3.9f, transform.localScale.y * 4.1f, 1f);

            yield return null;
        }
        if(curve == scaleDownCurve)
        {
            Destroy(gameObject);
        }
    }
}
