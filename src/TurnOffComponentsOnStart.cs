/*
 * Outside the level editor, disables this object's collider or sprite renderer as flagged, and can
 * add a random z rotation.
 */
using UnityEngine;

public class TurnOffComponentsOnStart : MonoBehaviour
{
    public bool turnOffCollider;
    public bool turnOffSpriteRenderer;
    public bool randomRotation;

    void Start()
    {
        if (LevelEditor.instance != null)
            return;

        if (turnOffCollider)
            this.GetComponent<Collider2D>().enabled = false;

        if (turnOffSpriteRenderer) 
            this.GetComponent<SpriteRenderer>().enabled = false;

        if (randomRotation)
        {
            // The integer overload of Range excludes 180, so z is a whole number of degrees from 0
            // to 179, added to the current rotation.
            float z = Random.Range(0, 180);
            this.transform.Rotate(0, 0, z);
        }
    }
}
