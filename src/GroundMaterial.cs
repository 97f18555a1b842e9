/*
 * Tags a ground object with the surface type chosen in the inspector.
 */
using UnityEngine;

public class GroundMaterial : MonoBehaviour
{
    public enum GroundMaterials
    {
        dirt,
        snow,
        wood,
        woodSpring
    }

    public GroundMaterials groundMat;
}
