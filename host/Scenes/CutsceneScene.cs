// The story's cutscene scenes: subtitles before its third level (a LevelHolder's cutsceneBeforeName) and the
// credits roll after its last level (cutsceneAfterName), which goes back to the main menu.
using UnityEngine;
using UnityEngine.Playables;

public static class CutsceneScene
{
    public const string Ledge = "Cutscene_Ledge";
    public const string End = "Cutscene_End";

    public static void BuildLedge()
    {
        Make.Camera();
        Transform canvas = Make.Object("Canvas").transform;
        CutsceneDialog dialog = Make.Object<CutsceneDialog>("Cutscene", canvas);
        dialog.director = dialog.gameObject.AddComponent<PlayableDirector>();
        dialog.cutText = Make.Text("Subtitle", canvas, "", 0f, -400f);
        dialog.cutsceneDots.Add(new CutsceneDot { startTime = 0.5, id = "Cut_Ledge1" });
        dialog.cutsceneDots.Add(new CutsceneDot { startTime = 3, id = "Cut_Ledge2" });
        dialog.cutsceneDots.Add(new CutsceneDot { startTime = 5.5, id = "Cut_Ledge3" });
        dialog.timeToLoadNew = 8f;
        dialog.levelToLoad = "TestScene";
        Make.Placeholders(dialog);
    }

    public static void BuildEnd()
    {
        Make.Camera();
        CreditsManager credits = CreditsNodes.Roll(Make.Object("Canvas").transform, true);
        credits.creditsSong = Make.Object<AudioSource>("CreditsSong", credits.transform);
        credits.creditsSong.clip = new AudioClip { name = "CreditsSong" };
    }
}
