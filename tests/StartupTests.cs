/*
 * Drives the start-up jobs through the GameTest harness: each fact launches on the temporary data
 * folder, feeds scripted key or pad input frame by frame, then checks the active scene, the
 * settings singleton, the progress save and the menu state. Most facts run FirstLaunch, then
 * ChooseCasual, before any later launch. Progress reads the progress save straight from disk, so
 * tests can see when it is written or deleted.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The start-up jobs, each through the start program's launch and scene builders on a temporary data folder.
public class StartupTests : GameTest
{
    /// <summary>
    /// Gives the path only when exactly one file ends in "Savefile.dat"; none, or more than one,
    /// gives null, which the tests read as no progress save.
    /// </summary>
    string Progress => Directory.GetFiles(data, "*Savefile.dat").Length == 1 ? Directory.GetFiles(data, "*Savefile.dat")[0] : null;

    // English, then "do not share".
    void FirstLaunch() => FirstLaunch("", 340);

    // Casual, then MainMenu.
    void ChooseCasual() => Play("+0.5s tap S", Engine.frame + 60);

    [Fact]
    public void FirstLaunchSavesLanguageAndConsentThenLoadsDifficultyMode()
    {
        FirstLaunch();
        Assert.True(File.Exists(Path.Combine(data, "SettingsDevFile.dat")));
        Assert.Equal(1, SystemSaveSettings.instance.analyticsFirstStartup);
        Assert.Equal(1, SystemSaveSettings.instance.localAnalyticsOptOut);
        Assert.Equal(0, SystemSaveSettings.instance.languageIndex);
        // Index 2 is the resolution the settings tests see as 1920 wide, left as it was.
        Assert.Equal(2, SystemSaveSettings.instance.resolutionIndex);
        Assert.Equal("DifficultyMode", SceneManager.GetActiveScene().name);
    }

    // A second confirm while the consent rows are still hidden chooses none of them.
    [Fact]
    public void ConfirmRightAfterTheLanguageChoosesNoConsent()
    {
        Launch.Start(data);
        // The second Return comes 0.3 s after the first, so it lands while the consent rows are
        // still hidden and analyticsFirstStartup stays 0.
        Play("@1s tap Return\n@1.3s tap Return", 100);
        Assert.Equal(0, SystemSaveSettings.instance.analyticsFirstStartup);
    }

    [Fact]
    public void CasualModeSetsEveryPlayerAndIsSaved()
    {
        FirstLaunch();
        // Right then left brings the selection back before confirming, and all four players get
        // the same values.
        Play("+0.5s tap RightArrow\n+0.5s tap LeftArrow\n+0.5s tap S", Engine.frame + 120);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(new[] { 1, 1, 1, 1 }, SystemSaveSettings.instance.plRotBtnAlong);
        Assert.Equal(new[] { 2, 2, 2, 2 }, SystemSaveSettings.instance.plJumpForce);
        // A 10-frame relaunch only reloads the settings, so matching values here show they were
        // written to disk.
        LaterLaunch("", 10);
        Assert.Equal(1, SystemSaveSettings.instance.firstControllerMode);
        Assert.Equal(new[] { 2, 2, 2, 2 }, SystemSaveSettings.instance.plJumpForce);
    }

    [Fact]
    public void LaterLaunchGoesStraightToMainMenuWithSavedProgress()
    {
        FirstLaunch();
        ChooseCasual();
        // The tap at 3 s joins the keyboard; level 100 is then added and saved explicitly for the
        // next launch to read back.
        LaterLaunch("@3s tap S", 240);
        SaveManager.instance.completedLevels.Add(100);
        SaveManager.instance.Save();
        LaterLaunch("", 150);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(1, SystemSaveSettings.instance.firstControllerMode);
        Assert.Equal(new[] { 100 }, SaveManager.instance.completedLevels);

        // A file that names a type the progress file never holds (the outfits' data) is refused, not built.
        using (FileStream file = File.Create(Progress)) new BinaryFormatter().Serialize(file, new OutfitData());
        // The progress file now holds a serialized OutfitData, and Load must throw
        // SerializationException instead of building it.
        Assert.Throws<SerializationException>(() => PlatformScript.instance.Load());
    }

    [Fact]
    public void AnyButtonJoinsPlayerZeroAndMenuStartSaves()
    {
        FirstLaunch();
        ChooseCasual();
        // No progress save exists until someone joins; the join below writes it.
        Assert.Null(Progress);
        Play("+1s tap S", Engine.frame + 90);
        Assert.True(AssignControllerTest.instance.foundFirstPlayer);
        Assert.Equal("ae4830f9-63db-4d4c-90b3-1beb46ecaf49", AssignControllerTest.instance.playerInputType[0]);
        Assert.NotNull(Progress);
        Assert.Equal(MainMenu.instance.mainNode, MainMenu.instance.currentMenuNode);
    }

    [Fact]
    public void StickMovesAndAAndBEnterAndLeaveNodes()
    {
        FirstLaunch();
        ChooseCasual();
        // One generic pad is plugged in; A joins it and a tenth of a second of LY -1 moves down
        // one row.
        LaterLaunch("@3s pad 0 tap A\n@4s pad 0 axis LY -1\n@4.1s pad 0 axis LY 0", 250, Launch.GenericPad);
        Assert.Equal(1, MainMenu.instance.yIndex);
        // LY 1 moves back up a row, then A enters soloNode; B a second later returns to mainNode.
        Play("+0s pad 0 axis LY 1\n+0.1s pad 0 axis LY 0\n+0.2s pad 0 tap A", Engine.frame + 30);
        Assert.Equal(MainMenu.instance.soloNode, MainMenu.instance.currentMenuNode);
        Play("+1s pad 0 tap B", Engine.frame + 70);
        Assert.Equal(MainMenu.instance.mainNode, MainMenu.instance.currentMenuNode);
    }

    // Two destroyed buttons side by side both leave a node's list when it scales.
    [Fact]
    public void ScalingANodeDropsEveryDestroyedButton()
    {
        FirstLaunch();
        ChooseCasual();
        MenuNodeScript node = MainMenu.instance.soloNode;
        UnityEngine.Object.Destroy(node.myScalerChildren[0].gameObject);
        UnityEngine.Object.Destroy(node.myScalerChildren[1].gameObject);
        // Destroy is deferred to the frame's end, so a frame is stepped before the destroyed
        // buttons compare equal to null.
        Frames(1);
        MainMenu.instance.StartCoroutine(node.ScaleChildren(node.scaleUpCurve));
        // Thirty frames give the coroutine time to finish and drop both entries.
        Frames(30);
        Assert.All(node.myScalerChildren, c => Assert.True(c != null));
    }

    // A second sound manager, as a scene that holds one brings, is destroyed and leaves the kept one in place.
    [Fact]
    public void ASecondSoundManagerLeavesTheKeptOneInPlace()
    {
        FirstLaunch();
        SoundEffectManager kept = SoundEffectManager.instance;
        new GameObject("SoundEffectManager").AddComponent<SoundEffectManager>();
        // Two frames give the duplicate time to be destroyed; Unity's == is used so a destroyed
        // object would not count as equal.
        Frames(2);
        Assert.True(SoundEffectManager.instance == kept);
    }

    [Fact]
    public void HoldingStartFiveSecondsDeletesTheProgressSaveAndLessDoesNot()
    {
        FirstLaunch();
        ChooseCasual();
        LaterLaunch("@3s tap S", 240);
        SaveManager.instance.completedLevels.Add(100);
        // 4.5 s is under the five-second hold, so the file stays; 5.1 s removes it and clears the
        // in-memory completedLevels too.
        Play("+0s hold Escape 4.5s", Engine.frame + 300);
        Assert.NotNull(Progress);
        Play("+0s hold Escape 5.1s", Engine.frame + 320);
        Assert.Null(Progress);
        Assert.Empty(SaveManager.instance.completedLevels);
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        FirstLaunch();
        ChooseCasual();
        LaterLaunch("@3s tap S", 240);
        int end = Engine.frame + 600;
        // Holding Down 1.3 s repeats the move down to the last row, yIndex 6, and the tap confirms
        // there.
        Play("+0s hold DownArrow 1.3s\n+1.5s tap S", end);
        Assert.Equal(6, MainMenu.instance.yIndex);
        Assert.True(Engine.quitRequested);
        // The harness stopped before the 600-frame budget ran out, once the quit was requested.
        Assert.True(Engine.frame < end);
    }
}
