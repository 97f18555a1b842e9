// The scene "TestScene", where every level is played: the camera with the level timer, the level manager and its
// HUD, the end slates, the pause menu, the game modes, the experience bar, and the level loader that builds the level.
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;

public static class TestScene
{
    // The background layers the level files give parallax values for.
    public const int ParallaxLayers = 3;

    public static void Build()
    {
        Transform canvas = Make.Object<Canvas>("Canvas").transform;
        LevelManager(canvas, Camera(canvas));
        GameModeManager modes = Make.Object<GameModeManager>("GameModeManager", canvas);
        VersusHud.Build(modes, canvas);
        Make.Placeholders(modes);
        EndSlate.Build(canvas);
        Make.Placeholders(Make.Object<EndSlateUploader>("EndSlateUploader", canvas));
        PauseMenu.Build(canvas);
        EndSlate.ExperienceBar(canvas);
        // Last, so the managers it calls from its Awake are awake.
        Make.Object<LevelLoader>("LevelLoader");
    }

    // The main camera follows the players and counts the level time into the HUD timer.
    static GameObject Camera(Transform canvas)
    {
        Camera cam = Make.Camera();
        cam.orthographicSize = 26f;
        CameraScript script = cam.gameObject.AddComponent<CameraScript>();
        for (int i = 0; i < ParallaxLayers; i++) script.parallaxes.Add(Make.Object<ParallaxScript>("Background " + (i + 1)));
        script.foregroundParallax = Make.Object<ParallaxScript>("Foreground");
        GameObject timer = Make.Object("LevelTimer", canvas, 0f, 480f);
        script.timerText = Make.Text("Timer", timer.transform, "");
        script.snap = 1f;
        // Not the placeholders: a custom follow target would take the camera off the players.
        script.grassOutlineObject = Make.Object("GrassOutline", cam.transform).transform;
        script.groundOutlineObject = Make.Object("GroundOutline", cam.transform).transform;
        return timer;
    }

    static void LevelManager(Transform canvas, GameObject timer)
    {
        LevelManager manager = Make.Object<LevelManager>("LevelManager");
        manager.realCanvas = canvas;
        manager.levelTimerObject = timer;
        manager.levelNameText = Make.Text("LevelName", canvas, "", 0f, 200f);
        manager.authorName = Make.Text("Author", canvas, "", 0f, 150f);
        manager.lvlFillColor = Color.white;
        manager.lvlClearColor = Color.clear;
        manager.narratorText = Make.Text("Narrator", canvas, "", 0f, -400f);
        manager.ttNextMedalText = Make.Text("NextMedal", canvas, "", 400f, 480f);
        manager.ttNextMedalIcon = Make.Object<Image>("NextMedalIcon", canvas, 350f, 480f).gameObject;
        for (int i = 0; i < 3; i++) manager.medalSprites.Add(new Sprite { name = "Medal " + i });

        // The post-processing volume whose colour grading the moods set.
        PostProcessVolume volume = manager.gameObject.AddComponent<PostProcessVolume>();
        volume.profile = ScriptableObject.CreateInstance<PostProcessProfile>();
        volume.profile.AddSettings<ColorGrading>();
        manager.volume = volume;
        // Five moods, each with a background and a gradient, and the grading filters they pick.
        manager.bgObject = Make.Object<SpriteRenderer>("Background", manager.transform);
        manager.bgGradient = Make.Object<SpriteRenderer>("Gradient", manager.transform).transform;
        manager.bgSprites = new Sprite[5];
        manager.bgGradientSprites = new Sprite[5];
        for (int i = 0; i < 5; i++)
        {
            manager.bgSprites[i] = new Sprite { name = "Background " + i };
            manager.bgGradientSprites[i] = new Sprite { name = "Gradient " + i };
        }
        manager.colorFilters = new[] { Color.white, new Color(1f, 0.9f, 0.8f), new Color(0.7f, 0.8f, 1f) };

        // The rotate-along mode icon, shown when hot swapping is on.
        manager.lbRootNode = Make.Object("LbRoot", canvas, -800f, -450f).transform;
        manager.lbIcon = Make.Object<Text>("LbIcon", manager.lbRootNode).transform;
        manager.lbMode = Make.Object<Image>("LbMode", manager.lbRootNode, 40f, 0f);
        manager.staticIcon = new Sprite { name = "Static" };
        manager.rotIcon = new Sprite { name = "Rotate" };
        manager.lbIconCurve = Make.Curve(0f, 1f);
        manager.lbModeCurve = Make.Curve(0f, 1f);
        manager.loopSound = Make.Sound("Zero gravity");
        Make.Placeholders(manager);
    }
}
