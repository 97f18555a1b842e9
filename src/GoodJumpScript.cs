/*
 * Plays a short pop effect. Over 0.4 seconds it scales up along scaleUpCurve, fades from fullColor
 * to clearColor along colorCurve and follows myOwner if one is set, then destroys itself.
 */
using UnityEngine;

public class GoodJumpScript : MonoBehaviour
{
    public AnimationCurve scaleUpCurve;

    public AnimationCurve colorCurve;

    private float rate = 0.4f;

    private float timer;

    private float perc;

    public Transform myOwner;

    private SpriteRenderer mySprRen;

    public Color fullColor;

    public Color clearColor;

    private void Start()
    {
        mySprRen = GetComponent<SpriteRenderer>();
    }

    private void Update()
    {
        timer += Time.deltaTime;
        if (timer >= rate)
        {
            timer = rate;
        }
        perc = timer / rate;
        transform.localScale = Vector2.LerpUnclamped(Vector2.zero, Vector2.one, scaleUpCurve.Evaluate(perc));
        mySprRen.color = Color.Lerp(fullColor, clearColor, colorCurve.Evaluate(perc));
        if (myOwner != null)
        {
            transform.position = myOwner.position;
        }
        // perc reaches exactly 1 because timer is clamped to rate, so the object is destroyed on
        // the first frame at or past 0.4 seconds.
        if (perc >= 1f)
        {
            Destroy(gameObject);
        }
    }
}
