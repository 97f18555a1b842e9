/*
 * Keeps a sprite, and optionally a box collider, in step with one stored value of the object's
 * AssetData. Every frame it reads objValue at objValueIndex and uses that value as an index into
 * variationDatas, or into spriteList when variationDatas is empty. When overrideObject is set, it
 * changes that object's sprite and collider instead of this one's.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectMaterialSwapper : MonoBehaviour
{
    AssetData ad;
    SpriteRenderer sprRen;
    BoxCollider2D col;
    public int objValueIndex;
    public List<Sprite> spriteList = new List<Sprite>();
    public List<VariationData> variationDatas = new List<VariationData>();
    public Material backupMaterial;
    public Material[] randomTreeMat;

    [Space]
    public Transform overrideObject;
    SpriteRenderer overrideSprRen;
    BoxCollider2D overrideCol;

    int frames;

    void Awake()
    {
        ad = GetComponent<AssetData>();
        // Only one renderer is fetched, so with an override object sprRen stays null and the
        // own-object branches in Update do nothing.
        if(overrideObject == null)
        {
            sprRen = GetComponent<SpriteRenderer>();
        }
        else
        {
            overrideSprRen = overrideObject.GetComponent<SpriteRenderer>();
        }
        // Colliders are fetched only when variation data exists, because spriteList entries carry
        // no collider size or offset.
        if(variationDatas.Count > 0)
        {
            if (overrideObject == null)
            {
                col = GetComponent<BoxCollider2D>();
            }
            else
            {
                overrideCol = overrideObject.GetComponent<BoxCollider2D>();
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        frames++;
        if (variationDatas.Count > 0)
        {
            if (sprRen != null)
            {
                sprRen.sprite = variationDatas[(int)ad.objValue[objValueIndex]].variationSprite;
                // A variation's own material takes priority; otherwise backupMaterial is applied.
                // With neither, the current material is left unchanged.
                if (variationDatas[(int)ad.objValue[objValueIndex]].overrideMaterial != null)
                {
                    sprRen.material = variationDatas[(int)ad.objValue[objValueIndex]].overrideMaterial;
                }
                else if (backupMaterial != null)
                {
                    sprRen.material = backupMaterial;
                }
            }
            if (col != null)
            {
                col.size = variationDatas[(int)ad.objValue[objValueIndex]].colSize;
                col.offset = variationDatas[(int)ad.objValue[objValueIndex]].colOffset;
            }
        }
        else
        {
            if (sprRen != null)
            {
                sprRen.sprite = spriteList[(int)ad.objValue[objValueIndex]];
            }
        }
        // An override object takes its sprite from variationDatas, so it changes nothing while that
        // list is empty.
        if(overrideObject != null && variationDatas.Count > 0)
        {
            overrideSprRen.sprite = variationDatas[(int)ad.objValue[objValueIndex]].variationSprite;
            if (variationDatas.Count > 0 && overrideCol != null)
            {
                overrideCol.size = variationDatas[(int)ad.objValue[objValueIndex]].colSize;
                overrideCol.offset = variationDatas[(int)ad.objValue[objValueIndex]].colOffset;
            }
        }
    }
}
