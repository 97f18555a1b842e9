using UnityEngine;

public class TreeGenerator : MonoBehaviour
{
    public Sprite[] treeVariations;

    // Start is called before the first frame update
    void Start()
    {
        // The int overload of Random.Range excludes its upper bound, so every index is valid. An
        // empty array throws.
        int variation = Random.Range(0, treeVariations.Length);

        GetComponent<SpriteRenderer>().sprite = treeVariations[variation];
    }
}
