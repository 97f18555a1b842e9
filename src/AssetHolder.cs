using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level object prefabs, one list per editor tab (0 terrain to 6 foreground). A prefab's
/// position in its list is the assetIndex saved in level files, so reordering a list changes what
/// saved levels load. triggerObjects[0] is the player spawn.
/// </summary>
public class AssetHolder : MonoBehaviour
{
    public static AssetHolder instance;

    public List<GameObject> terrainObjects = new List<GameObject>();
    public List<GameObject> decorationObjects = new List<GameObject>();
    public List<GameObject> objectObjects = new List<GameObject>();
    public List<GameObject> triggerObjects = new List<GameObject>();
    public List<GameObject> vegetationObjects = new List<GameObject>();
    public List<GameObject> devObjects = new List<GameObject>();
    public List<GameObject> foregroundObjects = new List<GameObject>();

    // Kept across scenes because LevelLoader reads it from its own Awake.
    void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
            Destroy(gameObject);
    }
}
