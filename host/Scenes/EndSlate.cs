// The end of a level: the end slate (the results and its menu: go on, retry, main menu) and the experience bar that
// gives out the experience a finish earned, in the scenes that follow.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class EndSlate
{
    // The slate, closed (scale 0) until a level ends; the layout for normal levels or the one for time trials.
    public static void Build(Transform canvas)
    {
        EndSlateScript slate = Make.Object<EndSlateScript>("EndSlate", canvas);
        // Its label holds the leaderboard names, the par time and time labels and the in-game timer states.
        Make.Strings(slate, "End_Friends", "Menu_Global", "End_ParTime", "End_Time", "Menu_Off", "Menu_On");
        slate.objScale = Make.Curve(0f, 1f);
        slate.scaleUp = Make.Curve(0f, 1f);
        slate.scaleDown = Make.Curve(1f, 0f);
        slate.iconWobble = Make.Curve(0.8f, 1f);

        Transform panel = slate.parentNode = Make.Object("Panel", slate.transform).transform;
        panel.localScale = Vector3.zero;
        slate.levelNameText = Make.Text("LevelName", panel, "", 0f, 300f);
        Normal(slate, panel);
        TimeTrial(slate, panel);

        string[] rows = { "End_Continue", "End_Retry", "End_MainMenu" };
        for (int i = 0; i < rows.Length; i++)
            slate.navTexts.Add(Make.Label(rows[i], panel, rows[i], 0f, -150f - 50f * i).GetComponent<TextMeshProUGUI>());
        slate.inGameTimerText = Make.Label("InGameTimer", panel, "Menu_InGameTimer", 0f, -320f).GetComponent<TextMeshProUGUI>();

        // Leaderboards are off outside Steam; LB and RB would swap them.
        slate.leaderboardObject = Make.Object("Leaderboard", panel, 600f, 0f);
        slate.globalFriendsText = Make.Text("GlobalFriends", slate.leaderboardObject.transform, "", 0f, 200f);
        slate.icons = new[] { Make.Object<Text>("LbIcon", slate.leaderboardObject.transform, -100f, 200f),
            Make.Object<Text>("RbIcon", slate.leaderboardObject.transform, 100f, 200f), Make.Object<Text>("YIcon", panel, -220f, -320f) };
        // The in-game timer setting is not offered on time trials, which always show the timer.
        slate.timerObjects.Add(slate.inGameTimerText.gameObject);
        slate.timerObjects.Add(slate.icons[2].gameObject);

        // The unlocked item slides in from the right edge.
        slate.mainUnlockNode = Make.Object("Unlock", slate.transform, 700f, 300f).transform;
        slate.unlockMoveNode = Make.Object("UnlockMove", slate.mainUnlockNode, 400f, 0f).transform;
        slate.itemImage = Make.Object<Image>("Item", slate.unlockMoveNode);
        slate.unlockText = Make.Label("UnlockText", slate.unlockMoveNode, "End_Unlocked", 0f, -80f).GetComponent<TextMeshProUGUI>();
        slate.unlockCurve = Make.Curve(0f, 1f);
        Make.Placeholders(slate);
    }

    // The time and the par time, and the marks that pop up: cleared, under par, no rotation, each over its dark
    // outline; a note when jump force or game speed helped.
    static void Normal(EndSlateScript slate, Transform panel)
    {
        Transform node = slate.normalLevelNode = Make.Object("Normal", panel).transform;
        slate.curTimeText = Make.Text("Time", node, "", 0f, 150f);
        slate.parTimeObj = Make.Object("Par", node, 0f, 90f);
        slate.parTimeText = Make.Text("ParTime", slate.parTimeObj.transform, "");
        slate.checkmarkDark = Mark("ClearedDark", node, -150f, 1f);
        slate.checkmarkObj = Mark("Cleared", node, -150f, 0f);
        slate.startDark = Mark("UnderParDark", node, 0f, 1f);
        slate.starObj = Mark("UnderPar", node, 0f, 0f);
        slate.noRotationDark = Mark("NoRotationDark", node, 150f, 1f);
        slate.rotationObj = Mark("NoRotation", node, 150f, 0f);
        slate.jumpTimeText = Make.Label("Assisted", node, "End_Assisted", 0f, -70f).gameObject;
    }

    static Transform Mark(string name, Transform node, float x, float scale)
    {
        Transform mark = Make.Object<Image>(name, node, x, 0f).transform;
        mark.localScale = Vector3.one * scale;
        return mark;
    }

    // The time, the best time, and the bronze, silver and gold times, lit when beaten.
    static void TimeTrial(EndSlateScript slate, Transform panel)
    {
        Transform node = slate.timeTrialLevelNode = Make.Object("TimeTrial", panel).transform;
        slate.tt_CurTimeText = Make.Text("Time", node, "", 0f, 150f);
        Make.Label("BestLabel", node, "End_BestTime", -150f, 90f);
        slate.tt_BestTimeText = Make.Text("BestTime", node, "", 100f, 90f);
        string[] medals = { "Bronze", "Silver", "Gold" };
        for (int i = 0; i < medals.Length; i++)
        {
            Image icon = Make.Object<Image>(medals[i], node, -150f + 150f * i, 0f);
            icon.color = Color.gray;
            slate.medalIcons.Add(icon);
            TextMeshProUGUI time = Make.Text(medals[i] + "Time", node, "", -150f + 150f * i, -40f);
            time.color = Color.gray;
            slate.medalTexts.Add(time);
        }
    }

    // The experience bar, parked below the screen's edge; it slides up while it fills. The unlock text grows the
    // first time a token is earned.
    public static void ExperienceBar(Transform canvas)
    {
        ProgressBar bar = Make.Object<ProgressBar>("ProgressBar", canvas, 0f, -580f);
        bar.moveNode = bar.transform;
        bar.barImg = Make.Object<Image>("Fill", bar.transform);
        bar.unlockText = Make.Label("UnlockHint", bar.transform, "Exp_TokenHint", 0f, 60f).GetComponent<TextMeshProUGUI>();
        bar.unlockText.transform.localScale = Vector3.zero;
        bar.slideInCurve = Make.Curve(0f, 1f);
        bar.slideOutCurve = Make.Curve(0f, 1f);
        bar.levelUpCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 0.2f), new Keyframe(1f, 0f));
        bar.textScaleCurve = Make.Curve(0f, 1f);
        Make.Placeholders(bar);
    }
}
