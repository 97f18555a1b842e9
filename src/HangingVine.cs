using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Chain of points forming a vine, laid out sideways when hanging or downward when straight.
/// </summary>
public class HangingVine : MonoBehaviour
{
    public enum VineTypes
    {
        hanging,
        straight
    }

    public List<VinePoint> hangingPoints = new List<VinePoint>();

    private float xDistance = 5f;

    private float internalDistance = 4f;

    public VineTypes vineType;

    private float xMiniDist;

    private void Start()
    {
        // In the editor the vine is frozen and its points hidden.
        if (LevelEditor.instance != null)
        {
            GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
            for (int i = 0; i < hangingPoints.Count; i++)
            {
                hangingPoints[i].gameObject.SetActive(value: false);
            }
            return;
        }
        switch (vineType)
        {
            case VineTypes.hanging:
                if (GetComponent<AssetData>().objectValue != 0f)
                {
                    // A nonzero objectValue v lengthens the vine to base plus v+1, e.g. 4 + (2+1)
                    // = 7, spread over the points.
                    xDistance = internalDistance + (GetComponent<AssetData>().objectValue + 1f);
                }
                else
                {
                    xDistance = internalDistance;
                }
                // hangingPoints must not be empty, or this divides by zero.
                xMiniDist = xDistance / (float)hangingPoints.Count;
                for (int l = 0; l < hangingPoints.Count; l++)
                {
                    if (l == 0)
                    {
                        // Each point follows the previous one, the first follows this object.
                        hangingPoints[l].targetPoint = base.transform;
                    }
                    else
                    {
                        hangingPoints[l].targetPoint = hangingPoints[l - 1].transform;
                    }
                    // Points are spaced evenly to the right, e.g. length 7 with 7 points puts them
                    // 1 apart, keeping their own height.
                    hangingPoints[l].transform.position = new Vector2(base.transform.position.x + (float)(l + 1) * xMiniDist, hangingPoints[l].transform.position.y);
                    hangingPoints[l].FillPoint();
                }
                break;
            case VineTypes.straight:
                {
                    internalDistance = 1f;
                    if (GetComponent<AssetData>().objectValue != 0f)
                    {
                        xDistance = internalDistance + (GetComponent<AssetData>().objectValue + 1f);
                    }
                    else
                    {
                        xDistance = internalDistance;
                    }
                    xMiniDist = xDistance / (float)hangingPoints.Count;
                    // Straight vines get one random sideways offset shared by all points.
                    float num = Random.Range(-1.2f, 1.2f);
                    for (int j = 0; j < hangingPoints.Count; j++)
                    {
                        if (j == 0)
                        {
                            hangingPoints[j].targetPoint = base.transform;
                        }
                        else
                        {
                            hangingPoints[j].targetPoint = hangingPoints[j - 1].transform;
                        }
                        // Straight vine points drop below the root by xMiniDist each and skip
                        // FillPoint.
                        hangingPoints[j].transform.position = new Vector2(base.transform.position.x + num, base.transform.position.y - (float)(j + 1) * xMiniDist);
                    }
                    break;
                }
        }
    }
}
