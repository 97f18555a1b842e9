using UnityEngine;

/// <summary>
/// One look of a level object: its sprite, an optional material, and the collider size and offset
/// that fit the sprite.
/// </summary>
[System.Serializable]
public class VariationData
{
    public Sprite variationSprite;
    public Material overrideMaterial;
    public Vector2 colSize;
    public Vector2 colOffset;
}
