/*
 * Keeps the cloud layer horizontally under the camera and scrolls the cloud materials with the
 * camera's x only. With no CameraScript at Start nothing is set up and LateUpdate does nothing;
 * otherwise the camera is found 0.2 seconds later.
 */
using UnityEngine;

public class CloudScript : MonoBehaviour
{
    private CameraScript camScript;
    private GameObject camObject;
    public Material[] cloudMaterials;
    // Start is called before the first frame update
    void Start()
    {
        if (CameraScript.instance == null)
        {
            return;
        }
        Invoke("DelayStart", 0.2f);
    }
    void DelayStart()
    {
        camScript = FindObjectOfType<CameraScript>();
        camObject = camScript.gameObject;
    }

    private void LateUpdate()
    {
        if (camObject != null)
        {
            Vector2 converter = CameraScript.instance.camPos * 0.00655f;
            // Zeroing y stops vertical camera movement from scrolling the clouds.
            converter.y = 0;
            for (int i = 0; i < cloudMaterials.Length; i++)
            {
                cloudMaterials[i].SetVector("CameraScreenPosition", converter);
            }
            transform.position = new Vector2(camObject.transform.position.x, this.transform.position.y);
        }
    }
}
