/*
 * Component holding a public numeric Id field, with an empty OnEnable.
 */
using UnityEngine;

public class DirtyTestScripts : MonoBehaviour
{
    public ulong Id = 76561197995794890;

    private void OnEnable()
    {
    }
}
