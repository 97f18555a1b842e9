/*
 * Refreshes the object property panel every frame. Rows whose property label is empty are hidden
 * by scaling them to zero, and each row shows either its bool control or its value control. Each
 * value label shows propValue with one decimal, so 2.34 reads "2.3". objRows, valueRows and
 * boolRows must hold at least as many entries as rowNodes, since all of them are read by the same
 * index.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectProperties : MonoBehaviour
{
    public List<ObjectRow> objRows = new List<ObjectRow>();
    public List<GameObject> rowNodes = new List<GameObject>();
    public List<GameObject> valueRows = new List<GameObject>();
    public List<GameObject> boolRows = new List<GameObject>();
    private void Update()
    {
        for(int i = 0; i < rowNodes.Count; i++)
        {
            if(objRows[i].propText.text == "")
            {
                rowNodes[i].transform.localScale = Vector2.zero;
            }
            else
            {
                rowNodes[i].transform.localScale = Vector2.one;
            }
        }
        for(int i = 0; i < rowNodes.Count; i++)
        {
            if(objRows[i].isBool)
            {
                valueRows[i].transform.localScale = Vector2.zero;
                boolRows[i].transform.localScale = Vector2.one;
            }
            else
            {
                valueRows[i].transform.localScale = Vector2.one;
                boolRows[i].transform.localScale = Vector2.zero;
            }
        }
        for (int i = 0; i < objRows.Count; i++)
        {
            objRows[i].valueText.text = objRows[i].propValue.ToString("F1");
        }
    }
}

/// <summary>
/// Serializable data for one property row: its label, current value, value label, step buttons, and
/// whether it is a bool.
/// </summary>
[System.Serializable]
public class ObjectRow
{
    public TMPro.TextMeshProUGUI propText;
    public float propValue;
    public TMPro.TextMeshProUGUI valueText;
    public PropertyUiButton posButton;
    public PropertyUiButton negButton;
    public bool isBool;
}
