/*
 * Grows the object from zero to its starting scale along scaleUp over 0.2 seconds while StartScale
 * runs as a coroutine.
 */
using System.Collections;
using UnityEngine;

public class TileScaler : MonoBehaviour
{
    private Vector2 targetScale;

    public AnimationCurve scaleUp;

    private float rate = 0.2f;

    private float timer;

    private float perc;

    private IEnumerator StartScale()
    {
        targetScale = transform.localScale;
        transform.localScale = Vector2.zero;
        while (perc < 1f)
        {
            timer += Time.deltaTime;
            if (timer >= rate)
            {
                timer = rate;
            }
            // Example: after 0.1 seconds perc is 0.5 and the scale is targetScale × scaleUp(0.5).
            // LerpUnclamped lets the curve overshoot the target.
            perc = timer / rate;
            transform.localScale = Vector2.LerpUnclamped(Vector2.zero, targetScale, scaleUp.Evaluate(perc));
            yield return null;
        }
    }
}
