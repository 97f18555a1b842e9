using UnityEngine;

/// <summary>
/// Moves this layer by a fraction of the camera position once StartFollow has been called.
/// </summary>
public class ParallaxScript : MonoBehaviour
{
    public Vector2 startPos;

    private Camera cam;
    public Vector2 parallaxEffect;

    bool move;

    private void Awake()
    {
        cam = Camera.main;
    }

    void Start()
    {
        // Captured in Start so the layer's placed position is the base for every offset.
        startPos = transform.position;
    }

    // Some sort of parallax magic, because we apply parallax and other factors to our layers. It is slightly off currently but it's fine.
    void LateUpdate()
    {
        if (move)
        {
            // Offset is camera position * factor / 6, so a factor of 3 at camera x 10 moves the
            // layer by 5.
            float distX = cam.transform.position.x * (parallaxEffect.x / 6f);
            float distY = cam.transform.position.y * (parallaxEffect.y / 6f);
            // Z is always forced to 0.
            transform.position = new Vector3(startPos.x + distX, startPos.y + distY, 0);
        }
    }

    /// <summary>
    /// Until this runs, LateUpdate leaves the layer where it is.
    /// </summary>
    public void StartFollow()
    {
        move = true;
    }
}
