/*
 * A serializable record of one placed object: its kind by tab and asset index, id, sorting order,
 * value, transform and property values.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ObjectData
{
    public string objectName;
    public int tabIndex;
    public int assetIndex;
    public int idIndex;
    public int sortingIndex;
    public float objectValue;
    public Vector2 position;
    public Quaternion rotation;
    public Vector3 scale;
    public int saveIndex;

    public List<float> objectProperty = new List<float>();
}
