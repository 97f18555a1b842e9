using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

// The unlock screen (browse, buy, wear) and the unlock code through the start program's launch and scene
// builders on a temporary data folder.
public class CosmeticsTests : GameTest
{
    // The script, then half a second for what it started.
    void Play(string script, int frames = 0) => Play(script, frames, 30);

    // A later launch up to MainMenu's "press any button", with this many tokens.
    void LaterLaunch(int tokens = 0)
    {
        LaterLaunch("", 180);
        SaveManager.instance.amountOfTokens += tokens;
    }

    // Joins with the keyboard and opens the unlock screen.
    void OpenUnlocks() =>
        Play("+0.5s tap S" + string.Concat(Enumerable.Repeat("\n+0.2s tap DownArrow", 4)) + "\n+0.3s tap S", Engine.frame + 160);

    // Joins with the keyboard and plays the first story level.
    void IntoFirstLevel() => Play("+0.5s tap S\n+1s tap S\n+1.5s tap S\n+61 tap S", Engine.frame + 200);

    static string[] LegsWorn() => UnityEngine.Object.FindObjectOfType<PlayerOutfit>().legSpriteRen.Select(r => r.sprite.name).ToArray();

    static UnlockMenu Menu => MainMenu.instance.unlockMenus[0];
    static string Shown(string name) => Engine.AllObjects.First(go => go.name == name && go.activeInHierarchy).GetComponent<TextMeshProUGUI>().text;

    [Fact]
    public void ShouldersChangeTabsTheStickRowsAndPagesAndLockedItemsShowPriceOrFind()
    {
        FirstLaunch();
        LaterLaunch();
        OpenUnlocks();
        Assert.Equal(48, Menu.navList[0].myItem.itemId);
        Assert.True(Menu.navList[0].unlocked);
        Assert.False(Menu.navList[1].unlocked);
        Play("+1 tap RightArrow");
        Assert.Equal("Unlock for 2", Shown("P1Price"));
        // Row 2, column 3 is leg 55, given, not sold; below row 3 is page 2 (legs 63, 64), the last.
        Play("+1 tap DownArrow\n+0.3s tap RightArrow");
        Assert.Equal("Find it in the levels", Shown("P1Find"));
        Play("+1 tap DownArrow\n+0.3s tap DownArrow\n+0.3s tap DownArrow\n+0.3s tap DownArrow");
        Assert.Equal(1, Menu.pageIndex);
        Assert.Equal(new[] { 63, 64 }, Menu.navList.Where(t => t.myItem != null).Select(t => t.myItem.itemId));
        Play("+1 tap E");
        Assert.Equal(1, Menu.tabIndex);
        Assert.Equal(new[] { 23, 24, 25, 26 }, Menu.navList.Take(4).Select(t => t.myItem.itemId));
        Play("+1 tap Q");
        Assert.Equal(0, Menu.tabIndex);
    }

    // A page turn waits for the fill of the page before it, so the tiles show the page turned to.
    [Fact]
    public void APageTurnWaitsForTheFillBeforeIt()
    {
        FirstLaunch();
        LaterLaunch();
        OpenUnlocks();
        Play("+1 tap DownArrow\n+0.3s tap DownArrow\n+0.3s tap DownArrow\n+14 tap UpArrow", 0, 60);
        Assert.Equal(new[] { 63, 64 }, Menu.navList.Where(t => t.myItem != null).Select(t => t.myItem.itemId));
        Assert.Equal((1, 0), (Menu.pageIndex, Menu.yIndex));
        Play("+1 tap UpArrow", 0, 60);
        Assert.Equal(0, Menu.pageIndex);
        Assert.Equal(Enumerable.Range(48, 15), Menu.navList.Select(t => t.myItem.itemId));
    }

    [Fact]
    public void TokensBuyALockedItemAndTheProgressIsSavedButTooFewChangeNothing()
    {
        FirstLaunch();
        LaterLaunch(3);
        OpenUnlocks();
        Play("+1 tap RightArrow\n+0.3s tap S");
        Assert.Contains(49, SaveManager.instance.unlockedItems);
        Assert.Equal(1, SaveManager.instance.amountOfTokens);
        Assert.True(Menu.navList[1].unlocked);
        // Leg 50 costs 3.
        Play("+1 tap RightArrow\n+0.3s tap S");
        Assert.DoesNotContain(50, SaveManager.instance.unlockedItems);
        Assert.Equal(1, SaveManager.instance.amountOfTokens);
        Assert.False(Menu.navList[2].unlocked);

        LaterLaunch();
        Assert.Contains(49, SaveManager.instance.unlockedItems);
        Assert.Equal(1, SaveManager.instance.amountOfTokens);
    }

    [Fact]
    public void FaceButtonsWearAnOwnedItemANewLaunchLoadsItTheBoxWearsItAndNotOwnedFallsBack()
    {
        FirstLaunch();
        LaterLaunch(2);
        OpenUnlocks();
        // Leg 49 bought, then worn on the b and x legs; Start leaves and writes Outfits.json.
        Play("+1 tap RightArrow\n+0.3s tap S\n+0.3s tap D\n+0.3s tap A\n+0.3s tap Escape");
        Assert.Equal(new[] { 48, 49, 57, 49 }, JsonUtility.FromJson<OutfitData>(File.ReadAllText(Path.Combine(data, "Outfits.json"))).plOutfits[0].plLegs);

        LaterLaunch();
        Assert.Equal(new[] { 48, 49, 57, 49 }, SaveManager.instance.outfitDatas[0].plLegs);
        IntoFirstLevel();
        Assert.Equal(new[] { "leg 48", "leg 49", "leg 57", "leg 49" }, LegsWorn());

        // Without the progress leg 49 is not owned: the default leg of each slot.
        File.Delete(Directory.GetFiles(data, "*Savefile.dat").Single());
        LaterLaunch();
        IntoFirstLevel();
        Assert.Equal(new[] { "leg 48", "leg 56", "leg 57", "leg 58" }, LegsWorn());
    }

    [Fact]
    public void ItemsNotSoldCannotBeBoughtAndWornOnlyWhenOwned()
    {
        FirstLaunch();
        LaterLaunch(9);
        OpenUnlocks();
        // Leg 55 is given, not sold; A on it neither buys nor wears it.
        Play("+1 tap DownArrow\n+0.3s tap RightArrow\n+0.3s tap RightArrow\n+0.3s tap S");
        Assert.DoesNotContain(55, SaveManager.instance.unlockedItems);
        Assert.Equal(9, SaveManager.instance.amountOfTokens);
        Assert.Equal(48, SaveManager.instance.outfitDatas[0].plLegs[0]);
    }

    [Fact]
    public void AllRareNeedsFourRareLegsAndARareFaceHatAndBox()
    {
        FirstLaunch();
        LaterLaunch();
        SaveManager.instance.unlockedItems.AddRange(new[] { 64, 25, 33, 21 });
        OpenUnlocks();
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        try
        {
            // Page 2's second tile is leg 64; then the third tile of faces, hats.
            Play("+1 tap DownArrow\n+0.3s tap DownArrow\n+0.3s tap DownArrow\n+0.5s tap RightArrow\n+0.3s tap S\n+0.3s tap D\n+0.3s tap W\n+0.3s tap A"
                + "\n+0.3s tap E\n+0.6s tap RightArrow\n+0.3s tap S\n+0.3s tap E\n+0.6s tap E\n+0.6s tap S");
            Assert.DoesNotContain("AllRare", log.ToString());
            Play("+1 tap Q\n+0.6s tap S");
        }
        finally { Console.SetOut(console); }
        Assert.Equal(new[] { 64, 64, 64, 64 }, SaveManager.instance.outfitDatas[0].plLegs);
        Assert.Contains("Achievement: AllRare", log.ToString());
    }

    [Fact]
    public void AWrongUnlockCodeIsCheckedAndRefused()
    {
        FirstLaunch();
        LaterLaunch();
        // Options, its seventh entry (unlock codes), a wrong code typed, Check.
        Play("+0.5s tap S" + string.Concat(Enumerable.Repeat("\n+0.2s tap DownArrow", 5)) + "\n+0.3s tap S"
            + string.Concat(Enumerable.Repeat("\n+0.3s tap DownArrow", 6)) + "\n+0.3s tap S\n+0.8s type CodeField ABCD-EFGH-IJKL\n+0.3s tap S");
        Assert.Equal(SettingsButton.SettingsButtonTypes.checkCode, SettingsScript.instance.navigationList[SettingsScript.instance.yIndex].settingBtnType);
        Assert.Equal("ABCD-EFGH-IJKL", CodeSystem.instance.codeStringText.text);
        Assert.Equal(Cosmetics.Defaults.OrderBy(id => id), SaveManager.instance.unlockedItems.OrderBy(id => id));
        Play("", Engine.frame + 270);
        Assert.Equal(new Vector3(400f, 0f, 0f), CodeSystem.instance.unlockNode.localPosition);
    }
}
