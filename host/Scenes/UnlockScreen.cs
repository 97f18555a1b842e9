// The MainMenu scene's unlock screen: one UnlockMenu a player (tabs, a page of 15 UnlockTiles in three rows, the price
// and "find" texts, the outfit preview) under the unlocks node, and the items every save owns.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class UnlockScreen
{
    public static void Build(MainMenu menu)
    {
        Transform node = menu.unlocksNode.transform;
        for (int p = 0; p < 4; p++)
        {
            menu.unlockMenus.Add(Menu(p, node, -720f + 480f * p));
            menu.plUnlockJoinObjects.Add(Make.Object("Join" + (p + 1), node, -720f + 480f * p, 0f));
        }
        menu.standardItems.AddRange(Cosmetics.Defaults.Select(Cosmetics.Find));
    }

    // Closed until the unlocks button opens it.
    static UnlockMenu Menu(int p, Transform node, float x)
    {
        string n = "P" + (p + 1);
        UnlockMenu menu = Make.Object<UnlockMenu>("Unlock" + (p + 1), node, x, 0f);
        Transform t = menu.transform;
        menu.gameObject.SetActive(false);

        string[] tabs = { "Legs", "Faces", "Boxes", "Hats" };
        for (int i = 0; i < tabs.Length; i++) menu.tabList.Add(Make.Object(n + tabs[i], t, -150f + 100f * i, 140f));
        menu.lbIcon = Make.Object<Text>(n + "LB", t, -220f, 140f);
        menu.rbIcon = Make.Object<Text>(n + "RB", t, 220f, 140f);
        menu.lbObj = menu.lbIcon.transform;
        menu.rbObj = menu.rbIcon.transform;
        menu.xCurve = Make.Curve(1.2f, 1f);
        menu.yCurve = Make.Curve(0.8f, 1f);
        menu.arrowUp = Make.Object(n + "ArrowUp", t, 0f, 110f);
        menu.arrowDown = Make.Object(n + "ArrowDown", t, 0f, -150f);

        Transform grid = Make.Object(n + "Tiles", t).transform;
        menu.markerObject = Make.Object(n + "Marker", grid);
        for (int row = 0; row < 3; row++)
        {
            UnlockRows rowNav = new UnlockRows();
            for (int col = 0; col < 5; col++)
            {
                UnlockTile tile = Tile(n + "Tile" + (row * 5 + col + 1), grid, -160f + 80f * col, 80f - 80f * row, menu);
                rowNav.rowNav.Add(tile);
                menu.navList.Add(tile);
            }
            menu.unlockRows.Add(rowNav);
        }

        // The price is the label's translation followed by the cost.
        TextMeshProUGUI price = Make.Label(n + "Price", t, "Menu_UnlockCost", 0f, -190f).GetComponent<TextMeshProUGUI>();
        menu.unlockText = price.gameObject;
        menu.unlockTextText = price;
        menu.unlockIcon = Make.Object(n + "TokenIcon", t, -100f, -190f);
        menu.unlockByGameplayText = Make.Text(n + "Find", t, "", 0f, -190f).gameObject;

        // The preview stands in the world; Update eases it to targetPlNodePos.
        menu.plNode = Make.Object(n + "Preview", t);
        menu.targetPlNodePos = new Vector2(x, 50f);
        menu.box = Make.Object<SpriteRenderer>(n + "Box", menu.plNode.transform);
        menu.face = Make.Object<SpriteRenderer>(n + "Face", menu.plNode.transform);
        menu.hat = Make.Object<SpriteRenderer>(n + "Hat", menu.plNode.transform, 0f, 1f);
        menu.uiImage = Make.Object<SpriteRenderer>(n + "UI", menu.plNode.transform);
        foreach (string leg in new[] { "A", "B", "X", "Y" }) menu.legList.Add(Make.Object<SpriteRenderer>(n + "Leg" + leg, menu.plNode.transform));

        Make.Placeholders(menu);
        return menu;
    }

    // A tile: its frame image, the item's image as its child, the rare badge and the set icon.
    static UnlockTile Tile(string name, Transform grid, float x, float y, UnlockMenu menu)
    {
        UnlockTile tile = Make.Object<UnlockTile>(name, grid, x, y);
        tile.gameObject.AddComponent<Image>();
        tile.myImage = Make.Object<Image>(name + "Item", tile.transform);
        tile.rareObj = Make.Object(name + "Rare", tile.transform);
        tile.setIcon = Make.Object<Image>(name + "Set", tile.transform);
        tile.scaleDownCurve = Make.Curve(1f, 0f);
        tile.scaleUpCurve = Make.Curve(0f, 1f);
        tile.myMenu = menu;
        return tile;
    }
}
