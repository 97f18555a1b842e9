// The TestScene's versus parts: the King of the Hill and Last Box Standing managers (off until a versus level starts its
// mode) with their banners, countdowns and the hill progress bars, the round winner and the score screen.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class VersusHud
{
    static readonly string[] names = { "Hopper", "Legsy", "Boxer", "Wobbles", "Stomper", "Tumble" };

    public static void Build(GameModeManager modes, Transform canvas)
    {
        Make.Strings(modes, "Versus_RoundWinner");
        modes.winnerText = Make.Text("RoundWinner", canvas, "", 0f, 300f);
        modes.winnerBox = Make.Object<Image>("WinnerBox", modes.winnerText.transform, 0f, -100f);
        modes.winnerFace = Make.Object<Image>("WinnerFace", modes.winnerBox.transform);
        modes.kingHillManager = KingHill(canvas).gameObject;
        modes.lastBoxStandingManager = LastBox(canvas).gameObject;
        ScoreScreen(modes, canvas);
    }

    static KingHillManager KingHill(Transform canvas)
    {
        KingHillManager manager = Make.Object<KingHillManager>("KingHillManager", canvas);
        Make.Strings(manager, "Versus_Go");
        manager.gameModeText = Banner(manager.transform, "Versus_KingHill");
        manager.countdownText = Make.Text("Countdown", manager.transform, "");
        manager.modeCurveUp = manager.modeCurveDown = Make.Curve(0f, 1f);
        // A progress bar for each player along the bottom, with the player's box and face; the manager moves the bars
        // of as many players as it has top texts.
        for (int i = 0; i < 4; i++)
        {
            GameObject node = Make.Object("Bar" + (i + 1), manager.transform, -600f + 400f * i, -450f);
            manager.barNodes.Add(node);
            manager.barImgList.Add(Make.Object<Image>("Fill", node.transform, 50f, 0f));
            manager.plIconBodyList.Add(Make.Object<Image>("BoxIcon", node.transform));
            manager.plIconFaceList.Add(Make.Object<Image>("FaceIcon", node.transform));
            manager.topTexts.Add(Make.Text("Top", node.transform, ""));
        }
        manager.nameIdeas.AddRange(names);
        Countdown(manager.countdownClips);
        manager.gameObject.SetActive(false);
        return manager;
    }

    static LastBoxStandingManager LastBox(Transform canvas)
    {
        LastBoxStandingManager manager = Make.Object<LastBoxStandingManager>("LastBoxStandingManager", canvas);
        Make.Strings(manager, "Versus_Go");
        manager.gameModeText = Banner(manager.transform, "Versus_LastBox");
        manager.countdownText = Make.Text("Countdown", manager.transform, "");
        manager.countdownAnimator = manager.countdownText.gameObject.AddComponent<Animator>();
        manager.modeCurveUp = manager.modeCurveDown = Make.Curve(0f, 1f);
        Countdown(manager.countdownClips);
        manager.gameObject.SetActive(false);
        return manager;
    }

    // The mode's name, scaled in before the countdown and out after it.
    static Transform Banner(Transform parent, string id)
    {
        Transform banner = Make.Label("Banner", parent, id, 0f, 200f).transform;
        banner.localScale = Vector3.zero;
        return banner;
    }

    static void Countdown(List<AudioFiles> clips)
    {
        foreach (string step in new[] { "Mode", "3", "2", "1", "Go" }) clips.Add(Make.Sound("Countdown " + step));
    }

    // Hidden until the last round is won: a column for each player with its box, face, frame and counts, the row
    // names, and the shine behind the overall winner.
    static void ScoreScreen(GameModeManager modes, Transform canvas)
    {
        GameObject node = Make.Object("ScoreScreen", canvas);
        modes.scoreScreenNode = node;
        string[] rows = { "Versus_Jumps", "Versus_Falls", "Versus_Wins" };
        for (int r = 0; r < rows.Length; r++) Make.Label(rows[r], node.transform, rows[r], -850f, -100f - 50f * r);
        modes.shineObj = Make.Object<Image>("Shine", node.transform).transform;
        for (int i = 0; i < 4; i++)
        {
            VersusEntry entry = Make.Object<VersusEntry>("Entry" + (i + 1), node.transform, -600f + 400f * i, 0f);
            Make.Text("Player", entry.transform, "P" + (i + 1), 0f, 100f);
            entry.frame = Make.Object<Image>("Frame", entry.transform);
            entry.boxImg = Make.Object<Image>("BoxIcon", entry.transform);
            entry.faceImg = Make.Object<Image>("FaceIcon", entry.transform);
            entry.winColor = new Color(1f, 0.8f, 0.2f);
            entry.jumpValueText = Make.Text("Jumps", entry.transform, "", 0f, -100f);
            entry.fallValueText = Make.Text("Falls", entry.transform, "", 0f, -150f);
            entry.winValueText = Make.Text("Wins", entry.transform, "", 0f, -200f);
            entry.transform.localScale = Vector3.zero;
            entry.gameObject.SetActive(false);
            modes.versusEntries.Add(entry);
        }
        modes.scaleUpCurve = Make.Curve(0f, 1f);
        modes.shineCurve = Make.Curve(0f, 1f);
        modes.shineObj.localScale = Vector3.zero;
        node.SetActive(false);
    }
}
