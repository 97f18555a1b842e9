// The level editor's vegetation: grass whose light grass shows the variant in its first property (picked in the
// palette preview or in the object properties window), with an id in the second.
using UnityEngine;

public static partial class Catalogue
{
    static GameObject Grass()
    {
        GameObject go = Asset("Grass");
        // The editor picks it by its box; players pass through.
        Trigger(go, 2f, 1f);
        GrassPlacer grass = go.AddComponent<GrassPlacer>();
        grass.lightGrass = Make.Object<SpriteRenderer>("LightGrass", go.transform).transform;
        for (int i = 0; i < 3; i++) grass.grassSprites.Add(new Sprite { name = "Grass " + i });
        go.AddComponent<MatSwapPreview>();

        AssetData data = go.GetComponent<AssetData>();
        data.assetEditorDescription = "Tall grass; X and Z pick its look";
        data.useObjectProperties = true;
        data.myObjectId = 1;
        // The five property rows of the window; a blank name hides a row.
        data.objString.AddRange(new[] { "Variant", "Id", "", "", "" });
        data.objValue.AddRange(new float[5]);
        data.objMin.AddRange(new float[5]);
        data.objMax.AddRange(new[] { 2f, 99f, 0f, 0f, 0f });
        data.objButtonPositiveValue.AddRange(new[] { 1f, 1f, 0f, 0f, 0f });
        data.objButtonNegativeValue.AddRange(new[] { -1f, -1f, 0f, 0f, 0f });
        data.objBool.AddRange(new bool[5]);
        data.invertedBool.AddRange(new bool[5]);
        data.customPropertyEvent.AddRange(new bool[5]);
        return go;
    }
}
