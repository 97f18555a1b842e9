// The versus (party) levels as asset data (LevelHolders whose level files ship in Resources/Levels) and the King of the
// Hill zone their files place.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Versus
{
    static List<LevelHolder> levels;

    // The assets exist once, as in a build: King of the Hill 200, 201, 204; Last Box Standing 202, 203.
    public static List<LevelHolder> Levels => levels ??= new[] { 200, 201, 202, 203, 204 }.Select(Story.LevelFile).ToList();

    // A 1 x 1 trigger zone that levels scale; its particles take the zone's size in play.
    public static GameObject Hill()
    {
        GameObject go = Catalogue.Asset("KingHill", Catalogue.TriggerLayer);
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        go.AddComponent<KingHill>().particleObj = Make.Object<ParticleSystem>("Particles", go.transform).gameObject;
        return go;
    }
}
