/*
 * Marker component: objIndex picks which objValue slot holds the chosen sprite index.
 */
using UnityEngine;

public class MatSwapPreview : MonoBehaviour
{
    [HideInInspector]
    public int objIndex;
}
