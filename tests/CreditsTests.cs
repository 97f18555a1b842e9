using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Credits, patch notes, the events feed and cutscene subtitles, through the start program's launch and scene
// builders on a temporary data folder.
public class CreditsTests : GameTest
{
    static readonly string examples = Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "..", "host", "examples");
    readonly List<string> logs = new List<string>();

    // English, "do not share", casual; then a later launch, where the keyboard joins on the main menu.
    void ToMainMenu()
    {
        FirstLaunch();
        Launch.Start(data);
        Application.logMessageReceived += (message, stack, type) => logs.Add(type + " " + message);
        Play("@3s tap S", 240);
    }

    // The main menu's options button; on the settings main node down to the row of links and up: the entry
    // above the links is Credits, the one above it Patch notes.
    void OpenOptionsEntry(bool credits)
    {
        Play(string.Concat(Enumerable.Repeat("+0.2s tap DownArrow\n", 5)) + "+0.3s tap S\n+0.7s hold DownArrow 2.5s\n+2.7s tap UpArrow"
            + (credits ? "" : "\n+0.3s tap UpArrow") + "\n+0.3s tap S");
        Play("", Engine.frame + 30);
    }

    float CreditsY => CreditsManager.instance.creditsText.transform.localPosition.y;

    [Fact]
    public void CreditsOpenFromOptionsScrollAndARestartsThem()
    {
        ToMainMenu();
        OpenOptionsEntry(true);
        Assert.Equal(SettingsScript.instance.creditsNode, SettingsScript.instance.currentMenuNode);
        Assert.StartsWith("\n<color=#FFD040>Design</color>\n<color=#FFFFFF>The design team</color>\n", CreditsManager.instance.creditsText.text);
        Play("", Engine.frame + 120);
        float scrolled = CreditsY;
        Assert.True(scrolled > -400f + 35f);
        Play("+1 tap S", Engine.frame + 2);
        Assert.Equal(-400f, CreditsY, 1f);
        Assert.DoesNotContain(logs, l => l.StartsWith("Exception"));
    }

    // A blank line in the credits file (or the newline that ends it) is an empty body line.
    [Fact]
    public void ABlankCreditsLineIsAnEmptyLine()
    {
        ToMainMenu();
        OpenOptionsEntry(true);
        typeof(CreditsManager).GetField("myTextFile", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(CreditsManager.instance, new TextAsset("Credits_Design,\n\n,And you\n"));
        CreditsManager.instance.ResetPosition();
        Play("", Engine.frame + 30);
        Assert.Equal("\n<color=#FFD040>Design</color>\n<color=#FFFFFF></color>\n<color=#FFFFFF>And you</color>\n<color=#FFFFFF></color>",
            CreditsManager.instance.creditsText.text);
    }

    [Fact]
    public void PatchNotesOpenFromOptionsAndDownScrollsThemOnlyThere()
    {
        ToMainMenu();
        PatchNoteScript notes = UnityEngine.Object.FindObjectOfType<PatchNoteScript>();
        OpenOptionsEntry(false);
        Assert.Equal(0f, notes.creditsText.transform.localPosition.y, 0.01f);
        Assert.Equal(SettingsScript.instance.patchNotesNode, SettingsScript.instance.currentMenuNode);
        Assert.StartsWith("\n <color=#FFFFFF>Patch notes</color>\n <color=#FFFFFF>This version</color>\n <color=#FFFFFF>- Credits and patch notes in the options</color>", notes.creditsText.text);
        Play("+1 hold DownArrow 0.5s", Engine.frame + 40);
        Assert.Equal(150f * 0.5f, notes.creditsText.transform.localPosition.y, 3f);
        Assert.DoesNotContain(logs, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void FeedShowsTheFeaturedPictureAndXOpensItsLink()
    {
        ToMainMenu();
        using (new WebServer("events.example", Path.Combine(examples, "feed")))
            Play("+1 load WorkshopTest", Engine.frame + 30);
        ReadFileFromWeb feed = UnityEngine.Object.FindObjectOfType<ReadFileFromWeb>();
        Assert.Equal(Vector3.one, feed.featureNode.localScale);
        Assert.Equal((320f, 180f), (feed.featuredLevel.sprite.rect.width, feed.featuredLevel.sprite.rect.height));
        Play("+1 tap A", Engine.frame + 2);
        Assert.Contains("Log OpenURL https://levels.example/featured/42", logs);
    }

    [Fact]
    public void TheMainMenuShowsTheFeedsFeaturedPicture()
    {
        using (new WebServer("events.example", Path.Combine(examples, "feed-menu")))
            ToMainMenu();
        ReadFileFromWeb feed = MainMenu.instance.readFile;
        Assert.Equal(Vector3.one, feed.featureNode.localScale);
        Assert.Equal((480f, 270f), (feed.featuredLevel.sprite.rect.width, feed.featuredLevel.sprite.rect.height));
    }

    // The harmless mistake: a feed without the feature lines leaves the featured level hidden, and X opens nothing.
    [Fact]
    public void FeedWithoutFeatureLinesKeepsTheFeaturedLevelHidden()
    {
        ToMainMenu();
        using (new WebServer("events.example", Path.Combine(examples, "feed-plain")))
            Play("+1 load WorkshopTest\n+20 tap A", Engine.frame + 30);
        ReadFileFromWeb feed = UnityEngine.Object.FindObjectOfType<ReadFileFromWeb>();
        Assert.Equal(new[] { "Weekend climb: reach the peak before Sunday", "No featured level this week", "" }, feed.fullIds);
        Assert.Equal(Vector3.zero, feed.featureNode.localScale);
        Assert.Null(feed.featuredLevel.sprite);
        Assert.DoesNotContain(logs, l => l.Contains("OpenURL"));
    }

    // After the story the credits go back to the main menu instead of starting again.
    [Fact]
    public void EndCreditsGoBackToTheMainMenuOnA()
    {
        ToMainMenu();
        Play("+1 load " + CutsceneScene.End + "\n+1s tap S", Engine.frame + 120);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    // Solo, Story, the sixth and last level: to the second room, a hop into the flag above it; Continue on the slate.
    [Fact]
    public void ContinueAfterTheLastStoryLevelRollsTheEndCreditsWithTheirSong()
    {
        ToMainMenu();
        Play("+0.5s tap S\n+1.5s tap S\n" + string.Concat(Enumerable.Repeat("+0.2s tap DownArrow\n", 5)) + "+0.2s tap S\n+1.5s hold A 0.3s"
            + "\n+4.2s hold S 0.2s\n+3.3s tap S", 0, 60);
        Assert.Equal(new[] { 105 }, Save.completedLevels);
        Assert.Equal(CutsceneScene.End, SceneManager.GetActiveScene().name);
        Assert.True(CreditsManager.instance.creditsSong.isPlaying);
    }

    // Solo, Story, the third level (open once the first two are completed): its cutscene comes first.
    void IntoLastLevel()
    {
        ToMainMenu();
        SaveManager.instance.completedLevels.AddRange(new[] { 100, 101 });
        SaveManager.instance.completedTimer.AddRange(new[] { 10f, 10f });
        Play("+0.5s tap S\n+1.5s tap S\n+1.1s tap DownArrow\n+0.2s tap DownArrow\n+0.3s tap S");
        for (int i = 0; i < 120 && SceneManager.GetActiveScene().name != CutsceneScene.Ledge; i++) Play("", Engine.frame + 1);
    }

    string Subtitle => UnityEngine.Object.FindObjectOfType<CutsceneDialog>().cutText.text;

    [Fact]
    public void TheLastLevelsCutsceneShowsEachSubtitleOnTimeThenLoadsTheLevel()
    {
        IntoLastLevel();
        int start = Engine.frame;
        Play("", start + 20);
        Assert.Equal("", Subtitle);
        Play("", start + 40);
        Assert.Equal("The box rests on a ledge.", Subtitle);
        Play("", start + 190);
        Assert.Equal("Above it the wind grows colder.", Subtitle);
        Play("", start + 340);
        Assert.Equal("The only way is up.", Subtitle);
        Play("", start + 560);
        Assert.Equal(CutsceneScene.Ledge, SceneManager.GetActiveScene().name);
        Play("", start + 620);
        Assert.Equal("TestScene", SceneManager.GetActiveScene().name);
        Assert.Equal(102, SaveManager.instance.currentHolder.levelId);
        Assert.DoesNotContain(logs, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void StartSkipsTheCutsceneAtOnce()
    {
        IntoLastLevel();
        Play("+1s tap Escape", Engine.frame + 60 + 45);
        Assert.Equal("TestScene", SceneManager.GetActiveScene().name);
    }
}
