using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Finishing a level, through the start program's launch, the main menu, the TestScene builder with its goal flag and
// end slate, on a temporary data folder.
public class FinishTests : GameTest
{
    // On a new data folder the first launch (English, no sharing, casual), then a later launch where the keyboard
    // joins the main menu.
    void ToMainMenu()
    {
        if (FirstTime) FirstLaunch("@6.5s tap S", 420);
        LaterLaunch("@3.5s tap S", 240);
    }

    // Solo, Story, the first level; or down to Time trials and its level.
    void IntoFirstLevel() => Play("@4.5s tap S\n@6s tap S\n@7.3s tap S", 545);

    void IntoTimeTrial() => Play(string.Concat(Enumerable.Range(0, 7).Select(i => "+0.2s tap DownArrow\n")) + "@5.8s tap S\n@7.3s tap S", 545);

    // Waits until the box rests, to the frame before one at the same point of the fixed step as the runs' routes
    // start (input given now acts on the next frame).
    void Rest() => Frames(90 + (11 - (Engine.frame + 90) % 6) % 6);

    // x pushes the box off the wall (in the time trial into the goal); in the first level a throws it over the pit at
    // its edge; a hop first makes the run slower. Then the slate's menu takes input.
    void Finish(bool story = true, bool hop = false) =>
        Play((hop ? "+0 hold S 0.2s\n+84 " : "+0 ") + "hold A 0.3s" + (story ? "\n+106 hold S 0.2s" : ""), Engine.frame + 420);

    // A row of the slate: 0 goes on, 1 retries, 2 returns to the main menu; the scene is loaded.
    void Slate(int row) => Play(string.Concat(Enumerable.Repeat("+0.3s tap DownArrow\n", row)) + "+0.3s tap S", Engine.frame + 60 + 18 * row);

    [Fact]
    public void FinishingAStoryLevelRecordsTheResultsAndANewLaunchReadsThemBack()
    {
        ToMainMenu();
        IntoFirstLevel();
        int[] owned = Save.unlockedItems.ToArray();
        // The route goes through the level's token and unlock pickup (item 27).
        Finish();
        float time = Save.completedTimer.Single();
        Assert.InRange(time, 2f, 3.5f);
        Assert.Equal(new[] { 100 }, Save.completedLevels);
        Assert.Equal(new[] { 100 }, Save.completedLevelsWithPar);
        Assert.Equal(new[] { 100 }, Save.completedLevelsWithNoRotation);
        Assert.Equal(new[] { 100 }, Save.tokensGrabbed);
        Assert.Equal(owned.Append(Cosmetics.FoundBox), Save.unlockedItems);
        // 7, a first clear 15, under par 2, no rotation 2.
        Assert.Equal(26f, Save.expToGive);

        LaterLaunch("", 60);
        Assert.Equal(new[] { 100 }, Save.completedLevels);
        Assert.Equal(new[] { time }, Save.completedTimer);
        Assert.Equal(new[] { 100 }, Save.completedLevelsWithPar);
        Assert.Equal(new[] { 100 }, Save.completedLevelsWithNoRotation);
        Assert.Equal(new[] { 100 }, Save.tokensGrabbed);
        Assert.Equal(1, Save.amountOfTokens);
        Assert.Equal(owned.Append(Cosmetics.FoundBox), Save.unlockedItems);
    }

    [Fact]
    public void AFasterFinishReplacesTheBestTimeAndASlowerOneKeepsIt()
    {
        ToMainMenu();
        IntoFirstLevel();
        Finish(hop: true);
        float slow = Save.completedTimer.Single();
        Slate(1);
        Rest();
        Finish();
        float best = Save.completedTimer.Single();
        Assert.True(best < slow);
        // 7, a new best 5, under par 2, no rotation 2.
        Assert.Equal(16f, Save.expToGive);
        Slate(1);
        Rest();
        Finish(hop: true);
        Assert.True(Save.currentLevelTimer > best);
        Assert.Equal(new[] { best }, Save.completedTimer);
        Assert.Equal(11f, Save.expToGive);
    }

    [Fact]
    public void TheEndSlateShowsTheTimesTogglesTheTimerSettingAndContinuePlaysTheNextLevel()
    {
        ToMainMenu();
        IntoFirstLevel();
        Finish();
        EndSlateScript slate = EndSlateScript.instance;
        Assert.Equal("Time: " + CameraScript.instance.timerText.text, slate.curTimeText.text);
        Assert.Equal("Par time: 00:00:20.000", slate.parTimeText.text);
        Assert.Equal(Vector2.one, (Vector2)slate.parentNode.localScale);
        Play("+1 tap W", Engine.frame + 10);
        Assert.Equal(1, Save.showInGameTimer);
        Assert.Equal("In-game timer: On", slate.inGameTimerText.text);
        Slate(0);
        Assert.Equal("TestScene", SceneManager.GetActiveScene().name);
        Assert.Equal(101, Save.currentHolder.levelId);
        Assert.Same(Save.currentHolder.myLevelAsset, Save.currentLevel);
    }

    [Fact]
    public void TheTimeTrialSlateLightsTheBeatenMedalsAndGivesItsItemOnTheFirstClearOnly()
    {
        ToMainMenu();
        IntoTimeTrial();
        int[] owned = Save.unlockedItems.ToArray();
        // The next medal to win, gold, with its milliseconds in three digits.
        Assert.Equal("00:00:01.050", LevelManager.instance.ttNextMedalText.text);
        Finish(story: false);
        EndSlateScript slate = EndSlateScript.instance;
        // The level timer's "hh:mm:ss:mmm", the best time as "hh:mm:ss.mmm".
        Assert.Equal(slate.tt_CurTimeText.text.Remove(8, 1).Insert(8, "."), slate.tt_BestTimeText.text);
        Assert.Equal(new[] { "00:00:04.000", "00:00:02.500", "00:00:01.050" }, slate.medalTexts.Select(t => t.text));
        Assert.Equal(new[] { Color.white, Color.white, Color.gray }, slate.medalIcons.Select(i => i.color));
        Assert.Equal(owned.Append(Cosmetics.FoundHat), Save.unlockedItems);
        Assert.Equal(230f, slate.unlockMoveNode.localPosition.x);

        Slate(1);
        Rest();
        Finish(story: false);
        Assert.Equal(owned.Append(Cosmetics.FoundHat), Save.unlockedItems);
        Assert.Equal(400f, EndSlateScript.instance.unlockMoveNode.localPosition.x);
        // No level after it: back to the main menu.
        Slate(0);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AllTimeTrialsIsGivenOnlyWhenEveryTimeTrialIsCleared()
    {
        ToMainMenu();
        IntoTimeTrial();
        // Eleven more time trials, four of them cleared before: with this one, five of twelve.
        for (int id = 301; id <= 311; id++)
        {
            LevelHolder level = ScriptableObject.CreateInstance<LevelHolder>();
            level.levelId = id;
            level.ttMedalTimes.AddRange(new[] { 4f, 2.5f, 1.05f });
            AchievementManager.instance.timeTrialLevels.Add(level);
        }
        Save.completedLevels.AddRange(new[] { 301, 302, 303, 304 });
        Save.completedTimer.AddRange(new[] { 3f, 3f, 3f, 3f });
        int given = 0;
        Application.logMessageReceived += (message, stack, type) => given += message == "Achievement: AllTimeTrials" ? 1 : 0;
        Finish(story: false);
        Assert.Equal(new[] { 301, 302, 303, 304, 300 }, Save.completedLevels);
        Assert.Equal(0, given);
    }

    [Fact]
    public void TheExperienceBarMovesTheRewardIntoCurExpAndAt100AddsASavedToken()
    {
        ToMainMenu();
        IntoTimeTrial();
        Save.curExp = 90f;
        Finish(story: false);
        Assert.Equal(26f, Save.expToGive);
        Slate(1);
        // The bar slides in for half a second, then moves a point every 0.025 s.
        Frames(120);
        Assert.Equal(0f, Save.expToGive);
        Assert.Equal(16f, Save.curExp);
        Assert.Equal(1, Save.amountOfTokens);
        Assert.Equal(1, Save.firstTimeShownUnlockText);

        // Saved at the token, before the last points.
        LaterLaunch("", 60);
        Assert.Equal(1, Save.amountOfTokens);
        Assert.Equal(0f, Save.curExp);
    }

    [Fact]
    public void TheMenuOpensTheNextLevelShowsTheMarksAndBestTimeAndCountsTheLevelsBeaten()
    {
        ToMainMenu();
        IntoFirstLevel();
        Finish();
        float best = Save.completedTimer.Single();
        Slate(2);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Play("+1s tap S", Engine.frame + 72);
        Assert.Equal("1/6", MainMenu.instance.storyBeatText.text);
        Assert.Equal("1/6", MainMenu.instance.storyParText.text);
        Play("+1s tap S", Engine.frame + 90);
        MenuButton[] levels = MainMenu.instance.soloLevelNav.Cast<MenuButton>().ToArray();
        // The guest levels after the third are open from the start.
        Assert.Equal(new[] { false, false, true, false, false, false }, levels.Select(b => b.lockedLevel));
        Assert.All(new[] { levels[0].completedIcon, levels[0].starObject, levels[0].rotationIcon }, icon => Assert.Equal(Color.white, icon.GetComponent<UnityEngine.UI.Image>().color));
        Assert.Equal(Color.gray, levels[1].completedIcon.GetComponent<UnityEngine.UI.Image>().color);
        Assert.Equal("00:00:0" + (int)best + "." + ((int)(best * 1000) % 1000).ToString("D3"), levels[0].timerObject.GetComponent<TMPro.TextMeshProUGUI>().text);
    }
}
