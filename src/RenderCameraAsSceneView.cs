using UnityEngine;

// Script needs to be attached as component onto the OutlineCam.
[ExecuteInEditMode]
public class RenderCameraAsSceneView : MonoBehaviour
{
    /// <summary>
    /// Must be assigned before Awake, because Awake reads its projection matrix.
    /// </summary>
    public Camera parentCamera;

    Camera cam;

    /// <summary>
    /// Snap to the parent's origin and copy its projection so both cameras frame the same view.
    /// </summary>
    void Awake()
    {
        cam = GetComponent<Camera>();

        cam.transform.localPosition = Vector3.zero;
        cam.transform.localRotation = Quaternion.identity;
        cam.projectionMatrix = parentCamera.projectionMatrix;
    }

    /// <summary>
    /// The ortho size is copied every frame so this camera follows zoom changes.
    /// </summary>
    void Update()
    {
        // Need to take cam ortho into the account for our outline
        cam.orthographicSize = parentCamera.orthographicSize;
    }

    // This makes sure we get the same scene rendering as if it was an actual scene view.
    void OnRenderObject()
    {
        Camera cam = GetComponent<Camera>();

        cam.transform.localPosition = Vector3.zero;
        cam.transform.localRotation = Quaternion.identity;
        cam.projectionMatrix = parentCamera.projectionMatrix;
    }
}
