/*
 * Moves a token node between two local positions depending on whether crowd control is enabled.
 * Start takes the current position as the shown one and a point 100 units higher as the hidden
 * one, replacing the field defaults.
 */
using UnityEngine;

public class CrowdControlToken : MonoBehaviour
{
    Vector2 inPos = new Vector2(150, -250f);
    Vector2 outPos = new Vector2(150, -150f);
    public Transform tokenNode;

    void Start()
    {
        inPos = tokenNode.localPosition;
        outPos = new Vector2(inPos.x, inPos.y + 100f);
    }

    void Update()
    {
        if(SystemSaveSettings.instance.crowdControlEnabled == 0)
        {
            tokenNode.localPosition = outPos;
        }
        else
        {
            tokenNode.localPosition = inPos;
        }
    }
}
