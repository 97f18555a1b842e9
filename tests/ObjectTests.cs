using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using Xunit;

// The level objects in the story's levels 4 to 6, through the launch, the main menu, the level loader and the
// catalogue's prefabs, on a temporary data folder.
public class ObjectTests : GameTest
{
    // The frame the level loaded on.
    int start;

    // Runs to this many frames after the level loaded; input given here acts before that frame.
    void At(int frame, string input = "") => Play(input == "" ? "" : "@" + (start + frame) + " " + input, start + frame);

    // The first launch once (English, no sharing, casual), then a launch to the level list (where atList runs) and
    // into the level at this place in it.
    void IntoLevel(int index, Action atList = null)
    {
        if (FirstTime) FirstLaunch("@6.5s tap S", 420);
        LaterLaunch("@3.5s tap S\n@4.5s tap S\n@6s tap S", 390);
        atList?.Invoke();
        int loads = Engine.sceneLoads;
        Play(string.Concat(Enumerable.Repeat("+0.1s tap DownArrow\n", index)) + "+0.3s tap S");
        while (Engine.sceneLoads == loads && Engine.frame < 800) Play("", Engine.frame + 1);
        Assert.Equal(Story.Holder.lvlHolders[index], SaveManager.instance.currentHolder);
        start = Engine.frame;
    }

    static GameObject Named(string name) => Engine.AllObjects.First(go => go.name == name);
    static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    [Fact]
    public void TheBoxTakesTokenUnlockAndFuelFloatsInZeroGravityWithTheMusicDownAndBreaksTheFakeWood()
    {
        IntoLevel(3);
        At(71);
        float musicBefore = MusicManager.instance.myLevelSongSource.volume;
        At(72, "hold A 0.3s");
        // Slid through the token and the unlock pickup (which now trails it), to a stop in the zero-gravity zone.
        At(192);
        Assert.Equal(1f, musicBefore);
        Assert.True(SaveManager.instance.currentTokenGrabbed);
        Assert.False(Named("Token(Clone)").activeSelf);
        Assert.Equal(new[] { 32 }, SaveManager.instance.listOfPickedUpUnlocks);
        Assert.Equal(Box, Find<UnlockPickupScript>().targetObject);
        Assert.Equal(0f, Body.gravityScale);
        Assert.Equal(Box.gameObject, LevelManager.instance.playersInZeroG.Single());
        // A jump there keeps its speed up (only the drag takes some).
        At(282, "hold S 0.2s");
        At(302);
        float up = Body.velocity.y;
        At(307);
        Assert.InRange(Body.velocity.y, up * 0.9f, up - 0.1f);

        // While it is in the zone the zone's sound has come in and the music has eased down to 40 %.
        At(491);
        Assert.InRange(MusicManager.instance.myLevelSongSource.volume, 0.4f, 0.45f);
        Assert.InRange(LevelManager.instance.loopingZeroGravityAudio.volume, 0.95f, 1f);

        // A flick of x in the air (no wall to push off) takes it out of the zone, gravity 10 again, onto the jetpack,
        // which hides itself.
        At(492, "hold A 0.3s");
        At(582);
        Assert.Equal(10f, Body.gravityScale);
        Assert.Empty(LevelManager.instance.playersInZeroG);
        Assert.Equal(Vector3.zero, Named("Jetpack(Clone)").transform.localScale);
        Assert.InRange(Body.velocity.x, 0f, 5f);
        // With fuel the x leg pushes on while held.
        At(612, "hold A 0.5s");
        At(652);
        Assert.InRange(Body.velocity.x, 30f, 40f);

        // Against the wall on the fake wood: half a second on it shrinks away and the box falls; 3 s later it is back.
        Transform wood = Named("FakeWood(Clone)").transform;
        At(696);
        Assert.Equal(Vector2.zero, (Vector2)wood.localScale);
        Assert.True(Box.position.y < -3f);
        At(942);
        Assert.Equal(new Vector2(8f, 2f), (Vector2)wood.localScale);
        Assert.Equal(-12f, Box.position.y, 1);
    }

    [Fact]
    public void TheFanBlowsTheBoxTheCrateFollowsTheTurretKnocksItBackAndTheMovingThingsMove()
    {
        IntoLevel(4);
        At(3);
        Transform platform = Named("MovingPlatform(Clone)").transform, wall = Named("BouncyWall(Clone)").transform;
        Transform block = Named("RotatingBlock(Clone)").transform, vinePoint = Named("VinePoint5").transform;
        Assert.InRange(platform.localScale.x, 0f, 1f);
        Assert.Equal(new Vector2(4f, 0f), (Vector2)vinePoint.localPosition, new Near());
        float height = wall.localScale.y, turned = block.eulerAngles.z;
        At(33);
        Assert.Equal(new Vector2(6f, 1f), (Vector2)platform.localScale);
        Assert.NotEqual(height, wall.localScale.y);
        Assert.Equal(turned + 22.5f, block.eulerAngles.z, 1);
        Assert.Equal(new Vector2(50f, 17f), (Vector2)Find<BouncyHangScript>().fakeTop.position, new Near());
        // No leg pressed: the fan's wind takes the box along, and the crate it tethered is pulled after it.
        At(48);
        Assert.InRange(Body.velocity.x, 25f, 35f);
        At(108);
        GameObject crate = Named("QuestItem(Clone)");
        Assert.Equal(Body, crate.GetComponent<SpringJoint2D>().connectedBody);
        Assert.InRange(crate.GetComponent<Rigidbody2D>().velocity.x, 10f, 20f);
        Assert.InRange(Box.position.x - crate.transform.position.x, 3f, 10f);

        // The turret has turned to the box (its muzzle now on its left); its ball knocks the box back.
        Assert.Equal(new Vector2(58f, 0f), (Vector2)Named("Muzzle").transform.position, new Near());
        Assert.True(Body.velocity.x > 0f);
        At(168);
        Assert.True(Body.velocity.x < 0f);
        Assert.Single(Engine.AllObjects, go => go.name == "TurretBall(Clone)");
        // The vine has fallen from its line and hangs below its root.
        At(252);
        Assert.InRange(vinePoint.localPosition.y, -4.1f, -3f);
    }

    [Fact]
    public void AColliderWithoutItsOwnBodyInTheFansWindIsNotTakenAndTheFanPushesOn()
    {
        int errors = 0;
        IntoLevel(4, () => Application.logMessageReceived += (message, stack, type) => errors += type == LogType.Exception ? 1 : 0);
        At(3);
        // A trigger on the player layer under the box, which it moves with.
        GameObject part = new GameObject("Part");
        part.layer = 9;
        part.transform.SetParent(Box, false);
        part.AddComponent<BoxCollider2D>().isTrigger = true;
        At(6);
        Assert.Equal(new[] { Body }, Find<PushBox>().myBodies);
        At(48);
        Assert.InRange(Body.velocity.x, 25f, 35f);
        Assert.Equal(0, errors);
    }

    [Fact]
    public void EventsFireTheObjectsOfTheirIdInTurnAndTheGhostTakesTheCrateBeforeThePortal()
    {
        IntoLevel(5);
        At(12);
        PushBox fan = Find<PushBox>();
        Assert.False(fan.active);
        At(60, "hold A 0.3s");
        // The on-start event switched on the fan (id 10) at 0.4 s; the box has pressed the button, which saved the
        // press.
        At(168);
        Assert.True(fan.active);
        Assert.Equal(new[] { 1 }, SaveManager.instance.longLevelEventList);
        // 1 s on the delay starts the cutscene: the box frozen, the camera on the cutscene's marker.
        At(216);
        Assert.True(PlayerMovement.instance.freezeInput);
        Assert.Equal(CameraScript.CameraFollowTypes.cutsceneMode, CameraScript.instance.camFollowType);
        Assert.Equal("CutsceneTrigger(Clone)", CameraScript.instance.targetObject.name);
        // The cutscene lets go after 1 s; 1.5 s after it began it moves the box to the second room.
        At(306);
        Assert.False(PlayerMovement.instance.freezeInput);
        Assert.Equal(new Vector2(103.5f, 0f), (Vector2)Box.position, new Near());

        // Through the enter event: the narration's first line and the static camera (id 16).
        At(312, "hold A 0.3s");
        At(352);
        Assert.Equal(new[] { 16 }, SaveManager.instance.customSoundFilesPlayed);
        Assert.Equal("Ah, a visitor. Mind the buttons.", LevelManager.instance.narratorText.text);
        Assert.Equal(34f, CameraScript.instance.targetZoom);
        Assert.Equal("StaticCameraTrigger(Clone)", CameraScript.instance.targetObject.name);
        // The crate, pulled along, reaches the ghost, who takes it (it shrinks away) and fires the camera's exit (id 17).
        At(412);
        Assert.Empty(Find<NpcScript>().listOfMyQuestItems);
        Assert.Equal(26f, CameraScript.instance.targetZoom);
        Assert.Equal(CameraScript.CameraFollowTypes.horizontalAndVertical, CameraScript.instance.camFollowType);
        At(444);
        Assert.DoesNotContain(Engine.AllObjects, go => go.name == "QuestItem(Clone)");
        // The loop event has turned its block twice (its limit), 30 degrees each.
        Assert.Equal(60f, Find<RotateMe>().transform.eulerAngles.z, 1);

        // The box ends in the portal, which loads the first story level.
        int loads = Engine.sceneLoads;
        At(540);
        Assert.Equal(loads + 1, Engine.sceneLoads);
        Assert.Equal(100, SaveManager.instance.currentHolder.levelId);
    }

    [Fact]
    public void TheLevelNameAndAuthorFadeInAndOutTheMoodGradesAndTheBackgroundHides()
    {
        IntoLevel(3, () => SystemSaveSettings.instance.hideBackground = 1);
        At(1);
        LevelManager manager = LevelManager.instance;
        Assert.False(Named("BackgroundHill(Clone)").activeSelf);
        Assert.Equal("Background 3", manager.bgObject.sprite.name);
        manager.volume.profile.TryGetSettings(out ColorGrading grading);
        Assert.True(grading.enabled.value);
        Assert.Equal(6f, grading.temperature.value);
        Assert.Equal(manager.colorFilters[1], grading.colorFilter.value);
        Assert.Equal(60f, grading.mixerRedOutRedIn.value);
        Assert.Equal(17f, grading.mixerRedOutBlueIn.value);

        // From 0.3 s the name and author fade in over a second, stay 3 s and fade out over a second.
        At(48);
        Assert.Equal("Pickups and zones", manager.levelNameText.text);
        Assert.Equal("Guest: Ada", manager.authorName.text);
        Assert.InRange(manager.levelNameText.color.a, 0.45f, 0.55f);
        Assert.Equal(manager.levelNameText.color, manager.authorName.color);
        At(200);
        Assert.Equal(Color.white, manager.levelNameText.color);
        At(320);
        Assert.Equal(Color.clear, manager.authorName.color);
    }

    [Fact]
    public void EveryObjectOfTheObjectLevelsIsItsNamedPrefabAndTheDecorationRunsWithoutAnError()
    {
        int errors = 0;
        IntoLevel(3, () => Application.logMessageReceived += (message, stack, type) => errors += type == LogType.Error || type == LogType.Exception ? 1 : 0);
        AssetHolder holder = AssetHolder.instance;
        System.Collections.Generic.List<GameObject>[] tabs = { holder.terrainObjects, holder.decorationObjects, holder.objectObjects,
            holder.triggerObjects, holder.vegetationObjects, holder.devObjects, holder.foregroundObjects };
        foreach (LevelHolder level in Story.Holder.lvlHolders.Skip(3))
            foreach (ObjectData o in JsonUtility.FromJson<LevelData>(level.myLevelAsset.ToString()).objectDatas)
                Assert.Equal(o.objectName, tabs[o.tabIndex][o.assetIndex].name);

        // On the camera's layers: the hill (its two layers sorted behind it) on the second background, the rock in front.
        At(1);
        CameraScript cam = CameraScript.instance;
        Assert.Equal(cam.parallaxes[1].transform, Named("BackgroundHill(Clone)").transform.parent);
        Assert.Equal(new[] { -11, -12 }, Find<BackgroundObject>().childList.Select(c => c.GetComponent<SpriteRenderer>().sortingOrder));
        Assert.Equal(cam.foregroundParallax.transform, Named("ForegroundRock(Clone)").transform.parent);
        Assert.Equal(new Vector2(4f, 2f), Named("ForegroundRock(Clone)").GetComponent<BoxCollider2D>().size);
        // Each look from its value; the tree's at random.
        Assert.Equal("Grass 2", Find<GrassPlacer>().lightGrass.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("Sign 2", Named("Sign(Clone)").GetComponent<SpriteRenderer>().sprite.name);
        Assert.StartsWith("Tree ", Named("Tree(Clone)").GetComponent<SpriteRenderer>().sprite.name);
        Transform blades = Find<HoldChildren>().children.Single();
        float turned = blades.eulerAngles.z;
        // The blades turn 30 degrees a second; the cloud keeps to the camera; the bird flies off from the box.
        At(72, "hold A 0.3s");
        At(192);
        Assert.Equal(turned + 95.5f, blades.eulerAngles.z, 0);
        Assert.Equal(cam.transform.position.x, Named("Cloud(Clone)").transform.position.x, 1);
        Assert.True(Named("Bird(Clone)").transform.position.y > 1f);
        Assert.Equal(0, errors);
    }

    [Fact]
    public void ASavedButtonPressHidesTheButtonAtTheNextLaunchUntilTheLongLevelIsReset()
    {
        IntoLevel(5);
        At(60, "hold A 0.3s");
        At(168);
        Assert.Equal(new[] { 1 }, SaveManager.instance.longLevelEventList);
        IntoLevel(5);
        At(1);
        Assert.False(Named("Button(Clone)").activeSelf);
        // Select resets the long level: its saved events go, and the reloaded level has the button again.
        int loads = Engine.sceneLoads;
        At(30, "hold R 0.4s");
        At(90);
        Assert.Equal(loads + 1, Engine.sceneLoads);
        Assert.Empty(SaveManager.instance.longLevelEventList);
        Assert.True(Named("Button(Clone)").activeSelf);
    }

    [Fact]
    public void ATokenTakenInTheLevelAnItemUnlockedAndANarrationPlayedDoNotShowAgain()
    {
        IntoLevel(3, () =>
        {
            SaveManager.instance.tokensGrabbed.Add(103);
            SaveManager.instance.unlockedItems.Add(32);
        });
        At(1);
        Assert.False(Named("Token(Clone)").activeSelf);
        Assert.False(Named("UnlockPickup(Clone)").activeSelf);
        Assert.True(Named("Jetpack(Clone)").activeSelf);
        // The played list lasts until the menu, the editor, a finish or a portal clears it.
        IntoLevel(5, () => SaveManager.instance.customSoundFilesPlayed.Add(16));
        At(1);
        Assert.False(Named("AudioTrigger(Clone)").activeSelf);
    }
}
