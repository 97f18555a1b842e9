using System.IO;
using System.Linq;
using Rewired;
using UnityEngine;
using Xunit;

// Joining, hot swap and remapping, through the start program's launch and scene builders on a temporary data folder.
public class ControllerTests : GameTest
{
    /// <summary>
    /// The input type a player gets on joining with the keyboard, as compared below and in
    /// StartupTests.
    /// </summary>
    const string KeyboardGuid = "ae4830f9-63db-4d4c-90b3-1beb46ecaf49";

    // "+0s" is the next frame; it runs half a second past the last line.
    void Play(string script) => Play(script, 0, 30, 1);

    // A launch into the main menu's "press any button"; the first one also picks English, no data
    // sharing and casual.
    void Start(params string[] pads)
    {
        if (FirstTime) FirstLaunch();
        LaterLaunch("", 170, pads);
    }

    // From the main node: Options, then Controls, with the key that is the A button.
    void OpenControls(string a = "S") =>
        Play("+0.3s tap DownArrow\n" + string.Concat(Enumerable.Repeat("+0.2s tap DownArrow\n", 4)) + $"+0.3s tap {a}\n+1s tap {a}");

    // On the controller page: Remap buttons, then the same arrows for the four direction rows; Leg A is next.
    const string Directions = "+0.5s tap S\n+0.7s tap RightArrow\n+0.6s tap LeftArrow\n+0.6s tap UpArrow\n+0.6s tap DownArrow\n";

    // Player 0's bindings of an action on its first controller.
    static string Bound(string action)
    {
        // First throws when player 0 holds no controller; the map read is that controller's map in
        // category 0.
        Controller c = ReInput.controllers.Controllers.First(ReInput.players.GetPlayer(0).controllers.ContainsController);
        ControllerMap map = ReInput.players.GetPlayer(0).controllers.maps.GetFirstMapInCategory(c.identifier.controllerType, c.id, 0);
        // Several bindings are joined with "/"; an unbound action gives "".
        return string.Join("/", map.GetElementMapsWithAction(ReInput.mapping.GetActionId(action)).Select(e => e.elementIdentifierName));
    }

    /// <summary>
    /// Read again on each use, so it holds what the last save wrote.
    /// </summary>
    string SavedMaps => File.ReadAllText(Path.Combine(data, "RewiredUserData.json"));

    [Fact]
    public void FirstPressedDeviceIsPlayerZeroAndTheCoopScreenAddsAnotherSkippingTheAssignedPad()
    {
        Start(Launch.GenericPad, Launch.GenericPad);
        // Pad numbers in a script count from 0 and pad names from 1, so pad 1 pressing first makes
        // player 0's pad "Pad 2".
        Play("+0s pad 1 tap A\n+1s pad 1 axis LY -1\n+0.1s pad 1 axis LY 0\n+0.4s pad 1 tap A\n+1s pad 1 tap A");
        Assert.Equal(MainMenu.instance.coopFindPlayerNode, MainMenu.instance.currentMenuNode);
        Assert.Equal(1, AssignControllerTest.instance.currentPlayerAssigning);
        Assert.Equal("Pad 2", ReInput.players.GetPlayer(0).controllers.Joysticks.Single().name);
        // A keyboard key on the co-op screen joins the keyboard as player 1.
        Play("+0s tap S");
        Assert.Equal(2, AssignControllerTest.instance.currentPlayerAssigning);
        Assert.NotNull(ReInput.players.GetPlayer(1).controllers.Keyboard);
        // playerInputType is in player order: player 0's pad, then player 1's keyboard.
        Assert.Equal(new[] { Launch.GenericPad, KeyboardGuid }, AssignControllerTest.instance.playerInputType);
        Assert.True(MainMenu.instance.menuPlayerEntries[1].gameObject.activeSelf);
    }

    [Fact]
    public void WhileASecondPlayerIsLookedForAPadJoinsOnTheUnlockScreen()
    {
        Start(Launch.GenericPad);
        Play("+0s tap S");
        // Set directly, so the unlock screen below opens while a second player is still looked
        // for.
        AssignControllerTest.instance.lookForPlayerTwo = true;
        // The keyboard already joined as player 0, so pad 0's A here joins as the second player.
        Play("+0.3s tap DownArrow\n+0.2s tap DownArrow\n+0.2s tap DownArrow\n+0.2s tap DownArrow\n+0.2s tap S\n+1.2s pad 0 tap A");
        Assert.Equal(2, AssignControllerTest.instance.currentPlayerAssigning);
        Assert.True(MainMenu.instance.unlockMenus[1].gameObject.activeSelf);
    }

    [Fact]
    public void TwoPadsReadyPlayTheFirstCoopLevelEachMovingItsOwnBoxAndBothInTheGoalFinishIt()
    {
        Start(Launch.GenericPad, Launch.GenericPad);
        // Both pads at once: out of the outfit menu, down to Ready, ready.
        string both(string at, string input) => $"{at} pad 0 {input}\n+0 pad 1 {input}\n";
        Play("+0s pad 0 tap A\n+1s pad 0 axis LY -1\n+0.1s pad 0 axis LY 0\n+0.4s pad 0 tap A\n+0.5s pad 1 tap A\n" + both("+1.5s", "tap Start") +
            both("+0.5s", "axis LY -1") + both("+0.1s", "axis LY 0") + both("+0.2s", "axis LY -1") + both("+0.1s", "axis LY 0") + both("+0.2s", "tap A"));
        // Of the three level buttons, only the first is unlocked.
        Assert.Equal(new[] { false, true, true }, MainMenu.instance.soloLevelNav.Select(b => ((MenuButton)b).lockedLevel));
        Play("+0.5s pad 0 tap A", 0, 90, 1);
        Assert.Equal(205, Save.currentHolder.levelId);
        Transform[] boxes = CameraScript.instance.playerTargetList.ToArray();
        // The camera's targets are in player order.
        Assert.Equal(new[] { 0, 1 }, boxes.Select(b => b.GetComponent<PlayerMovement>().playerId));
        // Player 1's x pushes off player 0's box (which it sends back to the wall), then player 0's off the wall.
        float start0 = boxes[0].position.x, start1 = boxes[1].position.x;
        Play("+0s pad 1 hold X 0.3s", 0, 12, 1);
        Assert.True(boxes[1].position.x > start1 + 5f);
        Assert.True(boxes[0].position.x <= start0);
        Play("+0s pad 0 hold X 0.3s", 0, 12, 1);
        Assert.True(boxes[0].position.x > start0 + 5f);
        // The camera's target sits at the midpoint of the two boxes, within Near's tolerance.
        Assert.Equal((Vector2)(boxes[0].position + boxes[1].position) / 2f, (Vector2)CameraScript.instance.targetObject.position, new Near());
        // 120 more frames with no input must be enough to finish the level.
        Play("", Engine.frame + 120);
        Assert.True(EndSlateScript.instance.enteredEndSlate);
        Assert.Equal(new[] { 205 }, Save.completedLevels);
        Play("+1s pad 0 tap A", 0, 60, 1);
        Assert.Equal(206, Save.currentHolder.levelId);
        Assert.Equal(2, CameraScript.instance.playerTargetList.Count);
    }

    [Fact]
    public void APadPressMovesTheKeyboardPlayerToThePadWithPadRows()
    {
        Start(Launch.GenericPad);
        Play("+0s tap S\n+1s pad 0 tap A");
        Player player = ReInput.players.GetPlayer(0);
        Assert.Null(player.controllers.Keyboard);
        Assert.Equal("Pad 1", player.controllers.Joysticks.Single().name);
        Assert.Equal(Launch.GenericPad, AssignControllerTest.instance.playerInputType.Single());
        // The keyboard rows are gone and the pad's 13 rows are built in their place.
        Assert.Empty(RemapManagerKeyboard.instance.bindButtons);
        Assert.Equal(13, RemapManagerT.instance.bindButtons.Count);
        Assert.Equal("A", Bound("aButton"));
    }

    [Fact]
    public void EachRowTakesTheNextKeyMenuBackSkipsARowAndTheStoreIsSaved()
    {
        Start();
        Play("+0s tap S");
        OpenControls();
        Assert.Equal("", RemapManagerKeyboard.instance.pressNewButtonText.text);
        Play(Directions);
        Assert.Equal("Press a button for: Leg A", RemapManagerKeyboard.instance.pressNewButtonText.text);
        // Escape skips the third row, so xButton keeps its default key A.
        Play("+0.2s tap D\n+0.6s tap K\n+0.6s tap Escape\n+0.6s tap I\n+0.6s tap U\n+0.6s tap O\n+0.6s tap P\n+0.6s tap R\n+0.6s tap F");
        Assert.Equal("D", Bound("aButton"));
        Assert.Equal("K", Bound("bButton"));
        Assert.Equal("A", Bound("xButton"));
        Assert.Equal(new[] { "Ⓓ", "Ⓚ", "Ⓐ", "Ⓘ", "Ⓤ", "Ⓟ", "Ⓞ" }, AssignControllerTest.instance.plIcons[0].iconStrings);
        Assert.Contains("\"element\": \"K\"", SavedMaps);
        // Out of the settings, up to Solo: the new A key goes into it.
        Play("+0s tap Escape\n+0.6s tap Escape\n+0.6s tap UpArrow\n+0.2s tap UpArrow\n+0.2s tap UpArrow\n+0.2s tap UpArrow\n+0.2s tap UpArrow\n+0.5s tap S");
        Assert.Equal(MainMenu.instance.mainNode, MainMenu.instance.currentMenuNode);
        Play("+0s tap D");
        Assert.Equal(MainMenu.instance.soloNode, MainMenu.instance.currentMenuNode);
    }

    [Fact]
    public void ATakenKeyIsClearedFromItsRowAndTheNextJoinKeepsTheNewKeys()
    {
        Start();
        Play("+0s tap S");
        OpenControls();
        // D was bButton's key, so taking it for Leg A leaves bButton unbound.
        Play(Directions + "+0.6s tap D");
        Assert.Equal("D", Bound("aButton"));
        Assert.Equal("", Bound("bButton"));
        // A second launch reads the saved maps back; the cleared row must stay cleared.
        Start();
        Play("+0s tap D");
        Assert.Equal("D", Bound("aButton"));
        Assert.Equal("", Bound("bButton"));
    }

    [Fact]
    public void SavedKeysComeBackAtTheNextLaunchAndResetRestoresTheDefaults()
    {
        Start();
        Play("+0s tap S");
        OpenControls();
        Play(Directions + "+0.6s tap J");
        Start();
        Play("+0s tap J");
        Assert.Equal("J", Bound("aButton"));
        // The A button is now J, so J opens the menus.
        OpenControls("J");
        // Row 4 is Leg A, right after the four direction rows.
        Assert.Equal("J", RemapManagerKeyboard.instance.bindButtons[4].primaryLabel.text);
        // One row down, J presses reset; the default S comes back and is saved.
        Play("+0s tap DownArrow\n+0.5s tap J");
        Assert.Equal("S", Bound("aButton"));
        Assert.Equal("S", RemapManagerKeyboard.instance.bindButtons[4].primaryLabel.text);
        Assert.Contains("\"element\": \"S\"", SavedMaps);
    }

    [Fact]
    public void InALevelTheALegAnswersTheNewKeyAndNotTheOld()
    {
        Start();
        Play("+0s tap S");
        OpenControls();
        Play(Directions + "+0.6s tap J");
        Start();
        // S is no longer Leg A, so holding it leaves the box's vertical speed at 0 to two places.
        Play("+0s tap J\n+1s tap J\n+1.5s tap J\n+1.3s tap J\n+1.5s hold S 0.2s");
        Assert.Equal(0f, PlayerMovement.instance.GetComponent<Rigidbody2D>().velocity.y, 2);
        Play("+0s hold J 0.2s");
        Assert.True(PlayerMovement.instance.transform.position.y > 1f);
    }

    [Fact]
    public void APadRowTakesTheNextButtonBackSkipsItAndTheNextJoinKeepsTheNewButtons()
    {
        Start(Launch.GenericPad);
        Play("+0s pad 0 tap A\n+1s pad 0 axis LY -1\n+0.9s pad 0 axis LY 0\n+0.3s pad 0 tap A\n+1s pad 0 tap A\n+1s pad 0 tap A");
        // Y goes to Leg A and Back skips the next row, so bButton keeps B.
        Play("+0.7s pad 0 tap Right\n+0.6s pad 0 tap Left\n+0.6s pad 0 tap Up\n+0.6s pad 0 tap Down\n+0.6s pad 0 tap Y\n+0.6s pad 0 tap Back");
        Assert.Equal("Y", Bound("aButton"));
        Assert.Equal("B", Bound("bButton"));
        Assert.Equal("Ⓒ", AssignControllerTest.instance.plIcons[0].iconStrings[0]);
        // Leg Y's row, cleared when Y went to Leg A, stays unbound at the next join and the new button stays.
        Start(Launch.GenericPad);
        Play("+0s pad 0 tap Y");
        Assert.Equal("Y", Bound("aButton"));
    }
}
