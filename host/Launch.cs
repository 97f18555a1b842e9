// One launch of the game, as the engine starts it: a fresh engine, the game's static state as at process
// start, the data folder, the pads plugged in, the scene builders, the first scene; then the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Launch
{
    // The first scene's name is not in the code; nothing loads it by name.
    public const string FirstScene = "Logo";

    // A pad Rewired knows by no type; GetIconFont gives it the default icons.
    public const string GenericPad = "00000000-0000-0000-0000-000000000000";

    static List<(FieldInfo field, object value)> statics;

    static void RegisterScenes()
    {
        Engine.RegisterScene(FirstScene, LogoScene.Build);
        Engine.RegisterScene("DifficultyMode", DifficultyModeScene.Build);
        Engine.RegisterScene("MainMenu", MainMenuScene.Build);
        Engine.RegisterScene("TestScene", TestScene.Build);
        Engine.RegisterScene("LevelEditor", LevelEditorScene.Build);
        Engine.RegisterScene("WorkshopTest", WorkshopScene.Build);
        Engine.RegisterScene(CutsceneScene.Ledge, CutsceneScene.BuildLedge);
        Engine.RegisterScene(CutsceneScene.End, CutsceneScene.BuildEnd);
        // The project's script execution order: a spawn puts its player in place before the camera looks for players.
        Engine.executionOrder[typeof(ObjectSpawnAtStart)] = -100;
    }

    public static void Start(string dataDir, params string[] padGuids)
    {
        Engine.Reset();
        ResetStatics();
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.GetFullPath(dataDir));
        for (int i = 0; i < padGuids.Length; i++) InputDevice.AddPad("Pad " + (i + 1), padGuids[i]);
        RegisterScenes();
        Engine.LoadFirstScene(FirstScene);
    }

    // Runs frames up to the given one (or until Application.Quit), with the script's input and prints.
    public static void Play(Script script, int untilFrame)
    {
        int loads = Engine.sceneLoads;
        Console.WriteLine("host: @" + Engine.frame + " scene " + SceneManager.GetActiveScene().name);
        while (Engine.frame < untilFrame && !Engine.quitRequested)
        {
            script.Before(Engine.frame + 1);
            Engine.Step();
            // Each load, a reload of the same scene too.
            if (Engine.sceneLoads != loads)
            {
                loads = Engine.sceneLoads;
                Console.WriteLine("host: @" + Engine.frame + " scene " + SceneManager.GetActiveScene().name);
            }
            script.After(Engine.frame);
        }
        if (Engine.quitRequested) Console.WriteLine("host: @" + Engine.frame + " Application.Quit");
    }

    // The game's static fields go back to their values before the first launch (collections copied),
    // as in a new process.
    static void ResetStatics()
    {
        if (statics == null)
        {
            statics = new List<(FieldInfo, object)>();
            foreach (Type t in typeof(MainMenu).Assembly.GetTypes())
            {
                if (t.ContainsGenericParameters) continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly) statics.Add((f, Copy(f.GetValue(null))));
            }
        }
        foreach (var (field, value) in statics) field.SetValue(null, Copy(value));
    }

    static object Copy(object value) => value is Array a ? a.Clone() : value is ICollection ? Activator.CreateInstance(value.GetType(), value) : value;
}
