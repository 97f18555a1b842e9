using UnityEngine;

/// <summary>
/// The level format version, written into saved levels and compared when custom levels load.
/// </summary>
public class DataScript : ScriptableObject
{
    public float editorVersion = 1f;
}
