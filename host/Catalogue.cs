// The level object prefabs in AssetHolder's seven lists (the level editor's tabs; a prefab's place in its list is
// the assetIndex that level files save), built once a launch in the first scene, and the player box they spawn.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Catalogue
{
    public const int GroundLayer = 8, PlayerLayer = 9, TriggerLayer = 11, PushableLayer = 20;

    // Legs push off ground, other players and pushable things; they trigger the interactables on the trigger layer.
    public const int CollisionLayers = 1 << GroundLayer | 1 << PlayerLayer | 1 << PushableLayer;

    // Box half size, where a leg starts out of it (more than the 0.1 its checks look), and how far it reaches
    // (PlayerMovement.maxLegLength).
    const float Half = 1f, Gap = 0.15f, Reach = 0.8f;

    public static void Fill(AssetHolder holder)
    {
        holder.terrainObjects.Add(Block("DirtBlock", GroundMaterial.GroundMaterials.dirt));
        holder.terrainObjects.Add(Block("SnowBlock", GroundMaterial.GroundMaterials.snow));
        holder.terrainObjects.Add(Block("WoodBlock", GroundMaterial.GroundMaterials.wood));
        holder.triggerObjects.Add(PlayerSpawn(Player()));
        holder.triggerObjects.Add(Checkpoint());
        holder.triggerObjects.Add(DeathZone());
        holder.vegetationObjects.Add(Grass());
        holder.triggerObjects.Add(Versus.Hill());
        LevelObjects(holder);
        holder.triggerObjects.Add(Goal());
    }

    // A prefab root with the AssetData every level object carries; children are parented before their components.
    public static GameObject Asset(string name, int layer = 0)
    {
        GameObject go = Engine.Prefab(name);
        go.layer = layer;
        AssetData data = go.AddComponent<AssetData>();
        data.assetName = name;
        data.assetSprite = new Sprite { name = name };
        data.scaleUp = Make.Curve(0f, 1f);
        data.scaleDown = Make.Curve(1f, 0f);
        go.AddComponent<SpriteRenderer>();
        return go;
    }

    // A 1 x 1 solid block; levels scale it.
    static GameObject Block(string name, GroundMaterial.GroundMaterials material)
    {
        GameObject go = Asset(name, GroundLayer);
        go.AddComponent<BoxCollider2D>();
        go.AddComponent<GroundMaterial>().groundMat = material;
        return go;
    }

    static BoxCollider2D Trigger(GameObject go, float width, float height)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(width, height);
        return box;
    }

    // The spawn stays a marker in the editor; in play it puts the player box in its place.
    static GameObject PlayerSpawn(GameObject player)
    {
        GameObject go = Asset("PlayerSpawn");
        // The editor picks it by its box.
        Trigger(go, 2f, 2f);
        ObjectSpawnAtStart spawn = go.AddComponent<ObjectSpawnAtStart>();
        spawn.objectToSpawnAtStart = player;
        spawn.spawningPlayer = true;
        return go;
    }

    static GameObject Checkpoint()
    {
        GameObject go = Asset("Checkpoint", TriggerLayer);
        Trigger(go, 2f, 4f);
        global::Checkpoint checkpoint = go.AddComponent<global::Checkpoint>();
        checkpoint.flagObject = Make.Object("Flag", go.transform, 0f, 1f);
        checkpoint.raiseFlagCurve = Make.Curve(0f, 1f);
        checkpoint.confettiParticle = Make.Object<ParticleSystem>("Confetti", go.transform);
        checkpoint.touchPlayerSfx = Make.Sound("Checkpoint");
        return go;
    }

    static GameObject DeathZone()
    {
        GameObject go = Asset("DeathZone", TriggerLayer);
        Trigger(go, 1f, 1f);
        go.AddComponent<DeathTrigger>().triggerAudio = Make.Sound("Death");
        return go;
    }

    static readonly Vector2[] legDirections = { Vector2.down, Vector2.right, Vector2.left, Vector2.up };
    static readonly string[] legNames = { "A", "B", "X", "Y" };

    // The player box under a holder (a leg that touches another player takes its holder's place): a 2 x 2 body on the
    // player layer (its only collider) with four legs.
    public static GameObject Player()
    {
        GameObject holder = Engine.Prefab("Player");
        GameObject go = Make.Object("Box", holder.transform);
        go.layer = PlayerLayer;
        go.tag = "Player";
        GameObject art = Make.Object("Art", go.transform);

        Rigidbody2D rb = go.AddComponent<Rigidbody2D>();
        // Gravity as ZeroG restores it; the mass takes a 120 push to 30 units a second; the drags calm the sliding and
        // the spin (no friction here).
        rb.gravityScale = 10f;
        rb.mass = 4f;
        rb.drag = 1f;
        rb.angularDrag = 5f;
        go.AddComponent<BoxCollider2D>().size = new Vector2(2f * Half, 2f * Half);

        PlayerMovement pm = go.AddComponent<PlayerMovement>();
        pm.playerArtObject = art;
        pm.collisionLayers = CollisionLayers;
        pm.triggerLayers = 1 << TriggerLayer;
        pm.slideLayers = 1 << GroundLayer;
        Legs(pm);
        pm.myNameText = Make.Object<TextMeshPro>("Name", go.transform, 0f, 2f);
        pm.jetpackParticle = Make.Object<ParticleSystem>("JetpackParticle", go.transform);
        pm.landParticle = Particle("Land particle");
        pm.landParticleSmall = Particle("Land particle small");
        pm.jumpParticle = Particle("Jump particle");
        pm.goodJumpParticle = GoodJump();
        Make.Placeholders(pm);

        PlayerOutfit outfit = go.AddComponent<PlayerOutfit>();
        outfit.bodySprRen = Make.Object<SpriteRenderer>("Body", art.transform);
        outfit.faceSprRen = Make.Object<SpriteRenderer>("Face", art.transform);
        outfit.hatSprRen = Make.Object<SpriteRenderer>("Hat", art.transform, 0f, Half);
        foreach (GameObject legArt in new[] { pm.aLegArt, pm.bLegArt, pm.xLegArt, pm.yLegArt }) outfit.legSpriteRen.Add(legArt.AddComponent<SpriteRenderer>());
        outfit.scaleCurve = Make.Curve(1.2f, 1f);
        outfit.fallCurve = Make.Curve(1f, 1.1f);
        Make.Placeholders(outfit);

        Prompts(go.AddComponent<PlayerAccessibility>());
        return holder;
    }

    // Legs a along local down, b right, x left, y up. A leg starts just out of the box, where its checks never see the
    // box itself; its length is its scale, so the checks at its end reach maxLegLength further at full length. The
    // coyote check lies a little beyond that, the slide check (the leg's base) on the box's side.
    static void Legs(PlayerMovement pm)
    {
        Transform t = pm.transform;
        GameObject[] legs = new GameObject[4], arts = new GameObject[4];
        Transform[][] checks = new Transform[4][];
        Transform[] coyotes = new Transform[4], slides = new Transform[4];
        ParticleSystem[] particles = new ParticleSystem[4];
        for (int i = 0; i < 4; i++)
        {
            Vector2 d = legDirections[i], side = new Vector2(-d.y, d.x) * (Half - 0.2f);
            string n = legNames[i];
            legs[i] = Make.Object("Leg" + n, t, d.x * (Half + Gap), d.y * (Half + Gap));
            checks[i] = new[] { Make.Object("Check" + n + "1", legs[i].transform, d.x + side.x, d.y + side.y).transform,
                Make.Object("Check" + n + "2", legs[i].transform, d.x - side.x, d.y - side.y).transform };
            legs[i].transform.localScale = new Vector3(d.x == 0f ? 1f : 0f, d.y == 0f ? 1f : 0f, 1f);
            arts[i] = Make.Object("LegArt" + n, t);
            float coyote = Half + Gap + Reach + 0.1f;
            coyotes[i] = Make.Object("Coyote" + n, t, d.x * coyote + side.x, d.y * coyote + side.y).transform;
            slides[i] = Make.Object("Slide" + n, t, d.x * Half, d.y * Half).transform;
            particles[i] = Make.Object<ParticleSystem>("SlideParticle" + n, t);
        }
        pm.aLeg = legs[0]; pm.bLeg = legs[1]; pm.xLeg = legs[2]; pm.yLeg = legs[3];
        pm.aLegArt = arts[0]; pm.bLegArt = arts[1]; pm.xLegArt = arts[2]; pm.yLegArt = arts[3];
        pm.aChecks = checks[0]; pm.bChecks = checks[1]; pm.xChecks = checks[2]; pm.yChecks = checks[3];
        pm.aLegCoyoteCheck = coyotes[0]; pm.bLegCoyoteCheck = coyotes[1]; pm.xLegCoyoteCheck = coyotes[2]; pm.yLegCoyoteCheck = coyotes[3];
        pm.aSlideCheck = slides[0]; pm.bSlideCheck = slides[1]; pm.xSlideCheck = slides[2]; pm.ySlideCheck = slides[3];
        pm.aSlideParticle = particles[0]; pm.bSlideParticle = particles[1]; pm.xSlideParticle = particles[2]; pm.ySlideParticle = particles[3];
        // Rotate-along finds the legs by their bases.
        pm.allLegBases = slides;
        pm.xLegCurve = Make.Curve(1.2f, 1f);
        pm.yLegCurve = Make.Curve(0.8f, 1f);
    }

    // Button prompts in the order a, b, y, x, each at the side of its leg (rotate-along moves them with SetUiPos); one
    // prompt style, in the order of CosmeticHolder's ui items.
    static void Prompts(PlayerAccessibility access)
    {
        AccessibilityUiVersion style = new AccessibilityUiVersion();
        foreach (int i in new[] { 0, 1, 3, 2 })
        {
            Transform at = Make.Object("PromptPlace" + legNames[i], access.transform, legDirections[i].x * 2.5f, legDirections[i].y * 2.5f).transform;
            access.uiPosList.Add(at);
            style.uiPosList.Add(at);
            access.buttonIdList.Add(legNames[i].ToLower() + "Button");
            GameObject prompt = Engine.Prefab("Prompt " + legNames[i]);
            prompt.AddComponent<Text>();
            style.uiButtonsToSpawn.Add(prompt);
        }
        access.uiVersions.Add(style);
        access.keyboardLegColors.AddRange(new[] { new Color(0.2f, 0.8f, 0.2f), Color.red, Color.yellow, new Color(0.2f, 0.4f, 1f) });
    }

    static GameObject Particle(string name)
    {
        GameObject go = Engine.Prefab(name);
        go.AddComponent<ParticleSystem>();
        return go;
    }

    static GameObject GoodJump()
    {
        GameObject go = Engine.Prefab("Good jump");
        go.AddComponent<SpriteRenderer>();
        GoodJumpScript good = go.AddComponent<GoodJumpScript>();
        good.scaleUpCurve = Make.Curve(0f, 1f);
        good.colorCurve = Make.Curve(0f, 1f);
        good.fullColor = Color.white;
        return go;
    }
}
