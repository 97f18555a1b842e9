// The level objects that act on the player (pickups, zones, moving things, interactables, events) and the decoration, in
// AssetHolder's lists after the terrain and the first triggers. An object that reads AssetData.objValue has its values
// as rows of the editor's object properties window, each as the editor starts it; a level file's objectProperty
// overrides them one by one. Objects without a collider of their own have a trigger box the editor picks them by.
using TMPro;
using UnityEngine;

public static partial class Catalogue
{
    static void LevelObjects(AssetHolder holder)
    {
        Links();
        holder.objectObjects.AddRange(new[] { Jetpack(), ZeroGravity(), Token(), UnlockPickup(), FakeWood(), Fan(), Turret(), RotatingBlock(),
            GrowingPlatform(), BouncyHang(), BouncyWall(), QuestItemMarker(), PressButton(), Ghost(), TutorialText(), GlitchPortal() });
        // An event's Id is the id that starts it (a button's Id, another event's Target id); the enter and on-start triggers
        // start the objects of their own Id.
        holder.triggerObjects.AddRange(new[] { Event<EventEnterTrigger>("EnterTrigger", Toggle("Once"), Id()),
            Event<EventDelayTrigger>("DelayTrigger", Id(), Number("Delay", 1f, 0f, 60f, 0.5f), Id("Target id")),
            Event<EventLoopTrigger>("LoopTrigger", Id(), Toggle("On", 1f), Number("Every", 2f, 0.5f, 60f, 0.5f), Id("Target id"),
                Number("Times", 0f, 0f, 99f)),
            Event<EventOnStartTrigger>("OnStartTrigger", Id()), Event<EventMovePlayerTrigger>("MovePlayerTrigger", Id(), Id("Target id")),
            StaticCamera(),
            Event<EventCutsceneTrigger>("CutsceneTrigger", Id(), Id("Target id"), Number("Length", 2f, 0f, 30f, 0.5f), Number("Delay", 1f, 0f, 30f, 0.5f)),
            Narration() });
        holder.decorationObjects.AddRange(new[] { BackgroundHill(), Windmill(), Cloud(), Sign(), Bird() });
        holder.vegetationObjects.AddRange(new[] { Tree(), Vine() });
        holder.foregroundObjects.Add(ForegroundRock());
        // After the lists' first entries, so that level files keep their objects.
        holder.terrainObjects.Add(Rock());
        holder.decorationObjects.Add(Gradient());
    }

    // A row of the object properties window: its label (blank hides the row), the value it starts at, the range its - and
    // + keep it in and their step; a toggle shows 1 as on, or 0 when inverted.
    struct Row
    {
        public string label;
        public float value, min, max, step;
        public bool toggle, inverted;
    }

    static Row Number(string label, float value, float min, float max, float step = 1f) =>
        new Row { label = label, value = value, min = min, max = max, step = step };

    static Row Toggle(string label, float value = 0f, bool inverted = false) =>
        new Row { label = label, value = value, max = 1f, step = 1f, toggle = true, inverted = inverted };

    static Row Id(string label = "Id") => Number(label, 0f, 0f, 99f);

    static readonly Row Unused = new Row { label = "" };

    // The editor's id label and its link lines: between objects that share an id, from an event to the objects it starts,
    // and from a ghost or the on-start event to the quest items of its id.
    static GameObject idLabel, link, startLink, itemLink;

    static void Links()
    {
        idLabel = Engine.Prefab("IdVisualizer");
        idLabel.AddComponent<IdVisualizer>().idText = idLabel.AddComponent<TextMeshPro>();
        link = Line("Link", Color.white);
        startLink = Line("StartLink", Color.yellow);
        itemLink = Line("ItemLink", new Color(0.2f, 0.8f, 0.2f));
    }

    static GameObject Line(string name, Color color)
    {
        GameObject go = Engine.Prefab(name);
        LineRenderer line = go.AddComponent<LineRenderer>();
        line.positionCount = 2;
        line.startColor = line.endColor = color;
        return go;
    }

    // The window's five rows, the ones not given blank. The row named Id is the id the editor shows and links by (an
    // object without one reads its id from its last blank row: 0); a button, ghost or event links on by its Target id, else its Id.
    static T Values<T>(T script, params Row[] rows) where T : Component
    {
        AssetData data = script.GetComponent<AssetData>();
        data.useObjectProperties = true;
        for (int i = 0; i < 5; i++)
        {
            Row row = i < rows.Length ? rows[i] : Unused;
            data.objString.Add(row.label);
            data.objValue.Add(row.value);
            data.objMin.Add(row.min);
            data.objMax.Add(row.max);
            data.objButtonPositiveValue.Add(row.step);
            data.objButtonNegativeValue.Add(-row.step);
            data.objBool.Add(row.toggle);
            data.invertedBool.Add(row.inverted);
            data.customPropertyEvent.Add(false);
        }
        data.myObjectId = data.objString.Contains("Id") ? data.objString.IndexOf("Id") : data.objString.LastIndexOf("");
        data.updateConnectionIndex = data.objString.Contains("Target id") ? data.objString.IndexOf("Target id") : data.myObjectId;
        if (data.objString.Contains("Id"))
        {
            data.useConnections = true;
            data.linerenderPrefab = link;
            data.idVizObject = idLabel;
        }
        return script;
    }

    static Sprite[] Sprites(string name, int count)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++) sprites[i] = new Sprite { name = name + " " + (i + 1) };
        return sprites;
    }

    // Seconds of fuel (0 endless), seconds until it is back.
    static GameObject Jetpack()
    {
        GameObject go = Asset("Jetpack");
        Trigger(go, 2f, 2f);
        Values(go.AddComponent<JetpackScript>(), Number("Fuel", 3f, 0f, 10f, 0.5f), Number("Back after", 5f, 0f, 30f));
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

    // Hidden: no sprite in play.
    static GameObject Token()
    {
        GameObject go = Asset("Token");
        Trigger(go, 2f, 2f);
        Values(go.AddComponent<TokenScript>(), Unused, Toggle("Hidden")).pickupSfx = Make.Sound("Token");
        return go;
    }

    // The item it unlocks, by the items' ids: the level file's. The editor shows no row for it, so a placed pickup can't
    // hand out an unlock code's reward.
    static GameObject UnlockPickup()
    {
        GameObject go = Asset("UnlockPickup");
        Trigger(go, 2f, 2f);
        UnlockPickupScript pickup = Values(go.AddComponent<UnlockPickupScript>(), Number("", 32f, 32f, 32f));
        pickup.childArt = Make.Object<SpriteRenderer>("Item", go.transform).transform;
        pickup.offset = new Vector2(0f, 3f);
        pickup.touchPlayerSfx = Make.Sound("Unlock pickup");
        return go;
    }

    // Seconds until it grows back (0 never), seconds it holds.
    static GameObject FakeWood()
    {
        GameObject go = Asset("FakeWood", GroundLayer);
        go.AddComponent<BoxCollider2D>();
        FakeWoodScript wood = Values(go.AddComponent<FakeWoodScript>(), Id(), Toggle("Breaks", 1f), Number("Regrows", 3f, 0f, 30f, 0.5f),
            Number("Holds", 0.5f, 0f, 5f, 0.1f));
        wood.scaleDownCurve = Make.Curve(0f, 1f);
        wood.scaleUpCurve = Make.Curve(0f, 1f);
        wood.acendSfx = Make.Sound("Wood up");
        wood.decendSfx = Make.Sound("Wood down");
        return go;
    }

    // The editor's marker; play spawns the fan.
    static GameObject Fan()
    {
        GameObject go = Asset("Fan");
        Trigger(go, 2f, 2f);
        Values(go.AddComponent<ObjectSpawnAtStart>(), Id(), Toggle("On", 1f), Number("Force", 2f, 0f, 10f, 0.5f)).objectToSpawnAtStart = FanBody();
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

    // The editor's marker; play spawns the turret: seconds between shots, shooting while its value is 0.
    static GameObject Turret()
    {
        GameObject go = Asset("Turret");
        Trigger(go, 2f, 2f);
        Values(go.AddComponent<ObjectSpawnAtStart>(), Number("Fire every", 2f, 0.5f, 10f, 0.5f), Toggle("Shooting", 0f, true), Id()).objectToSpawnAtStart
            = TurretBody();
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

    // A kinematic block: degrees a second, spinning while its value is 0 (a trigger toggles), degrees a trigger turns it.
    static GameObject RotatingBlock()
    {
        GameObject go = Asset("RotatingBlock", GroundLayer);
        go.AddComponent<BoxCollider2D>();
        go.AddComponent<Rigidbody2D>().isKinematic = true;
        Values(go.AddComponent<RotateMe>(), Number("Speed", 45f, -360f, 360f, 15f), Id(), Toggle("Spinning", 0f, true), Number("Turn", 0f, 0f, 360f, 15f),
            Toggle("Other way")).pivotPoint = Make.Object<SpriteRenderer>("Pivot", go.transform).transform;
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

    // A rope from the object up to the ground above it, of one of two materials.
    static GameObject BouncyHang()
    {
        GameObject go = Asset("BouncyHang");
        Trigger(go, 2f, 2f);
        BouncyHangScript hang = Values(go.AddComponent<BouncyHangScript>(), Number("Rope", 0f, 0f, 1f));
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

    // The editor's marker (the code knows it by this name); play spawns the item with the marker's id (its ghost's) as its
    // quest.
    static GameObject QuestItemMarker()
    {
        GameObject go = Asset("QuestItemEditor_Pf");
        Trigger(go, 2f, 2f);
        Values(go.AddComponent<ObjectSpawnAtStart>(), Id()).objectToSpawnAtStart = QuestItem();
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

    // Pressed when a player or a pushable thing runs into it, or a leg touches it; it starts the objects of its id, then
    // waits its cooldown (seconds).
    static GameObject PressButton()
    {
        GameObject go = Asset("Button", TriggerLayer);
        go.AddComponent<BoxCollider2D>();
        ButtonInteract button = Values(go.AddComponent<ButtonInteract>(), Toggle("Once"), Id(), Number("Cooldown", 0f, 0f, 30f, 0.5f));
        button.pressedWobble = Make.Curve(0f, 1f);
        button.darkColor = Color.gray;
        button.pressSfx = Make.Sound("Button");
        return go;
    }

    // Wants the quest items of its id brought near, then starts the objects of its target id; delivered items shrink away.
    static GameObject Ghost()
    {
        GameObject go = Asset("Ghost");
        go.AddComponent<BoxCollider2D>().size = new Vector2(3f, 3f);
        NpcScript npc = Values(go.AddComponent<NpcScript>(), Id(), Id("Target id"), Toggle("Items shrink", 1f));
        npc.questItemLinerenderer = itemLink;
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

    // One of its two texts: the first follows the player, the second stays.
    static GameObject TutorialText()
    {
        GameObject go = Asset("TutorialText");
        Trigger(go, 2f, 2f);
        TutorialTextScript tutorial = Values(go.AddComponent<TutorialTextScript>(), Unused, Number("Text", 0f, 0f, 1f));
        tutorial.myText = Make.Object<TextMeshPro>("Text", go.transform);
        tutorial.tutorialTexts = new[] { "Tutorial_Rotate", "Tutorial_Legs" };
        tutorial.offsetFromPlayer = new Vector2(0f, 4f);
        return go;
    }

    // Takes a player who enters to a story level (its place in the story); it goes after its seconds.
    static GameObject GlitchPortal()
    {
        GameObject go = Asset("GlitchPortal");
        Trigger(go, 3f, 3f);
        GlitchPortalScript portal = Values(go.AddComponent<GlitchPortalScript>(), Number("Lasts", 60f, 5f, 300f, 5f),
            Number("Level", 0f, 0f, Story.Holder.lvlHolders.Count - 1));
        portal.levelHolders.AddRange(Story.Holder.lvlHolders);
        portal.scaleDownCurve = Make.Curve(0f, 1f);
        portal.enterPortalSf = Make.Sound("Portal");
        portal.loopingSound = Make.Object<AudioSource>("Hum", go.transform);
        return go;
    }

    // An event linked to others by id; the enter trigger is a 1 x 1 zone that levels scale, the rest are markers. Those
    // that start a target id draw their own line to it.
    static GameObject Event<T>(string name, params Row[] rows) where T : InteractBase
    {
        GameObject go = Asset(name);
        float size = typeof(T) == typeof(EventEnterTrigger) ? 1f : 2f;
        Trigger(go, size, size);
        T script = Values(go.AddComponent<T>(), rows);
        if (script is EventDelayTrigger delay) delay.customLinerender = startLink;
        if (script is EventLoopTrigger loop) loop.customLinerender = startLink;
        if (script is EventCutsceneTrigger cutscene) cutscene.customLinerender = startLink;
        if (script is EventStaticCameraTrigger camera) camera.customLinerender = startLink;
        if (script is EventOnStartTrigger onStart) onStart.questItemLinerenderer = itemLink;
        return go;
    }

    // Takes the camera (or gives it back). In the editor one that takes it shows the view at its zoom: a 1 x 1 marker
    // scaled to the 16:9 view of zoom 26, 27, ... 40.
    static GameObject StaticCamera()
    {
        GameObject go = Event<EventStaticCameraTrigger>("StaticCameraTrigger", Id(), Id("Target id"), Number("Zoom", 30f, 26f, 40f),
            Toggle("Takes camera", 1f));
        EventStaticCameraTrigger cam = go.GetComponent<EventStaticCameraTrigger>();
        cam.camTriggerType = EventStaticCameraTrigger.StaticCameraTriggerTypes.exit;
        cam.markerObject = Make.Object<SpriteRenderer>("Marker", go.transform).gameObject;
        cam.markerObject.SetActive(false);
        for (int zoom = 26; zoom <= 40; zoom++) cam.markerSizes.Add(new Vector2(zoom * 2f * 16f / 9f, zoom * 2f));
        return go;
    }

    // Played once a level run, when a player enters or its id is triggered; the editor plays the dialog picked.
    static GameObject Narration()
    {
        GameObject go = Asset("AudioTrigger");
        Trigger(go, 1f, 1f);
        EventAudioTrigger audio = Values(go.AddComponent<EventAudioTrigger>(), Id(), Number("Dialog", 0f, 0f, 0f));
        go.GetComponent<AssetData>().customPropertyEvent[1] = true;
        audio.narratorDialogs.Add(new NarratorDialog { ids = new[] { "Narrator_Objects1", "Narrator_Objects2" }, textTimers = new[] { 2f, 2f },
            narratorDialog = Make.Sound("Narration") });
        return go;
    }

    // Two layers behind it, on one of the camera's parallax layers.
    static GameObject BackgroundHill()
    {
        GameObject go = Asset("BackgroundHill");
        Trigger(go, 2f, 2f);
        Values(go.AddComponent<SortOrderCheck>(), Number("Order", -10f, -50f, 50f), Number("Layer", 1f, 0f, TestScene.ParallaxLayers - 1)).sprRen
            = go.GetComponent<SpriteRenderer>();
        BackgroundObject hill = go.AddComponent<BackgroundObject>();
        for (int i = 1; i <= 2; i++) hill.childList.Add(Make.Object<SpriteRenderer>("Layer " + i, go.transform).transform);
        hill.useParallax = true;
        return go;
    }

    // Its blades show while the value is 0.
    static GameObject Windmill()
    {
        GameObject go = Asset("Windmill");
        Trigger(go, 2f, 2f);
        go.AddComponent<HoldChildren>();
        Values(go.AddComponent<WindmillScript>(), Unused, Unused, Toggle("Blades", 0f, true)).spinSprite = new Sprite { name = "Blades" };
        return go;
    }

    static GameObject Cloud()
    {
        GameObject go = Asset("Cloud");
        Trigger(go, 2f, 2f);
        go.AddComponent<CloudScript>().cloudMaterials = new[] { new Material { name = "Cloud" } };
        return go;
    }

    // One of three signs.
    static GameObject Sign()
    {
        GameObject go = Asset("Sign");
        Trigger(go, 2f, 2f);
        Values(go.AddComponent<SignScript>(), Number("Variant", 0f, 0f, 2f)).signSprites.AddRange(Sprites("Sign", 3));
        return go;
    }

    // Flies off when a player comes near.
    static GameObject Bird()
    {
        GameObject go = Asset("Bird");
        Trigger(go, 2f, 2f);
        BirdScript bird = go.AddComponent<BirdScript>();
        bird.anim = new[] { go.AddComponent<Animator>() };
        bird.scaredCurve = Make.Curve(0.2f, 0f);
        Make.Placeholders(bird);
        return go;
    }

    // One of three trees, at random.
    static GameObject Tree()
    {
        GameObject go = Asset("Tree");
        Trigger(go, 2f, 2f);
        go.AddComponent<TreeGenerator>().treeVariations = Sprites("Tree", 3);
        return go;
    }

    // Five points laid out from a fixed root, each on a hinge to the one before; the window's Value lengthens it.
    static GameObject Vine()
    {
        GameObject go = Asset("HangingVine");
        Trigger(go, 2f, 2f);
        Rigidbody2D previous = go.AddComponent<Rigidbody2D>();
        previous.isKinematic = true;
        HangingVine vine = Values(go.AddComponent<HangingVine>());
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

    // One of two looks (its sprite and collider).
    static GameObject ForegroundRock()
    {
        GameObject go = Asset("ForegroundRock");
        Trigger(go, 1f, 1f);
        ForegroundScript rock = Values(go.AddComponent<ForegroundScript>(), Number("Variant", 0f, 0f, 1f));
        rock.mySprites.AddRange(Sprites("Foreground rock", 2));
        foreach (Sprite sprite in rock.mySprites) rock.variationDatas.Add(new VariationData { variationSprite = sprite, colSize = new Vector2(4f, 2f) });
        return go;
    }

    // Ground in three looks, each with the collider that fits it; X and Z pick the look before placing, as for grass.
    static GameObject Rock()
    {
        GameObject go = Block("Rock", GroundMaterial.GroundMaterials.dirt);
        go.AddComponent<MatSwapPreview>();
        ObjectMaterialSwapper rock = Values(go.AddComponent<ObjectMaterialSwapper>(), Number("Variant", 0f, 0f, 2f));
        rock.spriteList.AddRange(Sprites("Rock", 3));
        Vector2[] sizes = { new Vector2(1f, 1f), new Vector2(2f, 1f), new Vector2(1f, 2f) };
        for (int i = 0; i < 3; i++) rock.variationDatas.Add(new VariationData { variationSprite = rock.spriteList[i], colSize = sizes[i] });
        return go;
    }

    // In play the background gradient follows the camera's height between the marker and its end, Height above it; one a
    // level, hidden in play.
    static GameObject Gradient()
    {
        GameObject go = Asset("Gradient");
        Trigger(go, 2f, 2f);
        Values(go.AddComponent<GradientScript>(), Number("Height", 40f, 5f, 200f, 5f)).endPos = Make.Object<SpriteRenderer>("End", go.transform).transform;
        return go;
    }
}
