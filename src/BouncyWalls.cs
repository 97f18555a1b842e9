/*
 * Each frame sets the height to the start height times the curve sampled at ten times game time,
 * keeping the width.
 */
using UnityEngine;

public class BouncyWalls : MonoBehaviour
{
    public AnimationCurve myCurve;
    private float timer;
    private float perc;
    private Vector2 startSize;

    private void Start()
    {
        startSize = transform.localScale;
    }

    private void Update()
    {
        transform.localScale = new Vector2(transform.localScale.x, startSize.y * myCurve.Evaluate(10 * Time.time));
    }
}
