using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Playing a story level, through the start program's launch, the main menu and the TestScene builder, on a
// temporary data folder.
public class PlayTests : GameTest
{
    // On a new data folder the first launch: English, no sharing, casual (buttons turn with the box, jumps 1.2 times
    // stronger). Then a later launch straight to the main menu, where the keyboard joins (with these levels
    // completed) and Solo, Story open the level list.
    void ToLevelList(params int[] completed)
    {
        if (FirstTime) FirstLaunch("@6.5s tap S", 420);
        LaterLaunch("@3.5s tap S", 220);
        SaveManager.instance.completedLevels.AddRange(completed);
        SaveManager.instance.completedTimer.AddRange(completed.Select(_ => 10f));
        Play("@4.5s tap S\n@6s tap S", 420);
    }

    void IntoLevel(int index = 0, params int[] completed)
    {
        ToLevelList(completed);
        Play(string.Concat(Enumerable.Repeat("+0.1s tap DownArrow\n", index)) + "+0.3s tap S", Engine.frame + 90);
    }

    [Fact]
    public void TheFirstStoryLevelLoadsFromTheMenuWithItsObjectsAndThePlayerAtTheSpawn()
    {
        IntoLevel();
        Assert.Equal("TestScene", SceneManager.GetActiveScene().name);
        Assert.Equal(100, SaveManager.instance.currentHolder.levelId);
        // Two walls, two grounds, death zone, checkpoint, token, unlock pickup, goal; the spawn has hidden itself.
        Assert.Equal(9, UnityEngine.Object.FindObjectsOfType<AssetData>().Length);
        Assert.Equal(new Vector3(10f, 1f, 0f), UnityEngine.Object.FindObjectOfType<Checkpoint>().transform.position);
        Assert.Equal(new Vector2(-8.5f, 0f), (Vector2)Box.position, new Near());
        Assert.Equal(Box, CameraScript.instance.playerTargetList.Single());
    }

    [Fact]
    public void ALevelSavedWithFewerParallaxLayersThanTheCameraHasSetsThoseAndTheRestOfTheLevelUp()
    {
        IntoLevel(3);
        LevelData level = JsonUtility.FromJson<LevelData>(SaveManager.instance.currentLevel.ToString());
        level.parallaxVectors.RemoveRange(1, level.parallaxVectors.Count - 1);
        SaveManager.instance.currentLevel = new TextAsset(JsonUtility.ToJson(level, true));
        Play("+0s load TestScene", Engine.frame + 30);
        Assert.Equal(level.parallaxVectors[0], CameraScript.instance.parallaxes[0].parallaxEffect);
        // The level's mood (3) sets the background.
        Assert.Equal("Background 3", LevelManager.instance.bgObject.sprite.name);
    }

    [Fact]
    public void LockedLevelsStayShutUntilTheOneBeforeIsCompletedAndTheFirstNeverLocks()
    {
        ToLevelList();
        Assert.Equal(new[] { false, true, true, false, false, false }, MainMenu.instance.soloLevelNav.Select(b => ((MenuButton)b).lockedLevel));
        Play("+1 tap DownArrow\n+0.3s tap S", Engine.frame + 90);
        Assert.Equal(1, MainMenu.instance.yIndex);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);

        ToLevelList(100);
        Assert.Equal(new[] { false, false, true, false, false, false }, MainMenu.instance.soloLevelNav.Select(b => ((MenuButton)b).lockedLevel));
    }

    [Fact]
    public void ALegAtFullLengthOnTheGroundPushesTheBoxAndStartsTheTimer()
    {
        IntoLevel();
        Assert.False(CameraScript.instance.timerActive);
        Play("+0s press S", Engine.frame + 12);
        Assert.Equal(0.8f, Box.Find("LegA").localScale.y);
        Assert.Equal(25.79f, Body.velocity.y, 2);
        Assert.True(CameraScript.instance.timerActive);
        Assert.Equal(1, Splitter("isRunning"));
        // Counted from the frame of the press.
        Assert.Equal(11f / 60f, (float)Splitter("inGameTime"), 3);
    }

    [Fact]
    public void ThePushParticleStartsAtTheEndOfTheLegThatPushed()
    {
        IntoLevel();
        // x pushes off the wall on the box's left.
        Play("+0s hold A 0.3s", Engine.frame + 12);
        Vector2 particle = Engine.AllObjects.Single(go => go.name == "Jump particle(Clone)").transform.position;
        Assert.InRange(particle.x, -12f, -9.5f);
        Assert.Equal(0f, particle.y, 0);
    }

    [Fact]
    public void ALegPressedInTheAirPushesOffNothing()
    {
        IntoLevel();
        Play("+0s press S\n+12 release S", Engine.frame + 25);
        float before = Body.velocity.y;
        Play("+0s press S", Engine.frame + 12);
        Assert.Equal(0.8f, Box.Find("LegA").localScale.y);
        // A fifth of a second of gravity (98.1) and drag, and no push.
        Assert.Equal(before - 18.26f, Body.velocity.y, 1);
    }

    [Fact]
    public void TheCameraFollowsTheBoxAndTheTimerTextCountsTheLevelTime()
    {
        IntoLevel();
        Play("+0s hold A 0.3s", Engine.frame + 90);
        Assert.InRange(Box.position.x, 17f, 20f);
        Assert.InRange(CameraScript.instance.transform.position.x, Box.position.x - 3f, Box.position.x);
        Assert.Matches("^00:00:01:4[0-9][0-9]$", CameraScript.instance.timerText.text);
    }

    [Fact]
    public void ACheckpointIsStoredAndADeathZoneReloadsTheLevelWithTheBoxThere()
    {
        IntoLevel(1, 100);
        int loads = Engine.sceneLoads;
        Play("+0s hold A 0.3s", Engine.frame + 40);
        Assert.Equal(new Vector2(5f, 1f), SaveManager.instance.latestCheckpoint);
        Play("", Engine.frame + 90);
        Assert.Equal(loads + 1, Engine.sceneLoads);
        float diedAt = SaveManager.instance.currentLevelTimer;
        Frames(20);
        Assert.Equal(new Vector2(5f, 0f), (Vector2)Box.position, new Near());
        Assert.Equal(diedAt, CameraScript.instance.timer);
        Assert.False(CameraScript.instance.timerActive);
    }

    [Fact]
    public void SelectHeldPastAThirdOfASecondOrAFallBelowTheBottomResetsToTheSpawnOrTheCheckpoint()
    {
        IntoLevel();
        int loads = Engine.sceneLoads;
        Play("+0s hold R 0.25s", Engine.frame + 60);
        Assert.Equal(loads, Engine.sceneLoads);
        Play("+0s hold R 0.35s", Engine.frame + 60);
        Assert.Equal(loads + 1, Engine.sceneLoads);
        Frames(20);
        Assert.Equal(new Vector2(-8.5f, 0f), (Vector2)Box.position, new Near());

        // Past the checkpoint and into the pit, which has no death zone: the fall ends below the level's bottom.
        Play("+0s hold A 0.3s", Engine.frame + 200);
        Assert.Equal(loads + 2, Engine.sceneLoads);
        Frames(20);
        Assert.Equal(new Vector2(10f, 0f), (Vector2)Box.position, new Near());
    }

    [Fact]
    public void JumpForceAndRotationStrengthScaleThePushAndTheTurnAndLockedRotationDoesNotTurn()
    {
        IntoLevel();
        // Each measure starts a multiple of 6 frames after the one before, at the same point of the fixed step.
        SystemSaveSettings.instance.plJumpForce[0] = 0;
        Play("+0s hold S 0.3s", Engine.frame + 18);
        float normal = Body.velocity.y;
        Frames(180);
        SystemSaveSettings.instance.plJumpForce[0] = 3;
        Play("+0s hold S 0.3s", Engine.frame + 18);
        // 120 × 1.3 instead of 120 on a mass of 4: 9 more, less the drag of the steps since.
        Assert.InRange(Body.velocity.y - normal, 7.3f, 7.9f);

        Frames(180);
        Play("+0s hold S 0.2s\n+12 hold RightArrow 0.2s", Engine.frame + 24);
        float full = Body.angularVelocity;
        Frames(240);
        SystemSaveSettings.instance.rotationVolumeList[0] = 0.5f;
        Play("+0s hold S 0.2s\n+12 hold RightArrow 0.2s", Engine.frame + 24);
        Assert.Equal(full / 2f, Body.angularVelocity, 1);
        Assert.True(PlayerMovement.instance.usedRotation);

        Frames(240);
        SystemSaveSettings.instance.plLockRot[0] = 1;
        Play("+0s hold S 0.2s\n+12 hold RightArrow 0.2s", Engine.frame + 24);
        Assert.Equal(0f, Body.angularVelocity, 1);
    }

    [Fact]
    public void TurnedButtonsDriveTheLegThatNowPointsTheirWay()
    {
        // Casual: buttons turn with the box. Upside down, x (left) drives the b leg and a (down) the y leg.
        IntoLevel();
        Play("+0s hold S 0.2s\n+6 hold RightArrow 0.5s", Engine.frame + 90);
        Assert.Equal(180f, Body.rotation, 0);
        Play("+0s press A", Engine.frame + 12);
        Assert.Equal(0.8f, Box.Find("LegB").localScale.x);
        Assert.Equal(0f, Box.Find("LegX").localScale.x);
        Play("+0s release A\n+1 press S", Engine.frame + 12);
        Assert.Equal(0.8f, Box.Find("LegY").localScale.y);
        Assert.Equal(0f, Box.Find("LegA").localScale.y);
        Assert.InRange(Body.velocity.y, 20f, 30f);
    }
}
