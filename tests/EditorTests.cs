using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The level editor, through the start program's launch, the main menu and the LevelEditor builder, on a temporary
// data folder. The mouse works in screen pixels: world (x, y) is at (960 + 20x, 540 + 20y) while the camera is at the
// origin; the toolbar's buttons are 100 pixels apart along the top.
public class EditorTests : GameTest
{
    const int File = 0, Test = 1, TestHere = 2, Undo = 3, Redo = 4, Move = 5, Group = 6, Delete = 7, Level = 10, Grid = 11, Terrain = 12;

    void Play(string script, int frames = 0) => Play(script, frames + 3, 3);

    // The first launch (English, no sharing, casual), then a later one where the keyboard joins and the main menu's
    // fourth entry opens the editor on a new level.
    void IntoEditor()
    {
        FirstLaunch("@6.5s tap S", 420);
        LaterLaunch("@3.5s tap S\n@4.2s tap DownArrow\n+0.2s tap DownArrow\n+0.2s tap DownArrow\n+0.3s tap S", 303);
    }

    void Click(float x, float y, int button = 0) => Play("+0 mouse " + x + " " + y + "\n+1 mouse tap " + button);
    void ClickAt(float x, float y) => Click(960f + 20f * x, 540f + 20f * y);
    void Tool(int i) => Click(60f + 100f * i, 1040f);
    // File, then one of its tabs once they have dropped down (0 save, 1 load, 2 new, 3 rename, 4 delete), and what it
    // opens has opened.
    void FileTab(int i)
    {
        Tool(File);
        Play("", Engine.frame + 36);
        Click(60f, 980f - 50f * i);
        Play("", Engine.frame + 15);
    }
    void Drop() => Click(960f, 700f, 1);

    // The tab (0 terrain ... 6 foreground), then the palette slot once it has swapped in.
    void Pick(int tab, int slot)
    {
        Click(60f, 690f - 50f * tab);
        Play("", Engine.frame + 30);
        Click(170f, 940f - 60f * slot);
    }

    void Keys(string held, string keys) => Play("+0 press " + held + string.Concat(keys.Split(' ').Select(k => "\n+2 tap " + k)) + "\n+2 release " + held);

    // Types into the open name popup (after it has opened), then OK.
    void SaveAs(string name)
    {
        Play("+15 type SaveName " + name);
        Click(900f, 470f);
        Play("", Engine.frame + 20);
    }

    // The pause menu's fourth entry.
    void PauseBackToEditor() => Play("+1 tap Escape\n+24 tap DownArrow\n+12 tap DownArrow\n+12 tap DownArrow\n+12 tap S", Engine.frame + 150);

    static List<GameObject> Boxes => JasonManager.instance.listOfBoxes;
    static new GameObject Box(string name) => Boxes.First(b => b.name.StartsWith(name));
    static Vector2 At(GameObject go) => go.transform.position;
    static Vector2 PlayerAt => PlayerMovement.instance.transform.position;

    [Fact]
    public void PalettePlacingMovingTurningSizingAndDeletingEachUndoAndRedo()
    {
        IntoEditor();
        Pick(0, 0);
        ClickAt(5f, -5f);
        Pick(4, 0);
        Play("+1 tap X");
        ClickAt(-5f, -10f);
        Assert.Equal(new[] { "PlayerSpawn(Clone)", "DirtBlock(Clone)", "Grass(Clone)" }, Boxes.Select(b => b.name));
        GameObject dirt = Box("DirtBlock");
        Assert.Equal(new Vector2(5f, -5f), At(dirt));
        Assert.Equal(1f, Box("Grass").GetComponent<AssetData>().objValue[0]);

        Drop();
        ClickAt(5f, -5f);
        Assert.Equal(dirt, LevelEditor.instance.selectedAssetData.gameObject);
        Tool(Move);
        Play("+0 mouse 1060 440\n+1 mouse press 0\n+2 mouse 1060 340\n+2 mouse release 0\n+2 hold E 0.5s\n+0.6s hold D 0.5s", Engine.frame + 80);
        Assert.Equal(new Vector2(5f, -10f), At(dirt));
        Assert.Equal(345f, dirt.transform.eulerAngles.z, 1);
        Assert.Equal(2f, dirt.transform.localScale.x, 2);

        Keys("LeftShift", "Z Z Z");
        Assert.Equal(new Vector2(5f, -5f), At(dirt));
        Assert.Equal(0f, dirt.transform.eulerAngles.z, 1);
        Assert.Equal(1f, dirt.transform.localScale.x, 2);
        Tool(Redo);
        Assert.Equal(new Vector2(5f, -10f), At(dirt));

        Tool(Delete);
        ClickAt(5f, -10f);
        Assert.DoesNotContain(dirt, Boxes);
        Assert.False(dirt.activeSelf);
        Tool(Undo);
        Assert.Contains(dirt, Boxes);
        Assert.True(dirt.activeSelf);
    }

    [Fact]
    public void AGroupCopiedIsPastedInPlaceThenOneUnitOnAsABlockAndACutObjectPastesBack()
    {
        IntoEditor();
        Pick(0, 0);
        ClickAt(10f, -5f);
        Pick(0, 1);
        ClickAt(5f, 5f);
        Pick(3, 1);
        ClickAt(15f, 0f);
        Tool(Group);
        ClickAt(10f, -5f);
        ClickAt(5f, 5f);
        Assert.Equal(2, LevelEditor.instance.groupParentNode.transform.childCount);

        Keys("LeftControl", "C V V");
        Assert.Equal(8, Boxes.Count);
        Assert.Equal(new[] { new Vector2(11f, -6f), new Vector2(6f, 4f) }, Boxes.Skip(6).Select(At));
        Assert.All(Boxes.Skip(6), b => Assert.Equal(LevelEditor.instance.groupParentNode.transform, b.transform.parent));
        Keys("LeftShift", "Z");
        Assert.Equal(6, Boxes.Count);

        Tool(Group);
        ClickAt(15f, 0f);
        GameObject checkpoint = Box("Checkpoint");
        Keys("LeftControl", "X");
        Assert.DoesNotContain(checkpoint, Boxes);
        Keys("LeftControl", "V");
        Assert.Equal(new Vector2(15f, 0f), At(Boxes.Last()));
        Keys("LeftShift", "Z Z");
        Assert.Equal(checkpoint, Boxes.Last());
        Assert.Equal(6, Boxes.Count(b => b.activeInHierarchy));
    }

    [Fact]
    public void ThePropertiesWindowChangesTheSelectedObjectsValuesWithinTheirRangeAndItsPlaceSizeAndOrder()
    {
        IntoEditor();
        Pick(4, 0);
        ClickAt(-5f, -10f);
        Drop();
        ClickAt(-5f, -10f);
        Play("", Engine.frame + 20);
        ObjectProperties window = LevelEditor.instance.objectProperties;
        Assert.Equal(new Vector3(70f, -253f, 0f), window.transform.localPosition);
        Assert.Equal(new[] { "Variant", "Id", "", "", "" }, window.objRows.Select(r => r.propText.text));

        for (int i = 0; i < 3; i++) Click(790f, 187f);
        Click(790f, 147f);
        foreach ((float x, float y) in new[] { (1160f, 187f), (1160f, 107f), (1410f, 187f), (1410f, 147f), (1410f, 107f), (1410f, 67f) }) Click(x, y);
        AssetData grass = Box("Grass").GetComponent<AssetData>();
        Assert.Equal(new[] { 2f, 2f, 0f, 0f, 0f }, grass.objValue);
        Assert.Equal("2.0", window.objRows[0].valueText.text);
        Assert.Equal(new Vector2(-4f, -10f), At(grass.gameObject));
        Assert.Equal(1.5f, grass.transform.localScale.x);
        Assert.Equal(15f, grass.transform.eulerAngles.z, 1);
        Assert.Equal(2, grass.idIndex);
        Assert.Equal(1f, grass.objectValue);
        Assert.Equal(1, grass.GetComponent<SpriteRenderer>().sortingOrder);

        Click(1580f, 187f);
        Play("", Engine.frame + 20);
        Assert.DoesNotContain(grass.gameObject, Boxes);
        Assert.Equal(new Vector3(70f, -460f, 0f), window.transform.localPosition);
    }

    [Fact]
    public void APlacedUnlockPickupHasNoItemRowAndTheIdButtonsLeaveItsItem()
    {
        IntoEditor();
        Pick(2, 3);
        ClickAt(5f, 0f);
        Drop();
        ClickAt(5f, 0f);
        Play("", Engine.frame + 20);
        Assert.All(LevelEditor.instance.objectProperties.objRows, r => Assert.Equal("", r.propText.text));
        Click(1410f, 147f);
        Assert.Equal(32f, Box("UnlockPickup").GetComponent<AssetData>().objValue[0]);
    }

    [Fact]
    public void LevelPropertiesAreSavedAndLocksCollisionAndGridActOnTheLevelsObjects()
    {
        IntoEditor();
        Tool(Level);
        Play("", Engine.frame + 20);
        foreach ((float y, int n) in new[] { (790f, 3), (750f, 2), (710f, 1) })
            for (int i = 0; i < n; i++) Click(990f, y);
        for (int i = 0; i < 5; i++) Click(930f, 670f);
        Click(1190f, 630f);
        Tool(Level);

        Pick(0, 0);
        ClickAt(5f, -5f);
        Tool(Grid);
        Click(1163f, 447f);
        Drop();
        GameObject snapped = Boxes.Last();
        Assert.Equal(new Vector2(10f, -5f), At(snapped));
        Play("+1 tap Alpha1\n+3 tap Alpha5");
        Assert.All(Boxes, b => Assert.False(b.GetComponent<Collider2D>().enabled));
        Assert.Equal(LevelEditor.instance.toggleColor, snapped.GetComponent<SpriteRenderer>().color);
        Tool(Terrain);
        Assert.True(snapped.GetComponent<Collider2D>().enabled);
        Assert.False(Box("PlayerSpawn").GetComponent<Collider2D>().enabled);
        ClickAt(10f, -5f);
        Keys("LeftControl", "T");
        Assert.False(snapped.GetComponent<Collider2D>().enabled);
        Tool(Move);
        Play("+1 tap Q\n+3 tap D");
        Assert.Equal(15f, snapped.transform.eulerAngles.z, 1);
        Assert.Equal(1.5f, snapped.transform.localScale.x);

        FileTab(0);
        SaveAs("Props");
        LevelData saved = JsonUtility.FromJson<LevelData>(System.IO.File.ReadAllText(Path.Combine(data, "Props.json")));
        Assert.Equal((3, 2, 1), (saved.levelSong, saved.backgroundStartMood, saved.gameMode));
        Assert.Equal(new[] { "(0.00, 0.50)", "(0.50, 0.60)", "(0.50, 0.50)" }, saved.parallaxVectors.Select(v => v.ToString()));
        Assert.Equal(3, saved.objectDatas.Length);
    }

    [Fact]
    public void SaveRefusesDotsAndOutfitsThenRenameNewLoadAndDeleteWorkOnTheLevelFiles()
    {
        IntoEditor();
        Pick(0, 0);
        ClickAt(5f, -5f);
        Drop();
        FileTab(0);
        SaveAs("Outfits");
        Assert.Equal(Vector3.one, LevelEditor.instance.savePopupErrorText.transform.localScale);
        SaveAs("\\b\\b\\b\\b\\b\\b\\bMeadow");
        Assert.True(System.IO.File.Exists(Path.Combine(data, "Meadow.json")));
        Assert.True(System.IO.File.Exists(Path.Combine(data, "Meadow", "Meadow.json")));

        FileTab(3);
        SaveAs(".v2");
        Assert.Equal("Meadow", LevelEditor.instance.currentLevelName);
        SaveAs("\\b\\b\\b2");
        Assert.Equal("Meadow2", LevelEditor.instance.currentLevelName);
        Assert.False(System.IO.File.Exists(Path.Combine(data, "Meadow.json")));
        Assert.True(System.IO.File.Exists(Path.Combine(data, "Meadow2.json")));

        FileTab(2);
        Play("", Engine.frame + 20);
        Assert.Equal(new[] { "PlayerSpawn(Clone)" }, Boxes.Select(b => b.name));
        FileTab(1);
        Play("", Engine.frame + 30);
        Assert.Equal(new[] { "Meadow2" }, LevelEditor.instance.listOfLoadLevelBoxes.Select(b => b.GetComponentInChildren<TMPro.TextMeshProUGUI>().text));
        Click(525f, 764f);
        Assert.Equal("Meadow2", LevelEditor.instance.currentLevelName);
        Assert.Equal(new Vector2(5f, -5f), At(Box("DirtBlock")));

        Tool(File);
        Play("", Engine.frame + 36);
        FileTab(4);
        Play("", Engine.frame + 20);
        Click(900f, 470f);
        Assert.False(System.IO.File.Exists(Path.Combine(data, "Meadow2.json")));
        Assert.Empty(Boxes);
        Assert.Equal("", LevelEditor.instance.currentLevelName);
    }

    // The block under the spawn widened in move mode, then Test: the name popup, saved, Test again plays it.
    void WidenTheFloorAndTest(string name)
    {
        Tool(Move);
        ClickAt(0f, -3f);
        Play("+0 hold D 5s", Engine.frame + 310);
        Tool(Move);
        Tool(Test);
        SaveAs(name);
        Tool(Test);
    }

    [Fact]
    public void TestingSavesAndPlaysTheLevelWithScreenshotsAndTheEditorReopensItAlsoFromTheCamerasPlace()
    {
        IntoEditor();
        Pick(0, 0);
        ClickAt(0f, -3f);
        Drop();
        WidenTheFloorAndTest("Hill");
        Play("", Engine.frame + 90);
        Assert.Equal("TestScene", SceneManager.GetActiveScene().name);
        Assert.Equal((0f, -1.5f), (MathF.Round(PlayerAt.x, 2), MathF.Round(PlayerAt.y, 2)));
        Play("+1 tap Tab\n+10 tap Space\n+10 tap Tab");
        Assert.True(System.IO.File.Exists(Path.Combine(data, "Hill", "Hill.jpg")));

        PauseBackToEditor();
        Assert.Equal("LevelEditor", SceneManager.GetActiveScene().name);
        Assert.Equal("Hill", LevelEditor.instance.currentLevelName);
        Assert.Equal(new[] { "PlayerSpawn(Clone)", "DirtBlock(Clone)" }, Boxes.Select(b => b.name));
        Play("+0 mouse 960 540\n+1 mouse press 2\n+2 mouse 880 460\n+2 mouse release 2");
        Tool(TestHere);
        Play("", Engine.frame + 90);
        Assert.Equal((4f, -1.5f), (MathF.Round(PlayerAt.x, 2), MathF.Round(PlayerAt.y, 2)));
        PauseBackToEditor();
        Assert.Equal(new Vector3(4f, 4f, -10f), Camera.main.transform.position);
    }

    // Two pads join and are ready for co-op, b on the co-op list goes back to the main menu and the editor is opened;
    // out of screenshot mode the tested level runs again.
    [Fact]
    public void LeavingScreenshotModeWithTwoPlayersJoinedLetsTheTestedLevelRunAgain()
    {
        FirstLaunch("@6.5s tap S", 420);
        string both(string at, string command) => $"{at} pad 0 {command}\n{at} pad 1 {command}\n";
        string down = "+0.2s pad 0 axis LY -1\n+0.1s pad 0 axis LY 0\n";
        LaterLaunch("@3s pad 0 tap A\n@4s pad 0 axis LY -1\n@4.1s pad 0 axis LY 0\n@4.5s pad 0 tap A\n@5s pad 1 tap A\n"
            + both("@6.5s", "tap Start") + both("@7s", "axis LY -1") + both("@7.1s", "axis LY 0") + both("@7.3s", "axis LY -1")
            + both("@7.4s", "axis LY 0") + both("@7.6s", "tap A") + "@9s pad 0 tap B\n" + down + down + down + "+0.2s pad 0 tap A",
            0, Launch.GenericPad, Launch.GenericPad);
        Play("", Engine.frame + 90);
        Pick(0, 0);
        ClickAt(0f, -3f);
        Drop();
        Tool(Test);
        SaveAs("Duo");
        Tool(Test);
        Play("", Engine.frame + 90);
        Play("+1 tap Tab\n+10 tap Tab");
        Assert.Equal(1f, Time.timeScale);
    }

    // The goal is the triggers tab's 13th entry, in the palette's second column; the box pushed into it ends the
    // tested level, and the end slate's Continue reopens the level in the editor.
    [Fact]
    public void FinishingATestedLevelReturnsToTheEditorWithTheLevelReloaded()
    {
        IntoEditor();
        Pick(0, 0);
        ClickAt(0f, -3f);
        ClickAt(-2f, -1.5f);
        Click(60f, 540f);
        Play("", Engine.frame + 30);
        Click(280f, 820f);
        ClickAt(4f, -0.5f);
        Drop();
        WidenTheFloorAndTest("Flag");
        Play("+90 hold A 0.3s", Engine.frame + 150);
        Assert.True(EndSlateScript.instance.enteredEndSlate);
        Play("+150 tap S", Engine.frame + 240);
        Assert.Equal("LevelEditor", SceneManager.GetActiveScene().name);
        Assert.Equal("Flag", LevelEditor.instance.currentLevelName);
        Assert.Equal(new[] { "PlayerSpawn(Clone)", "DirtBlock(Clone)", "DirtBlock(Clone)", "Goal(Clone)" }, Boxes.Select(b => b.name));
    }

    [Fact]
    public void WithoutAPlayerSpawnTestAndCtrlEnterDoNothing()
    {
        IntoEditor();
        Tool(Delete);
        ClickAt(0f, 0f);
        Keys("LeftControl", "Return");
        Tool(Test);
        Play("", Engine.frame + 60);
        Assert.Equal("LevelEditor", SceneManager.GetActiveScene().name);
        Assert.Equal(Vector3.zero, LevelEditor.instance.savePopupNode.transform.localScale);
    }

    // Ctrl+Enter, unlike the test buttons, left the history of the objects it destroyed: back in the editor an undo
    // then undid nothing in the reloaded level.
    [Fact]
    public void BackFromACtrlEnterTestTheUndoHistoryIsEmpty()
    {
        IntoEditor();
        Pick(0, 0);
        ClickAt(5f, -5f);
        Drop();
        FileTab(0);
        SaveAs("Quick");
        Keys("LeftControl", "Return");
        Play("", Engine.frame + 90);
        PauseBackToEditor();
        Assert.Equal(-1, UndoManager.GetCurrentIndex());
        Keys("LeftShift", "Z");
        Assert.Equal(2, Boxes.Count(b => b.activeInHierarchy));
    }

    // A group's drag is undone member by member, so the undo holds after the group is dissolved.
    [Fact]
    public void UndoingAGroupDragAfterTheGroupIsDissolvedPutsEachMemberBack()
    {
        IntoEditor();
        Pick(0, 0);
        ClickAt(5f, -5f);
        ClickAt(10f, -5f);
        Tool(Group);
        ClickAt(5f, -5f);
        ClickAt(10f, -5f);
        Tool(Move);
        Play("+0 mouse 1060 440\n+1 mouse press 0\n+2 mouse 1060 340\n+2 mouse release 0");
        Assert.Equal(new[] { new Vector2(5f, -10f), new Vector2(10f, -10f) }, Boxes.Skip(1).Select(At));
        Tool(Move);
        Assert.Equal(0, LevelEditor.instance.groupParentNode.transform.childCount);
        Keys("LeftShift", "Z");
        Assert.Equal(new[] { new Vector2(5f, -5f), new Vector2(10f, -5f) }, Boxes.Skip(1).Select(At));
    }

    // Objects without a collider of their own are picked by a box: the fan is selected, and keys 2, 3 and 5 lock the
    // tree's, the cloud's and the loop event's layers.
    [Fact]
    public void ObjectsWithoutAColliderOfTheirOwnAreSelectedAndLockedByTheirBox()
    {
        IntoEditor();
        foreach ((int tab, int slot, float x) in new[] { (2, 5, -10f), (4, 1, -5f), (1, 2, 5f), (3, 6, 10f) })
        {
            Pick(tab, slot);
            ClickAt(x, 5f);
        }
        Drop();
        ClickAt(-10f, 5f);
        Assert.Equal("Fan(Clone)", LevelEditor.instance.selectedAssetData.name);
        Play("+1 tap Alpha2\n+3 tap Alpha3\n+3 tap Alpha5");
        Assert.Equal(new[] { false, true, false, false, false }, Boxes.Select(b => b.GetComponent<Collider2D>().enabled));
    }

    // Ids set in the properties window link a button to a move-player event (a line and an id label each); pressed in
    // the tested level, the button moves the box there.
    [Fact]
    public void AButtonLinkedByIdInThePropertiesWindowStartsItsEventInTheTestedLevel()
    {
        IntoEditor();
        Pick(0, 0);
        ClickAt(0f, -3f);
        Click(60f, 590f);
        Play("", Engine.frame + 30);
        Click(280f, 820f);
        ClickAt(4f, -2f);
        Pick(3, 8);
        ClickAt(-3f, 0f);
        Drop();
        foreach ((float x, float y, float row) in new[] { (4f, -2f, 147f), (-3f, 0f, 187f) })
        {
            ClickAt(x, y);
            Play("", Engine.frame + 20);
            Click(790f, row);
        }
        Play("", Engine.frame + 20);
        AssetData button = Box("Button").GetComponent<AssetData>();
        Assert.Equal(new[] { Box("MovePlayerTrigger") }, button.storedConnectionObjects);
        Assert.Equal(new[] { "1", "1" }, new[] { button, Box("MovePlayerTrigger").GetComponent<AssetData>() }.Select(a => a.myIdViz.idText.text));

        WidenTheFloorAndTest("Link");
        Play("+90 hold A 0.3s", Engine.frame + 180);
        Assert.Equal((-3f, -1.5f), (MathF.Round(PlayerAt.x), MathF.Round(PlayerAt.y, 1)));
    }

    // The rock's look picked with X before placing gives its collider; the gradient's end is Height above it.
    [Fact]
    public void TheRocksLookGivesItsColliderAndTheGradientEndsItsHeightAboveIt()
    {
        IntoEditor();
        Pick(0, 3);
        Play("+1 tap X");
        ClickAt(5f, -5f);
        Pick(1, 5);
        ClickAt(-5f, -5f);
        Play("", Engine.frame + 2);
        Assert.Equal(new Vector2(2f, 1f), Box("Rock").GetComponent<BoxCollider2D>().size);
        Assert.Equal(new Vector2(-5f, 35f), (Vector2)Box("Gradient").GetComponent<GradientScript>().endPos.position);
    }

    // Locked layers' objects have no collision, so the mouse passes through them.
    [Fact]
    public void ObjectsOnALockedLayerCanBeNeitherSelectedNorDeleted()
    {
        IntoEditor();
        Pick(0, 0);
        ClickAt(5f, -5f);
        Drop();
        Play("+1 tap Alpha1");
        ClickAt(5f, -5f);
        Assert.Null(LevelEditor.instance.selectedAssetData);
        Tool(Delete);
        ClickAt(5f, -5f);
        Assert.Equal(2, Boxes.Count);
    }

    // The grass shows its variant on its light grass, not its own sprite; a paste keeps the copy's.
    [Fact]
    public void PastedGrassKeepsItsVariant()
    {
        IntoEditor();
        Pick(4, 0);
        Play("+1 tap X\n+2 tap X");
        ClickAt(-5f, -10f);
        Drop();
        ClickAt(-5f, -10f);
        Keys("LeftControl", "C V");
        Assert.Equal(2f, Boxes.Last().GetComponent<AssetData>().objValue[0]);
    }

    // One that takes the camera shows the view at its zoom, 30 as placed.
    [Fact]
    public void AStaticCameraEventShowsItsViewInTheEditor()
    {
        IntoEditor();
        Pick(3, 9);
        ClickAt(10f, 5f);
        GameObject marker = Box("StaticCamera").GetComponent<EventStaticCameraTrigger>().markerObject;
        Assert.True(marker.activeSelf);
        Assert.Equal(new Vector3(60f * 16f / 9f, 60f, 0f), marker.transform.localScale);
    }

    // A wheel notch zooms one level (none while it tweens); back from a test the zoom is kept and the wheel goes on from it.
    [Fact]
    public void TheWheelZoomsALevelANotchAndGoesOnFromTheZoomKeptBackFromATest()
    {
        IntoEditor();
        Play("+0 mouse wheel -1\n+10 mouse wheel -1", Engine.frame + 40);
        Assert.Equal(32f, Camera.main.orthographicSize);
        Tool(Test);
        SaveAs("Zoom");
        Tool(Test);
        Play("", Engine.frame + 90);
        PauseBackToEditor();
        Assert.Equal(32f, Camera.main.orthographicSize);
        Play("+0 mouse wheel 1", Engine.frame + 40);
        Assert.Equal(27f, Camera.main.orthographicSize);
    }
}
