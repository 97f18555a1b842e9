/*
 * Keeps one persistent set of cosmetic item lists, by category: legs, faces, hats, boxes and UI.
 * The first instance survives scene loads and becomes instance; any later copy destroys its own
 * GameObject.
 */
using System.Collections.Generic;
using UnityEngine;

public class CosmeticHolder : MonoBehaviour
{
    public static CosmeticHolder instance;

    public List<Item> legSprites = new List<Item>();
    public List<Item> faceItems = new List<Item>();
    public List<Item> hatSprites = new List<Item>();
    public List<Item> boxSprites = new List<Item>();
    public List<Item> uiSprites = new List<Item>();

    private void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }
}
