using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Picks the sign's sprite from objValue[0] each frame so editor changes show at once.
/// </summary>
public class SignScript : MonoBehaviour
{
    public List<Sprite> signSprites = new List<Sprite>();

    private AssetData ad;

    private SpriteRenderer sprRen;

    private void Awake()
    {
        ad = GetComponent<AssetData>();
        sprRen = GetComponent<SpriteRenderer>();
    }

    private void Update()
    {
        sprRen.sprite = signSprites[(int)ad.objValue[0]];
    }
}
