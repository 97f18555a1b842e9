using System;
using System.Collections.Generic;
using System.Linq;
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Local versus parties, through the start program's launch, the main menu's party screens and the TestScene builder,
// on a temporary data folder. The keyboard is player 1 (playerId 0), pad n is player n + 1. In every versus level
// player 1 starts by a wall and a push off it carries the box along the floor (into the hills' corner, or into the pit),
// and the others start on a ledge under spikes.
public class VersusTests : GameTest
{
    // "+0s" is the next frame; it runs half a second past the last line.
    void Play(string script) => Play(script, 0, 30, 1);

    // Frames (with the input, if any) until done, at most a minute.
    static void Until(Func<bool> done, Script input = null)
    {
        for (int i = 0; i < 3600 && !done(); i++)
        {
            input?.Before(Engine.frame + 1);
            Engine.Step();
            input?.After(Engine.frame);
        }
        Assert.True(done());
    }

    static PlayerMovement Player(int id) => UnityEngine.Object.FindObjectsOfType<PlayerMovement>().Single(p => p.playerId == id);
    static Vector2 At(int id) => Player(id).transform.position;
    static bool Frozen => UnityEngine.Object.FindObjectsOfType<PlayerMovement>().Any(p => p.freezeInput);

    // A launch with the pads plugged in (the first one also picks English, no sharing, casual); the keyboard joins as
    // player 1 and opens Party's join screen.
    void ToJoinScreen(int pads)
    {
        if (FirstTime) FirstLaunch();
        LaterLaunch("@3.5s tap S\n@4.5s tap DownArrow\n@4.8s tap DownArrow\n@5.1s tap S", 330, Enumerable.Repeat(Launch.GenericPad, pads).ToArray());
    }

    // The pads join, then everyone leaves the outfit menu (Start) for the rows.
    void Join(int pads) =>
        Play(string.Concat(Enumerable.Range(0, pads).Select(p => $"+0.2s pad {p} tap A\n")) + "+1.1s tap Escape\n"
            + string.Concat(Enumerable.Range(0, pads).Select(p => $"+0s pad {p} tap Start\n")));

    // Down two rows to Ready and A, for the keyboard or a pad.
    void Ready(int pad = -1) =>
        Play(pad < 0 ? "+0s tap DownArrow\n+0.3s tap DownArrow\n+0.3s tap S"
            : $"+0s pad {pad} axis LY -1\n+0.1s pad {pad} axis LY 0\n+0.2s pad {pad} axis LY -1\n+0.1s pad {pad} axis LY 0\n+0.2s pad {pad} tap A");

    // Everyone joins and readies, the short party draws from these levels; runs to the countdown's end.
    void Party(int pads, params int[] levels)
    {
        ToJoinScreen(pads);
        Join(pads);
        Ready();
        for (int p = 0; p < pads; p++) Ready(p);
        MainMenu.instance.versusLevelList = levels.Select(id => Versus.Levels.Single(l => l.levelId == id)).ToList();
        ToGo("+0s tap S");
    }

    // The input, then the next level's load and countdown, to its end.
    void ToGo(string input)
    {
        int loads = Engine.sceneLoads;
        Play(input);
        Until(() => Engine.sceneLoads > loads && Frozen);
        Until(() => !Frozen);
    }

    [Fact]
    public void FourPlayersJoinButNotAFifthSetTheirOptionsReadyUpAndTheLongPartyQueuesAllFiveLevels()
    {
        ToJoinScreen(4);
        Join(3);
        // A fifth device finds every slot taken.
        Play("+0s pad 3 tap A");
        Assert.Equal(4, AssignControllerTest.instance.currentPlayerAssigning);
        Assert.Equal(4, AssignControllerTest.instance.controllerIds.Count);
        Assert.Equal(4, Save.amountOfActivePlayers);
        Assert.All(MainMenu.instance.menuPlayerPartyEntries, e => Assert.True(e.active));
        Assert.Equal(new[] { "Pad 1", "Pad 2", "Pad 3" }, Enumerable.Range(1, 3).Select(i => ReInput.players.GetPlayer(i).controllers.Joysticks.Single().name));

        // Player 1: jump force up (casual starts at 120%), rotation the other way, ready.
        Play("+0s tap RightArrow\n+0.3s tap DownArrow\n+0.3s tap RightArrow\n+0.3s tap DownArrow\n+0.3s tap S");
        Assert.Equal(3, SystemSaveSettings.instance.plJumpForce[0]);
        Assert.Equal(0, SystemSaveSettings.instance.plRotBtnAlong[0]);
        Assert.Equal(new[] { 2, 2, 2 }, SystemSaveSettings.instance.plJumpForce.Skip(1));
        for (int p = 0; p < 3; p++) Ready(p);
        Assert.Equal(MainMenu.instance.partyNode, MainMenu.instance.currentMenuNode);

        ToGo("+0s tap DownArrow\n+0.3s tap S");
        // The first of the five levels is taken from the queue and its mode started; each player box has its own
        // Rewired player.
        Assert.Equal(4, Save.versusLevels.Distinct().Count());
        Assert.Subset(Versus.Levels.ToHashSet(), Save.versusLevels.ToHashSet());
        Assert.True(GameModeManager.instance.versusModeActive);
        Assert.All(Enumerable.Range(0, 4), id => Assert.Equal(id, Player(id).rewiredPlayer.id));
        Assert.Equal(Player(0), PlayerMovement.instance);
    }

    [Fact]
    public void WithHotSwapOnEachPlayersModeButtonSwitchesOnlyItsOwnButtonsTurning()
    {
        Party(1, 202, 203, 202);
        // Q is the keyboard player's mode button, LB the pad player's.
        SystemSaveSettings.instance.hotSwap = 1;
        List<int> turning = SystemSaveSettings.instance.plRotBtnAlong;
        int first = turning[0], second = turning[1];
        Play("+0s tap Q");
        Assert.Equal(new[] { 1 - first, second }, turning.Take(2));
        Play("+0.5s pad 0 tap LB");
        Assert.Equal(new[] { 1 - first, 1 - second }, turning.Take(2));
    }

    [Fact]
    public void ACrateTethersToThePlayerThatCameNearAndAfterAResetToItsPlaceTethersAgain()
    {
        Party(1, 202, 203, 202);
        // On the ledge by player 2, out of player 1's reach.
        Player(1).transform.position = new Vector2(0f, 10f);
        GameObject crate = AssetHolder.instance.objectObjects.Single(o => o.name == "QuestItemEditor_Pf").GetComponent<ObjectSpawnAtStart>().objectToSpawnAtStart;
        crate = UnityEngine.Object.Instantiate(crate, new Vector2(-3f, 10f), Quaternion.identity);
        Frames(2);
        Rigidbody2D second = Player(1).GetComponent<Rigidbody2D>();
        Assert.Equal(second, crate.GetComponent<SpringJoint2D>().connectedBody);
        crate.GetComponent<QuestItem>().ResetPosition();
        Frames(2);
        Assert.Equal(second, crate.GetComponent<SpringJoint2D>().connectedBody);
    }

    [Fact]
    public void APlayerReadyAloneOrOneOfTwoReadyDoesNotStartAParty()
    {
        ToJoinScreen(1);
        Play("+0.7s tap Escape");
        Ready();
        Assert.True(MainMenu.instance.menuPlayerPartyEntries[0].readyToStart);
        Assert.Equal(MainMenu.instance.partyFindPlayerNode, MainMenu.instance.currentMenuNode);
        Join(1);
        Assert.Equal(MainMenu.instance.partyFindPlayerNode, MainMenu.instance.currentMenuNode);
        Ready(0);
        Assert.Equal(MainMenu.instance.partyNode, MainMenu.instance.currentMenuNode);
    }

    [Fact]
    public void KingOfTheHillScoresOnlyAPlayerAloneInTheMovingHillRespawnsTheDeadAndEndsAtTenSeconds()
    {
        Party(1, 200, 201, 204);
        Assert.Equal("Go!", KingHillManager.instance.countdownText.text);
        KingHill first = KingHillManager.instance.currentHill;
        Assert.Equal(new[] { first }, UnityEngine.Object.FindObjectsOfType<KingHill>());

        // Player 1 pushes into the corner the hills share; player 2 jumps into the spikes and is put at a start point.
        Script input = Script.Parse("+0.2s hold A 0.2s\n+0s pad 0 hold A 0.2s", Engine.frame + 1);
        int end = input.LastFrame;
        Until(() => Save.versusFalls[1] == 1, input);
        Assert.Contains(At(1), KingHillManager.instance.playerRespawnList);
        Assert.Equal(Vector2.zero, Player(1).GetComponent<Rigidbody2D>().velocity);
        Until(() => Engine.frame > end + 60, input);
        Assert.Equal(1, Save.versusFalls[1]);
        LeaderboardUser score = KingHillManager.instance.leaderboardUsers.Single(u => u.playerIndex == 0);
        float before = score.usrScore;
        Frames(30);
        Assert.Equal(before + 0.5f, score.usrScore, 2);

        // Two in the hill: nobody scores.
        Player(1).transform.position = At(0) + new Vector2(0f, 2.5f);
        Frames(30);
        before = score.usrScore;
        Frames(30);
        Assert.Equal(before, score.usrScore);
        // Sent off the block by the right edge: the wall there stops it.
        Player(1).transform.position = new Vector2(8f, 6f);
        Player(1).GetComponent<Rigidbody2D>().velocity = new Vector2(30f, 0f);
        Frames(60);
        Assert.InRange(At(1).x, 5f, 9.1f);
        Player(1).transform.position = new Vector2(-18.5f, 0f);

        bool moved = false;
        int loads = Engine.sceneLoads;
        Until(() => (moved |= KingHillManager.instance.currentHill != first) && Save.playerVersusWins[0] == 1);
        Assert.Equal(10f, score.usrScore);
        Assert.Equal("Round winner!", GameModeManager.instance.winnerText.text);
        Assert.Equal(1, Save.versusRoundsPlayed);
        Until(() => Engine.sceneLoads == loads + 1);
        Assert.Single(Save.versusLevels);
    }

    [Fact]
    public void KingOfTheHillRemovesOnlyThePlayerGivenAndKeepsEachBarOnItsPlayer()
    {
        Party(2, 200, 201, 204);
        KingHillManager hill = KingHillManager.instance;
        // The names are drawn at random: here all three the same. Bar i is the i-th player's.
        hill.leaderboardUsers.ForEach(u => u.usrName = "Hopper");
        PlayerMovement[] players = hill.playerList.ToArray();
        Image[] bars = hill.barImgList.ToArray();
        hill.RemovePlayer("Hopper", players[1]);
        Assert.Equal(new[] { players[0].playerId, players[2].playerId }, hill.leaderboardUsers.Select(u => u.playerIndex));
        hill.leaderboardUsers[1].usrScore = 4f;
        Frames(1);
        Assert.Equal(0.4f, bars[2].transform.localScale.x, 2);
    }

    [Fact]
    public void KingOfTheHillInALevelWithoutAHillTurnsItsManagerOff()
    {
        // Level 202 (Last Box Standing: no hill) played as King of the Hill.
        LevelHolder level = Story.LevelFile(202);
        level.myLevelAsset = new TextAsset(level.myLevelAsset.text.Replace("\"gameMode\": 3", "\"gameMode\": 2"));
        ToJoinScreen(1);
        Join(1);
        Ready();
        Ready(0);
        MainMenu.instance.versusLevelList = new List<LevelHolder> { level, level, level };
        int errors = 0;
        Application.logMessageReceived += (message, stack, type) => errors += type == LogType.Exception ? 1 : 0;
        Play("+0s tap S");
        Until(() => SceneManager.GetActiveScene().name == "TestScene");
        Frames(30);
        Assert.False(KingHillManager.instance.gameObject.activeSelf);
        Assert.Equal(0, errors);
    }

    [Fact]
    public void LastBoxStandingTakesTheDeadOutAndTheLastOneLeftWinsOnce()
    {
        Party(2, 202, 203, 202);
        Play("+0.2s pad 0 hold A 0.2s");
        PlayerMovement out1 = Player(1);
        Assert.Equal(new Vector2(100000000f, 0f), At(1));
        Assert.True(out1.freezeInput);
        Assert.Equal(0f, out1.GetComponent<Rigidbody2D>().gravityScale);
        Assert.DoesNotContain(out1, LastBoxStandingManager.instance.allPlayers);
        Assert.Equal(0, Save.playerVersusWins.Sum());

        // Player 3 too: player 1 is the last one left and wins. Player 1, pushing off into the pit at the same time, dies
        // after the round is decided: a fall, and nothing more.
        Script input = Script.Parse("+0s pad 1 hold A 0.2s\n+0s hold A 0.2s", Engine.frame + 1);
        Until(() => Save.playerVersusWins[0] == 1, input);
        Assert.Equal(new[] { 0, 1, 1, 0 }, Save.versusFalls);
        Until(() => Save.versusFalls[0] == 1, input);
        Assert.Equal("TestScene", SceneManager.GetActiveScene().name);
        Assert.Equal(new[] { 1, 0, 0, 0 }, Save.playerVersusWins);
        Assert.Equal(Player(0), LastBoxStandingManager.instance.allPlayers.Single());
        Assert.False(Player(0).freezeInput);
    }

    [Fact]
    public void EachRoundsWinnerIsCountedAndAfterTheLastTheScoreScreenShowsTheOverallWinnerUntilAReturnsToTheMenu()
    {
        // Rounds 1 and 3: player 1 pushes into the pit; round 2: player 2 jumps into the spikes.
        Party(1, 202, 203, 202);
        ToGo("+0.2s hold A 0.2s");
        Assert.Equal(new[] { 0, 1, 0, 0 }, Save.playerVersusWins);
        ToGo("+0.2s pad 0 hold A 0.2s");
        Assert.Equal(new[] { 1, 1, 0, 0 }, Save.playerVersusWins);
        GameModeManager modes = GameModeManager.instance;
        Until(() => modes.scoreScreenNode.activeSelf, Script.Parse("+0.2s hold A 0.2s", Engine.frame + 1));
        // A in the score screen's first second is not taken.
        Play("+0.5s tap S");
        Assert.Equal("TestScene", SceneManager.GetActiveScene().name);

        Assert.True(modes.scoreScreenNode.activeSelf);
        Assert.Equal(new[] { true, true, false, false }, modes.versusEntries.Select(e => e.gameObject.activeSelf));
        Assert.Equal(new[] { "2", "2", "1" }, new[] { modes.versusEntries[0].jumpValueText.text, modes.versusEntries[0].fallValueText.text, modes.versusEntries[0].winValueText.text });
        Assert.Equal(new[] { "1", "1", "2" }, new[] { modes.versusEntries[1].jumpValueText.text, modes.versusEntries[1].fallValueText.text, modes.versusEntries[1].winValueText.text });
        Assert.Equal(modes.versusEntries[1].winColor, modes.versusEntries[1].frame.color);
        Assert.Equal(Color.white, modes.versusEntries[0].frame.color);
        Assert.Equal(modes.versusEntries[1].transform.localPosition, modes.shineObj.localPosition);
        Assert.Equal(3, Save.versusRoundsPlayed);
        Assert.True(Player(0).freezeInput && Player(1).freezeInput);

        Play("+0.3s tap S");
        Until(() => SceneManager.GetActiveScene().name == "MainMenu");
        Assert.All(new[] { Save.playerVersusWins, Save.versusJumps, Save.versusFalls }, l => Assert.Equal(new int[4], l));
        Assert.Empty(Save.versusLevels);
    }
}
