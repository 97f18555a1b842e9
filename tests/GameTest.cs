using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

// What the tests share: a temporary data folder, launches through the start program and scripted frames.
public abstract class GameTest : IDisposable
{
    protected readonly string data = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));

    public void Dispose() { if (Directory.Exists(data)) Directory.Delete(data, true); }

    // Runs the script to its last line and the tail, or to the given frame if that is later; its "+" lines count from
    // this frame, or from this many frames on.
    protected void Play(string script, int frames = 0, int tail = 0, int from = 0)
    {
        Script s = Script.Parse(script, Engine.frame + from);
        Launch.Play(s, Math.Max(frames, s.LastFrame + tail));
    }

    protected void Frames(int n) => Play("", Engine.frame + n);

    protected bool FirstTime => !Directory.Exists(data);

    // The first launch on the data folder: English (or what the lines before pick), "do not share", then casual.
    protected void FirstLaunch(string casual = "@6s tap S", int frames = 400, string before = "")
    {
        Launch.Start(data);
        Play(before + "@1s tap Return\n@3s tap DownArrow\n@3.3s tap Return\n" + casual, frames);
    }

    // A later launch with these pads plugged in, and its script.
    protected void LaterLaunch(string script, int frames, params string[] pads)
    {
        Launch.Start(data, pads);
        Play(script, frames);
    }

    protected static SaveManager Save => SaveManager.instance;
    protected static Transform Box => PlayerMovement.instance.transform;
    protected static Rigidbody2D Body => PlayerMovement.instance.GetComponent<Rigidbody2D>();
    protected static object Splitter(string field) => typeof(MainMenu).Assembly.GetType("AutoSplitterData").GetField(field).GetValue(null);

    protected class Near : IEqualityComparer<Vector2>
    {
        public bool Equals(Vector2 a, Vector2 b) => (a - b).magnitude < 0.05f;
        public int GetHashCode(Vector2 v) => 0;
    }
}
