/*
 * Sets up a hanging line in play mode; in the editor, Start sets up nothing beyond the rigidbody
 * lookup. LevelStart runs 0.2 s after Start. It hides the top sprite, finds the anchor point
 * straight up along the object's up vector, and hands fakeBot and fakeTop to the LineRener
 * component as the line's ends. The line material is then picked from linerenderMatList by
 * objValue[0].
 */
using System.Collections.Generic;
using UnityEngine;

public class BouncyHangScript : MonoBehaviour
{
    public LineRenderer lineRenderer;
    public List<Material> linerenderMatList = new List<Material>();
    public Transform fakeBot;
    public Transform fakeTop;
    public GameObject topObj;
    public LayerMask colliderMask;
    public GameObject bridgeObject;
    private Rigidbody2D bridgeRigid;
    public float lookAngle;
    // Start is called before the first frame update
    void Start()
    {
        if(LevelEditor.instance != null)
        {
            EditorStart();
        }
        else
        {
            Invoke(nameof(LevelStart), 0.2f);
        }
        if(bridgeObject != null)
        {
            bridgeRigid = bridgeObject.GetComponent<Rigidbody2D>();
        }
    }

    private void EditorStart()
    {
    }

    private void LevelStart()
    {
        topObj.GetComponent<SpriteRenderer>().enabled = false;
        // The cast reaches at most 1000 units and only hits colliders in colliderMask.
        RaycastHit2D rayHit = Physics2D.Raycast(transform.position, transform.up, 1000f, colliderMask.value);
        if (rayHit.collider != null)
        {
            fakeTop.transform.position = rayHit.point;
        }
        else
        {
            // With nothing hit, the top end is placed 1000 units straight above in world y, not
            // along transform.up.
            fakeTop.transform.position = new Vector3(transform.position.x, transform.position.y + 1000f, transform.position.z);
        }
        if (fakeBot != null)
        {
            lineRenderer.GetComponent<LineRener>().posOne = fakeBot;
        }
        lineRenderer.GetComponent<LineRener>().posTwo = fakeTop;
        if (linerenderMatList.Count > 0)
        {
            AssetData ad = GetComponent<AssetData>();
            // objValue[0] is used directly as the list index, so it must lie within the material
            // count.
            lineRenderer.material = linerenderMatList[((int)ad.objValue[0])];
        }
    }
}
