// The MainMenu scene's co-op join screen: the second player's join prompt and one player entry for
// each of the two players (their outfit menu as far as joining needs it, jump force, rotation, ready).
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class CoopJoin
{
    public static void Build(MainMenu menu)
    {
        menu.plTwoPressAnyKey = Make.Label("PressToJoin", MainMenuScene.NonNavigation("JoinPrompt", menu.coopFindPlayerNode), "Coop_PressToJoin", 400f, 0f).gameObject;
        for (int i = 0; i < 2; i++) menu.menuPlayerEntries.Add(Entry(menu.coopFindPlayerNode.transform, i));
    }

    // Shown when its player joins (the first on entering the screen).
    static MenuPlayerEntry Entry(Transform parent, int plIndex)
    {
        MenuPlayerEntry entry = Make.Object<MenuPlayerEntry>("Player" + (plIndex + 1), parent, -400f + 800f * plIndex, 0f);
        entry.plIndex = plIndex;
        entry.myUnlockMenu = Outfits(entry.transform, plIndex);
        entry.jumpForceHeader = Row(entry, "JumpForce", 0f);
        entry.rotationAlongHeader = Row(entry, "Rotation", -50f);
        entry.readyHeader = Row(entry, "Ready", -100f);
        entry.jumpForceText = Make.Text("JumpForceValue", entry.transform, "", 200f, 0f);
        entry.rotationAlongText = Make.Text("RotationValue", entry.transform, "", 200f, -50f);
        entry.readyObject = Make.Text("ReadyState", entry.transform, "", 0f, -150f).gameObject;
        Make.Placeholders(entry);
        entry.gameObject.SetActive(false);
        return entry;
    }

    // A row of the entry's menu; its header is coloured while selected.
    static TextMeshProUGUI Row(MenuPlayerEntry entry, string name, float y)
    {
        TextMeshProUGUI header = Make.Text(name, entry.transform, "", 0f, y);
        MenuScaler scaler = header.gameObject.AddComponent<MenuScaler>();
        scaler.ignoreNavigation = true;
        entry.navMenu.Add(scaler);
        return header;
    }

    // The player's outfit menu, as far as joining needs it: one empty tile, no catalogue pages.
    static UnlockMenu Outfits(Transform parent, int plIndex)
    {
        UnlockMenu menu = Make.Object<UnlockMenu>("Outfits", parent, 0f, 200f);
        menu.plIndex = plIndex;
        menu.unlockByGameplayText = Make.Text("FindItem", menu.transform, "", 0f, -100f).gameObject;
        for (int i = 0; i < 4; i++) menu.legList.Add(Make.Object<SpriteRenderer>("Leg " + (i + 1), menu.transform));
        menu.xCurve = menu.yCurve = Make.Curve(1f, 1f);
        UnlockTile tile = Make.Object<UnlockTile>("Tile", menu.transform);
        tile.gameObject.AddComponent<Image>();
        tile.myMenu = menu;
        tile.scaleDownCurve = Make.Curve(1f, 0f);
        tile.scaleUpCurve = Make.Curve(0f, 1f);
        Make.Placeholders(tile, menu);
        menu.unlockRows.Add(new UnlockRows { rowNav = { tile } });
        return menu;
    }
}
