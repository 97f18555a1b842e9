// The level objects that act on the player (pickups, zones, moving things, interactables, events) and the decoration, in
// AssetHolder's lists after the terrain and the first triggers. An object that reads AssetData.objValue has its values
// as the editor starts them; a level file's objectProperty overrides them one by one.
using TMPro;
using UnityEngine;

public static partial class Catalogue
{
    static void LevelObjects(AssetHolder holder)
    {
        holder.objectObjects.AddRange(new[] { Jetpack(), ZeroGravity(), Token(), UnlockPickup(), FakeWood(), Fan(), Turret(), RotatingBlock(),
            GrowingPlatform(), BouncyHang(), BouncyWall(), QuestItemMarker(), PressButton(), Ghost(), TutorialText(), GlitchPortal() });
        holder.triggerObjects.AddRange(new[] { Event<EventEnterTrigger>("EnterTrigger", 0f, 0f), Event<EventDelayTrigger>("DelayTrigger", 0f, 1f, 0f),
            Event<EventLoopTrigger>("LoopTrigger", 0f, 1f, 2f, 0f, 0f), Event<EventOnStartTrigger>("OnStartTrigger", 0f),
            Event<EventMovePlayerTrigger>("MovePlayerTrigger", 0f, 0f), StaticCamera(),
            Event<EventCutsceneTrigger>("CutsceneTrigger", 0f, 0f, 2f, 1f), Narration() });
        holder.decorationObjects.AddRange(new[] { BackgroundHill(), Windmill(), Cloud(), Sign(), Bird() });
        holder.vegetationObjects.AddRange(new[] { Tree(), Vine() });
        holder.foregroundObjects.Add(ForegroundRock());
    }

    static T Values<T>(T script, params float[] values) where T : Component
    {
        AssetData data = script.GetComponent<AssetData>();
        data.useObjectProperties = true;
        data.objValue.AddRange(values);
        return script;
    }

    static Sprite[] Sprites(string name, int count)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++) sprites[i] = new Sprite { name = name + " " + (i + 1) };
        return sprites;
    }

    // Values: seconds of fuel (0 endless), seconds until it is back.
    static GameObject Jetpack()
    {
        GameObject go = Asset("Jetpack");
        Trigger(go, 2f, 2f);
        Values(go.AddComponent<JetpackScript>(), 3f, 5f);
        return go;
    }

    // A 1 x 1 zone that levels scale; its particles fill it.
    static GameObject ZeroGravity()
    {
        GameObject go = Asset("ZeroGravity");
        Trigger(go, 1f, 1f);
        ZeroG zone = go.AddComponent<ZeroG>();
        for (int i = 1; i <= 2; i++) zone.particleObj.Add(Make.Object<ParticleSystem>("Particles " + i, go.transform).gameObject);
        return go;
    }

    // Values: unused, 1 = no sprite.
    static GameObject Token()
    {
        GameObject go = Asset("Token");
        Trigger(go, 2f, 2f);
        Values(go.AddComponent<TokenScript>(), 0f, 0f).pickupSfx = Make.Sound("Token");
        return go;
    }

    // Values: the item it unlocks.
    static GameObject UnlockPickup()
    {
        GameObject go = Asset("UnlockPickup");
        Trigger(go, 2f, 2f);
        UnlockPickupScript pickup = Values(go.AddComponent<UnlockPickupScript>(), 32f);
        pickup.childArt = Make.Object<SpriteRenderer>("Item", go.transform).transform;
        pickup.offset = new Vector2(0f, 3f);
        pickup.touchPlayerSfx = Make.Sound("Unlock pickup");
        return go;
    }

    // Values: id, 1 = breaks, seconds until it grows back, seconds it holds.
    static GameObject FakeWood()
    {
        GameObject go = Asset("FakeWood", GroundLayer);
        go.AddComponent<BoxCollider2D>();
        FakeWoodScript wood = Values(go.AddComponent<FakeWoodScript>(), 0f, 1f, 3f, 0.5f);
        wood.scaleDownCurve = Make.Curve(0f, 1f);
        wood.scaleUpCurve = Make.Curve(0f, 1f);
        wood.acendSfx = Make.Sound("Wood up");
        wood.decendSfx = Make.Sound("Wood down");
        return go;
    }

    // The editor's marker; play spawns the fan. Values: id, 1 = on, force.
    static GameObject Fan()
    {
        GameObject go = Asset("Fan");
        Values(go.AddComponent<ObjectSpawnAtStart>(), 0f, 1f, 2f).objectToSpawnAtStart = FanBody();
        return go;
    }

    // Blows along its right over the 12 x 4 in front of it.
    static GameObject FanBody()
    {
        GameObject go = Asset("FanBody");
        go.GetComponent<AssetData>().objValue.Add(0f);
        PushBox fan = go.AddComponent<PushBox>();
        fan.pivotSpin = Make.Object("Blades", go.transform).transform;
        fan.myParticle = Make.Object<ParticleSystem>("Wind", go.transform);
        fan.fanSound = Make.Object<AudioSource>("FanSound", go.transform);
        fan.rotSpeed = 800f;
        Trigger(go, 12f, 4f).offset = new Vector2(6.5f, 0f);
        return go;
    }

    // The editor's marker; play spawns the turret. Values: seconds between shots, 1 = halted, id.
    static GameObject Turret()
    {
        GameObject go = Asset("Turret");
        Values(go.AddComponent<ObjectSpawnAtStart>(), 2f, 0f, 0f).objectToSpawnAtStart = TurretBody();
        return go;
    }

    // Turns to the nearest player and shoots a ball from its muzzle while its aim meets one; its base stays upright.
    static GameObject TurretBody()
    {
        GameObject go = Asset("TurretBody");
        go.GetComponent<AssetData>().objValue.AddRange(new float[3]);
        TurretScript turret = go.AddComponent<TurretScript>();
        turret.turretObject = Make.Object("Barrel", go.transform);
        turret.spawnPos = Make.Object("Muzzle", go.transform, 2f, 0f).transform;
        turret.boxObject = Make.Object("Base", go.transform);
        turret.collisionLayer = 1 << GroundLayer | 1 << PlayerLayer;
        turret.fireWobble = Make.Curve(0.3f, 0f);
        turret.fireAudio = Make.Sound("Turret");

        GameObject ball = Engine.Prefab("TurretBall");
        ball.layer = PushableLayer;
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
        turret.projectileObject = ball;
        return go;
    }

    // A kinematic block. Values: degrees a second, id, 1 = still (a trigger toggles), degrees a trigger turns it, 1 = the
    // other way.
    static GameObject RotatingBlock()
    {
        GameObject go = Asset("RotatingBlock", GroundLayer);
        go.AddComponent<BoxCollider2D>();
        go.AddComponent<Rigidbody2D>().isKinematic = true;
        Values(go.AddComponent<RotateMe>(), 45f, 0f, 0f, 0f, 0f).pivotPoint = Make.Object<SpriteRenderer>("Pivot", go.transform).transform;
        return go;
    }

    // Grows to its placed size when play starts.
    static GameObject GrowingPlatform()
    {
        GameObject go = Asset("MovingPlatform", GroundLayer);
        go.AddComponent<BoxCollider2D>();
        MovingPlatform platform = go.AddComponent<MovingPlatform>();
        platform.scaleUpCurve = Make.Curve(0f, 1f);
        platform.scaleDownCurve = Make.Curve(0f, 1f);
        platform.particle = Make.Object<ParticleSystem>("Dust", go.transform);
        return go;
    }

    // A rope from the object up to the ground above it. Values: the rope's material.
    static GameObject BouncyHang()
    {
        GameObject go = Asset("BouncyHang");
        BouncyHangScript hang = Values(go.AddComponent<BouncyHangScript>(), 0f);
        hang.fakeBot = Make.Object("Bottom", go.transform).transform;
        hang.fakeTop = Make.Object("Top", go.transform, 0f, 2f).transform;
        hang.topObj = Make.Object<SpriteRenderer>("TopArt", go.transform, 0f, 2f).gameObject;
        hang.lineRenderer = Make.Object<LineRenderer>("Rope", go.transform);
        hang.lineRenderer.positionCount = 2;
        LineRener rope = hang.lineRenderer.gameObject.AddComponent<LineRener>();
        rope.posOne = hang.fakeBot;
        rope.posTwo = hang.fakeTop;
        hang.colliderMask = 1 << GroundLayer;
        hang.linerenderMatList.AddRange(new[] { new Material { name = "Rope" }, new Material { name = "Chain" } });
        return go;
    }

    // Its height bounces on a curve of the game time, ten units a second, that repeats.
    static GameObject BouncyWall()
    {
        GameObject go = Asset("BouncyWall", GroundLayer);
        go.AddComponent<BoxCollider2D>();
        AnimationCurve bounce = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(5f, 1.5f), new Keyframe(10f, 1f));
        bounce.postWrapMode = WrapMode.Loop;
        go.AddComponent<BouncyWalls>().myCurve = bounce;
        return go;
    }

    // The editor's marker (the code knows it by this name); play spawns the item with the marker's id as its quest.
    static GameObject QuestItemMarker()
    {
        GameObject go = Asset("QuestItemEditor_Pf");
        go.AddComponent<ObjectSpawnAtStart>().objectToSpawnAtStart = QuestItem();
        return go;
    }

    // A crate that a player near it pulls along on a spring.
    static GameObject QuestItem()
    {
        GameObject go = Asset("QuestItem", PushableLayer);
        go.GetComponent<SpriteRenderer>().sprite = new Sprite { name = "Crate" };
        Rigidbody2D rb = go.AddComponent<Rigidbody2D>();
        rb.gravityScale = 5f;
        rb.drag = 1f;
        go.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 1.5f);
        go.AddComponent<LineRenderer>().positionCount = 2;
        go.AddComponent<SpringJoint2D>().distance = 3f;
        global::QuestItem item = go.AddComponent<global::QuestItem>();
        item.scaleDownCurve = Make.Curve(0f, 1f);
        item.particle = Particle("Crate land");
        Make.Placeholders(item);
        return go;
    }

    // Pressed when a player or a pushable thing runs into it, or a leg touches it. Values: 1 = once, id of its targets,
    // seconds before it can be pressed again.
    static GameObject PressButton()
    {
        GameObject go = Asset("Button", TriggerLayer);
        go.AddComponent<BoxCollider2D>();
        ButtonInteract button = Values(go.AddComponent<ButtonInteract>(), 0f, 0f, 0f);
        button.pressedWobble = Make.Curve(0f, 1f);
        button.darkColor = Color.gray;
        button.pressSfx = Make.Sound("Button");
        return go;
    }

    // Wants the quest items of its id brought near. Values: its id, id of its targets, 1 = delivered items shrink away.
    static GameObject Ghost()
    {
        GameObject go = Asset("Ghost");
        go.AddComponent<BoxCollider2D>().size = new Vector2(3f, 3f);
        NpcScript npc = Values(go.AddComponent<NpcScript>(), 0f, 0f, 1f);
        npc.anim = go.AddComponent<Animator>();
        npc.dialogNode = Make.Object("SpeechBubble", go.transform, 0f, 5f);
        npc.speechBubbleRen = npc.dialogNode.AddComponent<SpriteRenderer>();
        npc.moveNode = Make.Object("Wanted", npc.dialogNode.transform).transform;
        npc.questItemSprRen = Make.Object<SpriteRenderer>("WantedItem", npc.dialogNode.transform);
        npc.templateItem = Make.Object<SpriteRenderer>("WantedTemplate", go.transform).gameObject;
        npc.templateItem.SetActive(false);
        npc.faceRen = Make.Object<SpriteRenderer>("Face", go.transform);
        npc.scaleUpCurve = Make.Curve(0f, 1f);
        npc.scaleDownCurve = Make.Curve(0f, 1f);
        npc.xSquishCurve = Make.Curve(1f, 1f);
        npc.ySquishCurve = Make.Curve(1f, 1f);
        Make.Placeholders(npc);
        return go;
    }

    // Values: unused, the text (0 follows the player, 1 stays).
    static GameObject TutorialText()
    {
        GameObject go = Asset("TutorialText");
        TutorialTextScript tutorial = Values(go.AddComponent<TutorialTextScript>(), 0f, 0f);
        tutorial.myText = Make.Object<TextMeshPro>("Text", go.transform);
        tutorial.tutorialTexts = new[] { "Tutorial_Rotate", "Tutorial_Legs" };
        tutorial.offsetFromPlayer = new Vector2(0f, 4f);
        return go;
    }

    // Takes a player who enters to a story level. Values: seconds until it goes, the level's place in the story.
    static GameObject GlitchPortal()
    {
        GameObject go = Asset("GlitchPortal");
        Trigger(go, 3f, 3f);
        GlitchPortalScript portal = Values(go.AddComponent<GlitchPortalScript>(), 60f, 0f);
        portal.levelHolders.AddRange(Story.Holder.lvlHolders);
        portal.scaleDownCurve = Make.Curve(0f, 1f);
        portal.enterPortalSf = Make.Sound("Portal");
        portal.loopingSound = Make.Object<AudioSource>("Hum", go.transform);
        return go;
    }

    // An event linked to others by id; the enter trigger is a 1 x 1 zone that levels scale, the rest are markers.
    static GameObject Event<T>(string name, params float[] values) where T : InteractBase
    {
        GameObject go = Asset(name);
        if (typeof(T) == typeof(EventEnterTrigger)) Trigger(go, 1f, 1f);
        Values(go.AddComponent<T>(), values);
        return go;
    }

    // Values: its id, id of its targets, zoom, 1 = takes the camera (else gives it back). In the editor one that takes it
    // shows the view at its zoom: a 1 x 1 marker scaled to the 16:9 view of zoom 26, 27, ... 40.
    static GameObject StaticCamera()
    {
        GameObject go = Event<EventStaticCameraTrigger>("StaticCameraTrigger", 0f, 0f, 30f, 1f);
        go.GetComponent<EventStaticCameraTrigger>().camTriggerType = EventStaticCameraTrigger.StaticCameraTriggerTypes.exit;
        EventStaticCameraTrigger cam = go.GetComponent<EventStaticCameraTrigger>();
        cam.markerObject = Make.Object<SpriteRenderer>("Marker", go.transform).gameObject;
        cam.markerObject.SetActive(false);
        for (int zoom = 26; zoom <= 40; zoom++) cam.markerSizes.Add(new Vector2(zoom * 2f * 16f / 9f, zoom * 2f));
        return go;
    }

    // Played once a level run, when a player enters or its id is triggered. Values: its id, the dialog.
    static GameObject Narration()
    {
        GameObject go = Asset("AudioTrigger");
        Trigger(go, 1f, 1f);
        EventAudioTrigger audio = Values(go.AddComponent<EventAudioTrigger>(), 0f, 0f);
        audio.narratorDialogs.Add(new NarratorDialog { ids = new[] { "Narrator_Objects1", "Narrator_Objects2" }, textTimers = new[] { 2f, 2f },
            narratorDialog = Make.Sound("Narration") });
        return go;
    }

    // Two layers behind it, on one of the camera's parallax layers. Values: sorting order, parallax layer.
    static GameObject BackgroundHill()
    {
        GameObject go = Asset("BackgroundHill");
        Values(go.AddComponent<SortOrderCheck>(), -10f, 1f).sprRen = go.GetComponent<SpriteRenderer>();
        BackgroundObject hill = go.AddComponent<BackgroundObject>();
        for (int i = 1; i <= 2; i++) hill.childList.Add(Make.Object<SpriteRenderer>("Layer " + i, go.transform).transform);
        hill.useParallax = true;
        return go;
    }

    // Values: unused, unused, 1 = no blades.
    static GameObject Windmill()
    {
        GameObject go = Asset("Windmill");
        go.AddComponent<HoldChildren>();
        Values(go.AddComponent<WindmillScript>(), 0f, 0f, 0f).spinSprite = new Sprite { name = "Blades" };
        return go;
    }

    static GameObject Cloud()
    {
        GameObject go = Asset("Cloud");
        go.AddComponent<CloudScript>().cloudMaterials = new[] { new Material { name = "Cloud" } };
        return go;
    }

    // Values: the sign.
    static GameObject Sign()
    {
        GameObject go = Asset("Sign");
        Values(go.AddComponent<SignScript>(), 0f).signSprites.AddRange(Sprites("Sign", 3));
        return go;
    }

    // Flies off when a player comes near.
    static GameObject Bird()
    {
        GameObject go = Asset("Bird");
        BirdScript bird = go.AddComponent<BirdScript>();
        bird.anim = new[] { go.AddComponent<Animator>() };
        bird.scaredCurve = Make.Curve(0.2f, 0f);
        Make.Placeholders(bird);
        return go;
    }

    // Values: the grass.
    static GameObject Tree()
    {
        GameObject go = Asset("Tree");
        go.AddComponent<TreeGenerator>().treeVariations = Sprites("Tree", 3);
        return go;
    }

    // Five points laid out from a fixed root, each on a hinge to the one before.
    static GameObject Vine()
    {
        GameObject go = Asset("HangingVine");
        Rigidbody2D previous = go.AddComponent<Rigidbody2D>();
        previous.isKinematic = true;
        HangingVine vine = go.AddComponent<HangingVine>();
        for (int i = 1; i <= 5; i++)
        {
            GameObject point = Make.Object("VinePoint" + i, go.transform);
            point.AddComponent<LineRenderer>().positionCount = 2;
            Rigidbody2D rb = point.AddComponent<Rigidbody2D>();
            rb.drag = 2f;
            point.AddComponent<HingeJoint2D>().connectedBody = previous;
            vine.hangingPoints.Add(point.AddComponent<VinePoint>());
            previous = rb;
        }
        return go;
    }

    // Values: the look (its sprite and collider).
    static GameObject ForegroundRock()
    {
        GameObject go = Asset("ForegroundRock");
        Trigger(go, 1f, 1f);
        ForegroundScript rock = Values(go.AddComponent<ForegroundScript>(), 0f);
        rock.mySprites.AddRange(Sprites("Foreground rock", 2));
        foreach (Sprite sprite in rock.mySprites) rock.variationDatas.Add(new VariationData { variationSprite = sprite, colSize = new Vector2(4f, 2f) });
        return go;
    }
}
