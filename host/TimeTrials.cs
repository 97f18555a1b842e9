// The time trial levels as asset data (the main menu's time trials list, and the levels whose medals the
// achievements count) and the level button that shows a time trial's medal times and the medal won.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class TimeTrials
{
    static LevelHolder level;

    // One level, open from the start; its first clear gives hat 35 (a hat found in play, not sold for tokens).
    public static LevelHolder Level => level ??= NewLevel();

    static LevelHolder NewLevel()
    {
        LevelHolder holder = Story.LevelFile(300);
        holder.levelName = "Level_300";
        holder.levelImage = new Sprite { name = holder.name };
        holder.timeTrialLevel = true;
        holder.alwaysUnlocked = true;
        // Bronze, silver, gold.
        holder.ttMedalTimes.AddRange(new[] { 4f, 2.5f, 1.05f });
        holder.parTime = 2.5f;
        holder.bottomRespawnPoint = -20f;
        Item hat = ScriptableObject.CreateInstance<Item>();
        hat.name = "hat " + Cosmetics.FoundHat;
        hat.itemId = Cosmetics.FoundHat;
        hat.itemType = Item.ItemTypes.hat;
        hat.itemSprite = new Sprite { name = hat.name };
        holder.itemToUnlock = hat;
        return holder;
    }

    public static void AddTo(MainMenu menu)
    {
        menu.timeTrialsLevelFiles.Add(Level);
        GameObject button = Story.LevelButton();
        MenuButton medals = button.GetComponent<MenuButton>();
        medals.bronzeText = Make.Text("Bronze", button.transform, "", 200f, -30f);
        medals.silverText = Make.Text("Silver", button.transform, "", 350f, -30f);
        medals.goldText = Make.Text("Gold", button.transform, "", 500f, -30f);
        medals.ttMedalImage = Make.Object<Image>("Medal", button.transform, 600f, 0f);
        foreach (string medal in new[] { "Bronze", "Silver", "Gold" }) medals.medalSprites.Add(new Sprite { name = medal });
        menu.ttLevelObjectPrefab = button;
    }
}
