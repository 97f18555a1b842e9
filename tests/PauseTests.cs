using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The pause menu in a level, through the start program's launch, the main menu and the TestScene builder, on a
// temporary data folder.
public class PauseTests : GameTest
{
    // The first launch on the new data folder: English, no sharing, casual.
    void FirstLaunch() => FirstLaunch("@6.5s tap S", 420);

    // A launch to the main menu (after the first one), where the keyboard joins and Solo opens the first story
    // level, or the peak below Story. It ends as the level has faded in.
    void IntoLevel(bool peak = false)
    {
        if (FirstTime) FirstLaunch();
        LaterLaunch("@3.5s tap S\n@4.5s tap S\n" + (peak ? "@6s tap DownArrow\n@6.3s tap S" : "@6s tap S\n@7.3s tap S"), peak ? 460 : 520);
        Assert.Equal("TestScene", SceneManager.GetActiveScene().name);
    }

    // Start (Escape) pauses (after the 0.2 s the menu waits between presses), then down to the button with this
    // type, then a (S).
    void Press(PauseButton.PauseButtonTypes type)
    {
        Play("+13 tap Escape", Engine.frame + 14);
        int index = Pause.pauseBtnList.FindIndex(b => b.pbt == type);
        Play(string.Concat(Enumerable.Repeat("+12 tap DownArrow\n", index)) + "+18 tap S", Engine.frame + 1);
    }

    static PauseManager Pause => PauseManager.instance;
    static string[] Objects => UnityEngine.Object.FindObjectsOfType<AssetData>().Select(a => a.assetName).ToArray();
    static PauseButton.PauseButtonTypes[] Shown => Pause.pauseBtnList.Select(b => b.pbt).ToArray();

    [Fact]
    public void StartPausesTimeAndTheAutosplitterExceptWhileTheLevelFadesInAndBResumes()
    {
        FirstLaunch();
        LaterLaunch("@3.5s tap S\n@4.5s tap S\n@6s tap S\n@7.3s tap S\n@7.9s tap Escape", 476);
        Assert.False(Pause.pauseActive);

        Play("@8.5s hold S 0.2s\n@9s tap Escape", 541);
        Assert.True(Pause.pauseActive);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0, Splitter("isRunning"));
        Vector3 at = Box.position;
        Frames(30);
        Assert.Equal(at, Box.position);

        Play("+1 tap D", Engine.frame + 1);
        Assert.False(Pause.pauseActive);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, Splitter("isRunning"));
    }

    [Fact]
    public void WithNoTimerProgramRunningTheTimerLinkStaysUnconnectedAndItsPauseResumeAndSplitSendNothing()
    {
        FirstLaunch();
        AutoSplit link = Make.Object<AutoSplit>("AutoSplit");
        link.SplitTime();
        Frames(1);
        // The refused connect ends on another thread.
        Thread.Sleep(500);
        Frames(2);
        Assert.False(link.isConnected);
        link.Pause();
        link.UnPause();
        link.SplitTime();
    }

    [Fact]
    public void OptionsSlidesTheSettingsInAndMainMenuKeepsTheBoxPlaceOnTheLongLevelForTheNextLaunch()
    {
        IntoLevel(peak: true);
        Play("+1 hold A 0.3s", Engine.frame + 90);
        Press(PauseButton.PauseButtonTypes.options);
        Frames(36);
        Assert.True(SettingsScript.instance.insideSettings);
        Assert.Equal(Vector3.zero, Pause.settingsNode.transform.localPosition);
        Play("+1 tap Escape", Engine.frame + 12);
        Assert.False(SettingsScript.instance.insideSettings);
        Assert.True(Pause.pauseActive);

        Play("+20 tap D", Engine.frame + 22);
        Press(PauseButton.PauseButtonTypes.backToMenu);
        // Time runs again for the fade out.
        Vector2 left = SaveManager.instance.longLevelPos;
        float time = SaveManager.instance.longLevelTimer;
        Quaternion turn = SaveManager.instance.longLevelRot;
        Assert.Equal(left.x, Box.position.x, 0);
        Assert.Equal(time, CameraScript.instance.timer, 1);
        Frames(60);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);

        IntoLevel(peak: true);
        Assert.Equal(left.x, Box.position.x, 2);
        Assert.Equal(left.y, Box.position.y, 2);
        Assert.True(turn == Box.rotation);
        Assert.Equal(time, SaveManager.instance.currentLevelTimer);

        // A turn past half a circle (w < 0) comes back as the same turn.
        PlayerData saved = new PlayerData();
        Save.longLevelRot = Quaternion.Euler(0f, 0f, 270f);
        Save.InternalSave(saved, null);
        Save.InternalLoad(saved);
        Assert.Equal(270f, Save.longLevelRot.eulerAngles.z, 2);
    }

    [Fact]
    public void BackToCheckpointIsDimmedAndDoesNothingWithoutACheckpointAndReloadsThereWithOne()
    {
        IntoLevel();
        int loads = Engine.sceneLoads;
        Press(PauseButton.PauseButtonTypes.resetCheckpoint);
        Frames(60);
        Assert.True(Pause.pauseActive);
        Assert.True(Pause.pauseBtnList[1].extraDark);
        Assert.Equal(loads, Engine.sceneLoads);

        // Resumed, then x slides the box past the checkpoint.
        Play("+1 tap D\n+30 hold A 0.3s", Engine.frame + 84);
        Press(PauseButton.PauseButtonTypes.resetCheckpoint);
        Assert.False(Pause.pauseBtnList[1].extraDark);
        Frames(60);
        Assert.Equal(loads + 1, Engine.sceneLoads);
        Assert.Equal(10f, Box.position.x, 2);
        Assert.Equal(0f, Box.position.y, 2);
    }

    [Fact]
    public void BackToTheEditorShowsOnlyWhenPlayingFromTheEditorAndSkipLevelOnlyWithAQueueToTheNextOrTheWorkshop()
    {
        IntoLevel();
        Assert.DoesNotContain(PauseButton.PauseButtonTypes.backToEditor, Shown);
        Assert.DoesNotContain(PauseButton.PauseButtonTypes.skipQueue, Shown);
        // The scenes these buttons leave for are other parts' (blank here).
        Engine.RegisterScene("LevelEditor", () => Make.Camera());
        Engine.RegisterScene("WorkshopTest", () => Make.Camera());
        string level100 = SaveManager.instance.currentLevel.ToString();

        // What the editor's test button leaves: the level saved under its name in the data folder, and the flag.
        File.WriteAllText(Path.Combine(data, "Mine.json"), level100);
        SaveManager.instance.testLevelName = "Mine";
        SaveManager.instance.usingLevelEditor = true;
        SaveManager.instance.currentLevel = null;
        SaveManager.instance.currentHolder = null;
        Press(PauseButton.PauseButtonTypes.restartLevel);
        Frames(90);
        Assert.Contains(PauseButton.PauseButtonTypes.backToEditor, Shown);
        Press(PauseButton.PauseButtonTypes.backToEditor);
        Assert.True(SaveManager.instance.returnToEditor);
        Frames(90);
        Assert.Equal("LevelEditor", SceneManager.GetActiveScene().name);

        // A queue of two custom levels, as the workshop list leaves it.
        IntoLevel();
        string level102 = Story.Holder.lvlHolders[2].myLevelAsset.ToString();
        File.WriteAllText(Path.Combine(data, "A.json"), level100);
        File.WriteAllText(Path.Combine(data, "B.json"), level102);
        SaveManager.instance.customLevelPath.AddRange(new[] { Path.Combine(data, "A.json"), Path.Combine(data, "B.json") });
        SaveManager.instance.customLevelNames.AddRange(new[] { "A", "B" });
        Press(PauseButton.PauseButtonTypes.restartLevel);
        Frames(90);
        Assert.Contains(PauseButton.PauseButtonTypes.skipQueue, Shown);
        Assert.DoesNotContain("WoodBlock", Objects);
        Press(PauseButton.PauseButtonTypes.skipQueue);
        Frames(90);
        Assert.Equal("B", SaveManager.instance.customLevelNames.Single());
        Assert.Contains("WoodBlock", Objects);
        Press(PauseButton.PauseButtonTypes.skipQueue);
        Frames(90);
        Assert.Equal("WorkshopTest", SceneManager.GetActiveScene().name);
    }

    // A button hidden on one pause and available on the next is shown again, and its row is lit when selected.
    [Fact]
    public void AButtonHiddenOnAnEarlierPauseComesBackOnALaterOne()
    {
        IntoLevel();
        Play("+1 tap Escape\n+15 tap D", Engine.frame + 16);
        SaveManager.instance.usingLevelEditor = true;
        Play("+13 tap Escape" + string.Concat(Enumerable.Repeat("\n+12 tap DownArrow", 6)), Engine.frame + 1);
        Assert.Contains(PauseButton.PauseButtonTypes.backToEditor, Shown);
        Assert.True(Pause.pauseBtnList[3].gameObject.activeSelf);
        Assert.Equal(Color.white, Pause.pauseBtnList[6].GetComponent<TMPro.TextMeshProUGUI>().color);
    }

    [Fact]
    public void YTurnsTheInGameTimerOnInThePauseMenuButNotOnATimeTrialLevel()
    {
        IntoLevel();
        Play("+1 tap Escape\n+12 tap W", Engine.frame + 14);
        Assert.Equal(1, SaveManager.instance.showInGameTimer);
        Assert.Equal("In-game timer: On", Pause.inGameTimerText.text);

        LevelHolder trial = UnityEngine.Object.Instantiate(SaveManager.instance.currentHolder);
        trial.timeTrialLevel = true;
        SaveManager.instance.currentHolder = trial;
        Play("+12 tap DownArrow\n+12 tap DownArrow\n+18 tap S", Engine.frame + 100);
        Assert.False(Pause.inGameTimerText.gameObject.activeSelf);
        Play("+1 tap Escape\n+12 tap W", Engine.frame + 14);
        Assert.Equal(1, SaveManager.instance.showInGameTimer);
    }
}
