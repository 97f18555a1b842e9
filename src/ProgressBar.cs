/*
 * Animates an experience bar panel when SaveManager holds pending experience. Experience slides
 * the panel in, then moves pending points into curExp one at a time, and finally slides the panel
 * out. Every 100 points wraps curExp back to 0, gives a token, saves through PlatformScript, plays
 * sounds and pulses the panel's scale; on the first level-up ever, the unlock text is also grown.
 * The fields timer and perc are shared by all three phases, so each phase resets them before it
 * starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ProgressBar : MonoBehaviour
{
    public Transform moveNode;

    private Vector2 insidePos;
    /// <summary>
    /// outsidePos is the panel's starting local position, and insidePos is the same point 50 units
    /// higher.
    /// </summary>
    private Vector2 outsidePos;

    public AnimationCurve slideInCurve;
    public AnimationCurve slideOutCurve;
    public AnimationCurve progressCurve;
    public AnimationCurve levelUpCurve;

    /// <summary>
    /// Seconds for each slide, while lRate and pRate set the length of the level-up pulse and of
    /// the progress phase.
    /// </summary>
    private float rate = 0.5f;
    private float timer;
    private float perc;
    private float lRate = 0.3f;
    private float lTimer;
    private float lPerc;
    /// <summary>
    /// The progress phase ends when timer reaches pRate. Each pass moves at most one point, so any
    /// points not moved by then stay in expToGive.
    /// </summary>
    private float pRate = 1f;

    public Image barImg;

    [Header("Unlock Text")]
    public TextMeshProUGUI unlockText;
    private float scaleTimer;
    private float scaleRate = 3.2f;
    private float scalePerc;
    public AnimationCurve textScaleCurve;

    [Header("Audio")]
    public AudioFiles unlockSfx;
    public AudioFiles increaseXpSfx;
    public AudioFiles filledXpSfx;

    private void Start()
    {
        outsidePos = moveNode.transform.localPosition;
        insidePos = new Vector2(outsidePos.x, outsidePos.y + 50f);

        // The whole sequence runs only when there is experience to give.
        if (SaveManager.instance.expToGive > 0)
        {
            StartCoroutine(Experience());
        }
    }

    IEnumerator Experience()
    {
        SoundEffectManager.instance.PlaySound(increaseXpSfx);

        // curExp is read as a share of 100; for example, 40 gives the bar an x scale of 0.4.
        float startScale = SaveManager.instance.curExp / 100f;
        barImg.transform.localScale = new Vector2(startScale, 1);

        //SLIDING IN
        while (perc < 1)
        {
            timer += Time.deltaTime;
            if (timer >= rate)
            {
                timer = rate;
            }

            perc = timer / rate;

            // LerpUnclamped lets curve values outside 0 to 1 overshoot the two positions.
            moveNode.transform.localPosition = Vector2.LerpUnclamped(outsidePos, insidePos, slideInCurve.Evaluate(perc));

            yield return null;
        }

        //PROGRESS BAR MOVE
        timer = 0;
        perc = 0;
        while (perc < 1)
        {
            timer += Time.deltaTime;
            if(timer >= pRate)
            {
                timer = pRate;
            }

            perc = timer / pRate;

            if(SaveManager.instance.expToGive > 0)
            {
                SaveManager.instance.expToGive--;
                SaveManager.instance.curExp++;

                // For example, curExp 99 plus one point gives 100, which wraps to 0 and adds a
                // token.
                if (SaveManager.instance.curExp >= 100)
                {
                    SaveManager.instance.curExp = 0;
                    SaveManager.instance.amountOfTokens++;

                    StartCoroutine(LevelUpScale());

                    // A value of 0 means the text has never been shown; ScaleText sets it to 1 as
                    // soon as it starts.
                    if(SaveManager.instance.firstTimeShownUnlockText == 0)
                    {
                        StartCoroutine(ScaleText());
                    }

                    // Saving right after each level-up keeps the new token and the wrapped curExp.
                    PlatformScript.instance.Save();

                    SoundEffectManager.instance.PlaySound(filledXpSfx);
                    SoundEffectManager.instance.PlaySound(unlockSfx);
                }
            }

            float newScale = SaveManager.instance.curExp / 100f;
            barImg.transform.localScale = new Vector2(newScale, 1);

            // The wait uses real time and ignores Time.timeScale, while timer still advances by
            // the scaled Time.deltaTime.
            yield return new WaitForSecondsRealtime(0.025f);
        }


        //FLOAT FOR SECONDS HERE
        yield return new WaitForSecondsRealtime(1f);

        //SLIDING OUT
        timer = 0;
        perc = 0;
        while (perc < 1)
        {
            timer += Time.deltaTime;
            if (timer >= rate)
            {
                timer = rate;
            }

            perc = timer / rate;

            moveNode.transform.localPosition = Vector2.LerpUnclamped(insidePos, outsidePos, slideOutCurve.Evaluate(perc));

            yield return null;
        }
    }

    /// <summary>
    /// Pulses the panel's scale between 1 and 2 along levelUpCurve over lRate seconds, then snaps
    /// it back to 1; a new call restarts lTimer.
    /// </summary>
    private IEnumerator LevelUpScale()
    {
        lTimer = 0;
        lPerc = 0;

        while (lPerc < 1)
        {
            lTimer += Time.deltaTime;
            if(lTimer > lRate)
            {
                lTimer = lRate;
            }

            lPerc = lTimer / lRate;

            moveNode.transform.localScale = Vector2.LerpUnclamped(Vector2.one, Vector2.one * 2, levelUpCurve.Evaluate(lPerc));

            yield return null;
        }

        moveNode.transform.localScale = Vector2.one;
    }

    /// <summary>
    /// Grows the unlock text from zero to full size along textScaleCurve over 3.2 s.
    /// </summary>
    private IEnumerator ScaleText()
    {
        scaleTimer = 0;
        scalePerc = 0;
        SaveManager.instance.firstTimeShownUnlockText = 1;

        while(scalePerc < 1)
        {
            scaleTimer += Time.deltaTime;
            if(scaleTimer > scaleRate)
            {
                scaleTimer = scaleRate;
            }

            scalePerc = scaleTimer / scaleRate;

            unlockText.transform.localScale = Vector2.LerpUnclamped(Vector2.zero, Vector2.one, textScaleCurve.Evaluate(scalePerc));

            yield return null;
        }
    }
}
