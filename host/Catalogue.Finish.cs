// The goal flag (LevelReset) that ends a level once every player is inside it.
using UnityEngine;

public static partial class Catalogue
{
    // A 2 x 4 trigger with its flag on a pole (objValue[0] 0) or floating (1); with more than one controller it
    // grows and shows a ring and a fill icon a player.
    static GameObject Goal()
    {
        GameObject go = Asset("Goal", TriggerLayer);
        Trigger(go, 2f, 4f);
        LevelReset goal = Values(go.AddComponent<LevelReset>(), Toggle("Floating"));
        goal.flagObject = Make.Object<SpriteRenderer>("Flag", go.transform, 0f, 1.5f);
        goal.poleObj = Make.Object("Pole", go.transform);
        goal.objectSprites = new[] { new Sprite { name = "Flag on pole" }, new Sprite { name = "Floating flag" } };
        goal.objectMaterials = new[] { new Material { name = "Flag" }, new Material { name = "Electric flag" } };
        goal.electricParticles = new[] { Make.Object<ParticleSystem>("Electric", go.transform) };
        goal.movingCurve = Make.Curve(0f, 0.5f);
        for (int i = 0; i < 2; i++)
        {
            goal.outerRings.Add(Make.Object("Ring " + (i + 1), go.transform));
            goal.goalIcons.Add(Make.Object("Fill icon " + (i + 1), go.transform, i - 0.5f, 3f).transform);
            goal.goalIconTargetSizes.Add(Vector2.zero);
        }
        goal.goalAudio = Make.Sound("Goal");
        return go;
    }
}
