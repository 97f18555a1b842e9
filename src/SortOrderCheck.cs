/*
 * Keeps the sprite's sorting order equal to one AssetData value, truncated to int each frame; for
 * example, 3.9 gives 3.
 */
using UnityEngine;

public class SortOrderCheck : MonoBehaviour
{
    AssetData ad;
    public int objValueIndex;
    public SpriteRenderer sprRen;
    void Start()
    {
        ad = GetComponent<AssetData>();
        sprRen = GetComponent<SpriteRenderer>();
        sprRen.sortingOrder = (int)ad.objValue[objValueIndex];
    }

    private void Update()
    {
        sprRen.sortingOrder = (int)ad.objValue[objValueIndex];
    }
}
