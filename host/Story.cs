// The story levels as asset data (a StoryHolder of LevelHolders whose level files ship in Resources/Levels) and the
// level button the main menu lists them with.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Story
{
    static StoryHolder holder;
    static LevelHolder peak;
    static LevelHolder[] coop;

    // The assets exist once, as in a build; MainMenu links each to the next.
    public static StoryHolder Holder => holder ??= Levels();

    // The challenge level on the Solo page: a long level, where leaving keeps the box's place and time for the next visit.
    public static LevelHolder Peak => peak ??= LongLevel();

    static StoryHolder Levels()
    {
        StoryHolder story = ScriptableObject.CreateInstance<StoryHolder>();
        story.name = "Story";
        story.lvlHolders.Add(Level(100, 20f, -20f));
        story.lvlHolders.Add(Level(101, 25f, -30f));
        story.lvlHolders.Add(Level(102, 30f, -20f));
        // A cutscene before the third level.
        story.lvlHolders[2].cutsceneBeforeLevel = true;
        story.lvlHolders[2].cutsceneBeforeName = CutsceneScene.Ledge;
        // The level objects' grounds, a guest's levels open from the start.
        for (int id = 103; id <= 105; id++)
        {
            LevelHolder level = Level(id, 60f, -40f);
            level.alwaysUnlocked = true;
            level.overrideAuthor = "Guest: Ada";
            // Its button's press is kept until the level is reset or finished.
            level.saveLongLevel = id == 105;
            story.lvlHolders.Add(level);
        }
        // The credits after the last level, the one the end slate's Continue has no next level for.
        story.lvlHolders[story.lvlHolders.Count - 1].cutsceneAfterName = CutsceneScene.End;
        return story;
    }

    // A level asset whose level file ships in Resources/Levels.
    public static LevelHolder LevelFile(int id)
    {
        LevelHolder level = ScriptableObject.CreateInstance<LevelHolder>();
        level.name = "Level" + id;
        level.levelId = id;
        level.myLevelAsset = (TextAsset)Resources.Load("Levels/Level" + id);
        return level;
    }

    // Each level opens when the one before it is completed; 100 is always open.
    static LevelHolder Level(int id, float parTime, float bottom)
    {
        LevelHolder level = LevelFile(id);
        level.levelName = "Level_" + id;
        level.levelImage = new Sprite { name = level.name };
        level.parTime = parTime;
        level.ttMedalTimes.AddRange(new[] { parTime * 2f, parTime * 1.5f, parTime });
        level.bottomRespawnPoint = bottom;
        level.unlockLevelIfIdIsCompleted = id - 1;
        return level;
    }

    static LevelHolder LongLevel()
    {
        LevelHolder level = Level(400, 120f, -20f);
        level.saveLongLevel = true;
        return level;
    }

    // The co-op levels (ids 200 to 211 count as co-op; 200 to 204 are the versus levels): the first open, each next one
    // open when the one before it is completed. The menu links only the story, so these assets hold their own links.
    static LevelHolder[] CoopLevels()
    {
        LevelHolder[] levels = { Level(205, 30f, -20f), Level(206, 30f, -20f), Level(207, 30f, -20f) };
        levels[0].alwaysUnlocked = true;
        for (int i = 0; i < levels.Length - 1; i++) levels[i].nextLevel = levels[i + 1];
        return levels;
    }

    public static void AddTo(MainMenu menu)
    {
        menu.soloStoryHolder = Holder;
        // The list the solo counts are made from at the start.
        menu.soloLevelFiles.AddRange(Holder.lvlHolders);
        menu.coopLevelFiles.AddRange(coop ??= CoopLevels());
        menu.levelObjectPrefab = LevelButton();
    }

    // A level in the list: its picture and name, the best time and the par time, and the icons for completed, under par
    // and no rotation; the lock shows on a locked level.
    public static GameObject LevelButton()
    {
        GameObject go = Engine.Prefab("LevelButton");
        Transform t = go.transform;
        Image picture = Make.Object<Image>("Picture", t, -150f, 0f);
        LevelSelectScript select = go.AddComponent<LevelSelectScript>();
        select.levelImage = picture;
        select.levelNameText = Make.Text("Name", t, "", 0f, 0f);
        select.levelNameText.gameObject.AddComponent<LabelLocalization>();
        select.levelTimerText = Make.Text("Time", t, "", 200f, 0f);
        select.levelParTimerText = Make.Text("Par", t, "", 350f, 0f);
        select.queueBox = Make.Object("Queue", t).transform;
        select.queueText = Make.Text("QueueNumber", select.queueBox, "");

        Make.Scaler(go);

        MenuButton button = go.AddComponent<MenuButton>();
        button.lockObj = Make.Object<Image>("Lock", t, -150f, 0f).gameObject;
        button.timerObject = select.levelTimerText.gameObject;
        button.parTimeObject = select.levelParTimerText.gameObject;
        button.completedIcon = Make.Object<Image>("Completed", t, 450f, 0f).gameObject;
        button.starObject = Make.Object<Image>("UnderPar", t, 500f, 0f).gameObject;
        button.rotationIcon = Make.Object<Image>("NoRotation", t, 550f, 0f).gameObject;
        button.notUnlockedColor = Color.gray;
        return go;
    }
}
