/*
 * Each frame turns the object's tilt away from world up into an angle from 0 up to 360 degrees.
 */
using UnityEngine;

public class AngleCounter : MonoBehaviour
{
    public float angle;
    public float secondAngle;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        angle = Vector2.Angle(transform.up, Vector2.up);
        secondAngle = Vector2.Angle(transform.right, Vector2.up);
        // When the right vector points below horizontal, the tilt is clockwise. For example, a 90
        // degree clockwise tilt gives -90, which becomes 270.
        if(secondAngle > 90)
        {
            angle = -angle;
        }
        while(angle < 0)
        {
            angle += 360;
        }
    }
}
