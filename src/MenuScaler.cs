/*
 * Animates a UI element's local x and y scale along a pair of animation curves over a window of
 * rate seconds, with SetCurve choosing the target pair and restarting the timer. LateUpdate
 * animates only while the PauseManager reports an active pause, or always when there is no
 * PauseManager. When scaling is not allowed, it can instead cap the scale. Update keeps the object
 * parented to forceParent whenever that is set.
 */
using UnityEngine;

public class MenuScaler : MonoBehaviour
{

    public float rate = 0.2f;

    public AnimationCurve selectedCurve;
    public AnimationCurve nonSelectedCurve;

    public AnimationCurve yCurveSelected;
    public AnimationCurve yCurveNonSelected;

    private AnimationCurve targetCurve;
    private AnimationCurve yTargetCurve;

    public float timer;
    public float perc;
    public bool allowedToScale;
    public bool ignoreNavigation;
    public bool ignoreRearrange;
    public bool useMaxScale;
    public float maxNonNavScaleMultiplier;

    public Transform forceParent;
    public bool forceHorizontal;

    // Start is called before the first frame update
    void Start()
    {

        targetCurve = nonSelectedCurve;
        yTargetCurve = yCurveNonSelected;
        timer = rate;
        perc = 1;
        
    }

    public void SetCurve(AnimationCurve curve, bool instant)
    {

        // The y curve is chosen by reference equality with selectedCurve, so any other curve
        // passed in gets paired with the non-selected y curve.
        if (curve == selectedCurve)
        {

            yTargetCurve = yCurveSelected;

        }
        else
        {

            yTargetCurve = yCurveNonSelected;

        }

        targetCurve = curve;
        // Resetting the timer makes the next LateUpdate evaluate both curves from perc 0.
        timer = 0;

        if (instant)
        {

            // Setting timer to rate jumps straight to the end of the curves, since LateUpdate then
            // computes perc as 1.
            timer = rate;
            perc = 1;

        }

    }

    private void Update()
    {

        if(forceParent != null)
        {
            if(transform.parent != forceParent)
            {

                transform.parent = forceParent;

            }

        }

    }

    private void LateUpdate()
    {

        if(PauseManager.instance != null)
        {

            if(!PauseManager.instance.pauseActive)
            {

                return;

            }

        }

        if (!allowedToScale)
        {

            if (useMaxScale)
            {

                // Only x is compared, but both x and y are set to the cap and z to 1.
                if (transform.localScale.x > maxNonNavScaleMultiplier)
                {

                    transform.localScale = new Vector3(maxNonNavScaleMultiplier, maxNonNavScaleMultiplier, 1);

                }

            }

            return;

        }

        timer += Time.deltaTime;
        // Clamping the timer keeps perc in 0..1; with rate 0.2, 0.05 s after SetCurve gives perc
        // 0.25.
        if (timer >= rate)
        {

            timer = rate;

        }
        perc = timer / rate;

        transform.localScale = new Vector3(targetCurve.Evaluate(perc), yTargetCurve.Evaluate(perc), 1);

    }

}
