/*
 * Animates an object's scale. With onePulse off, Update adds xCurve and yCurve, evaluated at
 * growing scaled time, to the starting scale every frame. With onePulse on, the object starts at
 * zero scale and FirstPulse plays the curves once over 0.3 s after a random wait of up to 0.3 s.
 * The public ScaleDown plays xDown and yDown the same way.
 */
using System.Collections;
using UnityEngine;

public class PulseOverTime : MonoBehaviour
{
    public AnimationCurve xCurve;
    public AnimationCurve yCurve;

    public AnimationCurve xDown;
    public AnimationCurve yDown;

    float timer;
    float rate = 0.3f;
    Vector2 startScale;
    float perc;

    public bool onePulse;
    public float randomDelay;

    public AudioFiles pulseSound;

    private void Start()
    {
        startScale = transform.localScale;

        if (onePulse)
        {
            transform.localScale = Vector2.zero;
            StartCoroutine(FirstPulse());
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(!onePulse)
        {
            timer += Time.deltaTime;
            // The curves give offsets added to startScale, not absolute scales.
            transform.localScale = new Vector2(startScale.x + xCurve.Evaluate(timer), startScale.y + yCurve.Evaluate(timer));
        }
    }

    IEnumerator FirstPulse()
    {
        randomDelay = Random.Range(0f, 0.3f);
        yield return new WaitForSeconds(randomDelay);

        if(pulseSound != null)
        {
            SoundEffectManager.instance.PlaySound(pulseSound);
        }

        // timer is clamped to rate, so perc reaches exactly 1, the final scale is the curve's end
        // value and the loop stops.
        while (perc < 1f)
        {
            timer += Time.deltaTime;
            if (timer >= rate)
            {
                timer = rate;
            }

            perc = timer / rate;
            transform.localScale = new Vector2(xCurve.Evaluate(perc), yCurve.Evaluate(perc));

            yield return null;
        }
    }

    public IEnumerator ScaleDown()
    {
        // Reset because FirstPulse leaves timer and perc at their end values.
        timer = 0;
        perc = 0;
        randomDelay = Random.Range(0f, 0.3f);
        yield return new WaitForSeconds(randomDelay);

        if (pulseSound != null)
        {
            SoundEffectManager.instance.PlaySound(pulseSound);
        }

        while (perc < 1f)
        {
            timer += Time.deltaTime;
            if (timer >= rate)
            {
                timer = rate;
            }

            perc = timer / rate;
            transform.localScale = new Vector2(xDown.Evaluate(perc), yDown.Evaluate(perc));

            yield return null;
        }
    }
}
