/*
 * Draws a trailing tail with a LineRenderer. Each frame the first point snaps to targetDir and
 * every later point eases toward the point before it, so the line bends behind a moving target.
 * When lerpColor is set, the start and end colors also blend through a color list.
 */
using UnityEngine;

public class TailScript : MonoBehaviour
{
    public int length;
    public LineRenderer lineRenderer;
    public Vector3[] segmentPoses;
    public Vector3[] segmentV;

    public Transform targetDir;
    public float targetDist;
    public float smoothSpeed;
    public float trailSpeed;

    public Transform obj;

    public float startSize = 3f;
    public float endSize = 0.5f;


    float timer;
    float rate = 0.5f;
    float perc;

    int rainbowIndex;

    [Header("Rainbow Color")]
    public bool lerpColor;
    public Color[] colors;


    void Start()
    {
        lineRenderer.positionCount = length;
        // Both arrays are rebuilt from length, replacing any Inspector values. segmentV keeps each
        // point's SmoothDamp velocity between frames.
        segmentPoses = new Vector3[length];
        segmentV = new Vector3[length];
    }



    // Update is called once per frame
    void Update()
    {
        segmentPoses[0] = targetDir.position;

        for (int i = 1; i < segmentPoses.Length; i++)
        {
            // Smooth time grows with the index: smoothSpeed 0.1 and trailSpeed 50 give point 10 a
            // time of 0.3 s, so far points lag more. Each point's rest position is targetDist
            // along targetDir.right from the previous point.
            segmentPoses[i] = Vector3.SmoothDamp(segmentPoses[i], segmentPoses[i - 1] + targetDir.right * targetDist, ref segmentV[i], smoothSpeed + i / trailSpeed);
        }

        lineRenderer.SetPositions(segmentPoses);

        lineRenderer.startWidth = startSize;
        lineRenderer.endWidth = endSize;

        if (lerpColor == true)
        {
            ColorSwap();
        }
    }

    /// <summary>
    /// Each blend takes rate = 0.5 s and reads three consecutive colors, so colors needs at least
    /// three entries. rainbowIndex wraps once it reaches Length - 3, e.g. with 6 colors it runs 0,
    /// 1, 2, 0.
    /// </summary>
    void ColorSwap()
    {
        timer += Time.deltaTime;

        if (timer >= rate)
        {
            timer = rate;
        }

        perc = timer / rate;

        lineRenderer.startColor = Color.Lerp(colors[rainbowIndex], colors[rainbowIndex + 1], perc);
        lineRenderer.endColor = Color.Lerp(colors[rainbowIndex + 1], colors[rainbowIndex + 2], perc);

        if (perc >= 1)
        {
            timer = 0;
            rainbowIndex++;

            if (rainbowIndex >= colors.Length - 3)
            {
                rainbowIndex = 0;
            }
        }
    }
}
