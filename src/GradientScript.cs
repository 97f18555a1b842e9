/*
 * Moves the level's background gradient with the camera's height between this marker and an end
 * marker placed objValue[0] units above it. The first instance is kept and later ones turn
 * themselves off. In play mode the markers are hidden, and Update maps the camera's y to a 0..1
 * fraction between the markers. That fraction slides the gradient from 35 units above the camera
 * to 35 below it. In the level editor the end marker only tracks the offset.
 */
using UnityEngine;

public class GradientScript : MonoBehaviour
{
    public static GradientScript instance;

    private AssetData ad;

    public Transform endPos;

    private Transform camObj;

    private float minY = -35f;

    private float maxY = 35f;

    private float perc;

    private float dist;

    private float camDist;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            gameObject.SetActive(false);
        }
    }

    private void Start()
    {
        ad = GetComponent<AssetData>();
        // The end marker is detached so it no longer moves with this object. Its scale is reset to
        // one here, and Update keeps it at one.
        endPos.SetParent(null);
        endPos.transform.localScale = Vector3.one;
        if (LevelEditor.instance == null)
        {
            endPos.transform.position = new Vector2(endPos.transform.position.x, endPos.transform.position.y + ad.objValue[0]);
            GetComponent<SpriteRenderer>().enabled = false;
            endPos.GetComponent<SpriteRenderer>().enabled = false;
            GetComponent<BoxCollider2D>().enabled = false;
            camObj = Camera.main.transform;
            LevelManager.instance.bgGradient.gameObject.SetActive(true);
        }
    }

    private void Update()
    {
        endPos.transform.localScale = Vector3.one;
        if (LevelEditor.instance != null)
        {
            endPos.transform.position = new Vector2(transform.position.x, transform.position.y + ad.objValue[0]);
            return;
        }
        dist = Vector2.Distance(transform.position, endPos.position);
        Vector2 camPoint = new Vector2(transform.position.x, camObj.position.y);
        camDist = Vector2.Distance(transform.position, camPoint);
        // Example: with the end marker 20 above and the camera 5 above this marker, perc is 0.25.
        // Distances carry no sign, so the next two checks handle a camera below the start or above
        // the end.
        perc = camDist / dist;
        if (camPoint.y < transform.position.y)
        {
            perc = 0f;
        }
        if (camPoint.y > endPos.position.y)
        {
            perc = 1f;
        }
        Vector3 lowPos = new Vector3(LevelManager.instance.bgGradient.position.x, camPoint.y + minY, 30f);
        Vector3 highPos = new Vector3(LevelManager.instance.bgGradient.position.x, camPoint.y + maxY, 30f);
        // perc 0 places the gradient at camera y + 35 and perc 1 at camera y − 35. z is fixed at
        // 30.
        LevelManager.instance.bgGradient.position = Vector3.Lerp(highPos, lowPos, perc);
    }
}
