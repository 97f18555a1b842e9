/*
 * Lays out a vine's chain of VinePoints at start. Each point targets the one before it, the first
 * targets this object, and the chain's length grows with the object value. Hanging vines spread
 * their points sideways and call FillPoint on each. Straight vines drop their points downward at a
 * random side offset. In the level editor the body is frozen and the points are hidden instead.
 */
using System.Collections.Generic;
using UnityEngine;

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
        if (LevelEditor.instance != null)
        {
            GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
            for (int i = 0; i < hangingPoints.Count; i++)
            {
                hangingPoints[i].gameObject.SetActive(false);
            }
            return;
        }
        switch (vineType)
        {
            case VineTypes.hanging:
                // Example: objectValue 2 gives xDistance 4 + 3 = 7, so with 7 points each sits 1
                // unit further right than the last. objectValue 0 and objectValue -1 both give 4.
                if (GetComponent<AssetData>().objectValue != 0f)
                {
                    xDistance = internalDistance + (GetComponent<AssetData>().objectValue + 1f);
                }
                else
                {
                    xDistance = internalDistance;
                }
                xMiniDist = xDistance / hangingPoints.Count;
                for (int i = 0; i < hangingPoints.Count; i++)
                {
                    if (i == 0)
                    {
                        hangingPoints[i].targetPoint = transform;
                    }
                    else
                    {
                        hangingPoints[i].targetPoint = hangingPoints[i - 1].transform;
                    }
                    // Only x is set here, and each point keeps its placed y.
                    hangingPoints[i].transform.position = new Vector2(transform.position.x + (i + 1) * xMiniDist, hangingPoints[i].transform.position.y);
                    hangingPoints[i].FillPoint();
                }
                break;
            case VineTypes.straight:
                {
                    // Straight vines use a base length of 1 instead of 4.
                    internalDistance = 1f;
                    if (GetComponent<AssetData>().objectValue != 0f)
                    {
                        xDistance = internalDistance + (GetComponent<AssetData>().objectValue + 1f);
                    }
                    else
                    {
                        xDistance = internalDistance;
                    }
                    xMiniDist = xDistance / hangingPoints.Count;
                    // One offset is drawn per vine, so the whole strand hangs in a single vertical
                    // line up to 1.2 units to either side.
                    float sideOffset = Random.Range(-1.2f, 1.2f);
                    for (int j = 0; j < hangingPoints.Count; j++)
                    {
                        if (j == 0)
                        {
                            hangingPoints[j].targetPoint = transform;
                        }
                        else
                        {
                            hangingPoints[j].targetPoint = hangingPoints[j - 1].transform;
                        }
                        // Points go straight down, with point j placed (j + 1) × xMiniDist below
                        // this object. FillPoint is not called for straight vines.
                        hangingPoints[j].transform.position = new Vector2(transform.position.x + sideOffset, transform.position.y - (j + 1) * xMiniDist);
                    }
                    break;
                }
        }
    }
}
