/*
 * Shows the light grass sprite picked by objValue[0], set again every frame. In the level editor
 * it also moves lightGrass back under this object whenever it has another parent.
 */
using System.Collections.Generic;
using UnityEngine;

public class GrassPlacer : MonoBehaviour
{
    public Transform lightGrass;

    private AssetData ad;

    private SpriteRenderer sprRen;

    public List<Sprite> grassSprites = new List<Sprite>();

    private void Start()
    {
        ad = GetComponent<AssetData>();
        sprRen = lightGrass.GetComponent<SpriteRenderer>();
    }

    private void Update()
    {
        if (LevelEditor.instance != null && lightGrass.parent != transform)
        {
            lightGrass.SetParent(transform);
        }
        sprRen.sprite = grassSprites[(int)ad.objValue[0]];
    }
}
