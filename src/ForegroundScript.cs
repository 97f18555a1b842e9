/*
 * Shows the foreground sprite variant chosen by the first object value and sizes and offsets the
 * box collider to match that variant. In play mode, when there is no LevelEditor, the object also
 * reparents itself under the camera's foreground parallax node.
 */
using System.Collections.Generic;
using UnityEngine;

public class ForegroundScript : MonoBehaviour
{
    private AssetData ad;

    private Camera myCam;

    private BoxCollider2D col;

    private SpriteRenderer sprRen;

    public List<Sprite> mySprites = new List<Sprite>();

    public float multiplier = 1f;

    private Vector3 startPos;

    public List<VariationData> variationDatas = new List<VariationData>();

    private void Awake()
    {
        ad = GetComponent<AssetData>();
        sprRen = GetComponent<SpriteRenderer>();
        col = GetComponent<BoxCollider2D>();
    }

    private void Start()
    {
        if (LevelEditor.instance == null)
        {
            myCam = Camera.main;
            startPos = transform.position;
            transform.SetParent(CameraScript.instance.foregroundParallax.transform);
        }
    }

    private void Update()
    {
        // objValue[0] is truncated to an int and must be a valid index into both mySprites and
        // variationDatas, so the two lists need matching entries. Sprite and collider are
        // reapplied every frame.
        sprRen.sprite = mySprites[(int)ad.objValue[0]];
        col.size = variationDatas[(int)ad.objValue[0]].colSize;
        col.offset = variationDatas[(int)ad.objValue[0]].colOffset;
    }
}
