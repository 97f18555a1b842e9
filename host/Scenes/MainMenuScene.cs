// The scene "MainMenu": the "press any button" screen, the menu nodes and their buttons, the events feed's featured
// level, and the settings menu.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class MainMenuScene
{
    public static void Build()
    {
        Make.Camera();
        Transform canvas = Make.Object("Canvas").transform;

        MainMenu menu = Make.Object<MainMenu>("MainMenu", canvas);
        // Its label holds the in-game timer states, translated before LateStart reads them.
        Make.Strings(menu, "Menu_Off", "Menu_On");
        menu.scaleUpCurve = Make.Curve(0f, 1f);
        menu.scaleDownCurve = Make.Curve(0f, 1f);

        menu.anyKeyLabel = Make.Label("PressAnyButton", canvas, "Menu_PressAnyButton", 0f, -200f);
        menu.anyKeyNode = menu.anyKeyLabel.gameObject;
        menu.keyLabelsToButton.Add(menu.anyKeyLabel);

        menu.mainNode = Node("MainNode", canvas);
        Button(menu.mainNode, MenuButton.MenuButtonTypes.mainSolo, "Menu_Solo");
        Button(menu.mainNode, MenuButton.MenuButtonTypes.mainCoop, "Menu_Coop");
        Button(menu.mainNode, MenuButton.MenuButtonTypes.mainParty, "Menu_Party");
        Button(menu.mainNode, MenuButton.MenuButtonTypes.levelEditor, "Menu_LevelEditor");
        Button(menu.mainNode, MenuButton.MenuButtonTypes.unlocks, "Menu_Unlocks");
        Button(menu.mainNode, MenuButton.MenuButtonTypes.options, "Menu_Options");
        Button(menu.mainNode, MenuButton.MenuButtonTypes.mainQuit, "Menu_Quit");
        Button(menu.mainNode, MenuButton.MenuButtonTypes.mainTimeTrials, "Menu_TimeTrials");

        menu.soloNode = Node("SoloNode", canvas);
        Button(menu.soloNode, MenuButton.MenuButtonTypes.soloSingleplayer, "Menu_Story");
        Button(menu.soloNode, MenuButton.MenuButtonTypes.challengeLevel, "Menu_Peak").levelToLoad = Story.Peak;
        Transform stats = NonNavigation("Stats", menu.soloNode);
        menu.storyBeatText = Make.Text("StoryBeaten", stats, "", 200f, 0f);
        menu.storyParText = Make.Text("StoryPar", stats, "", 300f, 0f);
        menu.challengeBeatText = Make.Text("ChallengeBeaten", stats, "", 200f, -60f);
        menu.challengeParText = Make.Text("ChallengePar", stats, "", 300f, -60f);
        menu.showInGameTimerText = new[] { Make.Label("InGameTimer", stats, "Menu_InGameTimer", 0f, -200f).GetComponent<TextMeshProUGUI>() };

        menu.soloLevelNode = Node("SoloLevelNode", canvas);
        menu.soloLevelNode.moveCheck = true;
        menu.soloLevelNode.moveNode = Make.Object("Levels", menu.soloLevelNode.transform).transform;
        menu.soloLevelNode.sortTextsPosition = true;
        Story.AddTo(menu);
        TimeTrials.AddTo(menu);
        menu.coopFindPlayerNode = Node("CoopFindPlayerNode", canvas);
        CoopJoin.Build(menu);
        menu.partyFindPlayerNode = Node("PartyFindPlayerNode", canvas);
        menu.partyNode = Node("PartyNode", canvas);
        PartyScreens.Build(menu);
        menu.unlocksNode = Node("UnlocksNode", canvas);
        menu.earlyAccessNode = Node("EarlyAccessNode", canvas);
        menu.timeTrialsNode = Node("TimeTrialsNode", canvas);
        menu.menuNodes.AddRange(new[] { menu.mainNode, menu.soloNode, menu.soloLevelNode, menu.coopFindPlayerNode, menu.partyFindPlayerNode,
            menu.partyNode, menu.unlocksNode, menu.earlyAccessNode, menu.timeTrialsNode });

        menu.amountOfTokenText = Make.Label("Tokens", canvas, "Menu_Tokens", 500f, 300f).GetComponent<TextMeshProUGUI>();
        menu.jokeText = Make.Text("Joke", canvas, "", 0f, -300f);
        menu.jokeList = new[] { "Four legs, no excuses.", "Hop first, think later.", "Gravity always wins. Eventually." };

        // The popup and the leaderboard are closed.
        Transform popup = Make.Object("Popup", canvas).transform;
        popup.localScale = Vector3.zero;
        menu.popupIcons = new[] { Make.Object<Text>("Icon 1", popup), Make.Object<Text>("Icon 2", popup) };
        menu.popupPromptText = Make.Text("Prompt", popup, "");
        menu.leaderboardObject = Make.Object("Leaderboard", popup);
        menu.crowdControlMng = Make.Object("CrowdControl", canvas);
        menu.globalFriendsText = Make.Label("GlobalFriends", menu.leaderboardObject.transform, "Menu_Global").GetComponent<TextMeshProUGUI>();
        menu.readFile = Feed(menu, canvas, 600f, -100f);
        UnlockScreen.Build(menu);
        Make.Placeholders(menu);

        Settings(canvas);
        EndSlate.ExperienceBar(canvas);
    }

    // The settings menu, closed: the options screen and the other pages add their entries and sub-nodes,
    // then the links, which must stay the main node's last three entries.
    public static void Settings(Transform canvas)
    {
        SettingsScript settings = Make.Object<SettingsScript>("Settings", canvas);
        // Its label holds the on / off / default texts, translated without a text of its own.
        Make.Strings(settings, "Menu_On", "Menu_Off", "Menu_Default");
        settings.scaleUpCurve = Make.Curve(0f, 1f);
        settings.scaleDownCurve = Make.Curve(0f, 1f);
        settings.mainNode = Node("SettingsNode", settings.transform);
        settings.settingNodes.Add(settings.mainNode);
        ControllerPage.Build(settings);
        SettingsMenu.Build(settings);
        UnlockCodes.Build(settings);
        CreditsNodes.Build(settings);
        SettingsMenu.Links(settings);
        Make.Placeholders(settings);
    }

    public static MenuNodeScript Node(string name, Transform parent, bool vertical = true)
    {
        MenuNodeScript node = Make.Object<MenuNodeScript>(name, parent);
        node.verticalNavigation = vertical;
        node.horizontalNavigation = !vertical;
        node.scaleUpCurve = Make.Curve(0f, 1f);
        node.scaleDownCurve = Make.Curve(0f, 1f);
        return node;
    }

    // A navigable button under the node, below the ones before it; it grows a little while selected.
    public static MenuButton Button(MenuNodeScript node, MenuButton.MenuButtonTypes type, string labelId)
    {
        MenuScaler scaler = Make.Scaler(Make.Object(type.ToString(), node.transform, 0f, -60f * node.transform.childCount));
        MenuButton button = scaler.gameObject.AddComponent<MenuButton>();
        button.menuBtnType = type;
        Make.Label(type + "Text", scaler.transform, labelId);
        return button;
    }

    // A group that scales in and out with the node but is not navigated to.
    public static Transform NonNavigation(string name, MenuNodeScript node)
    {
        MenuScaler scaler = Make.Object<MenuScaler>(name, node.transform);
        scaler.ignoreNavigation = true;
        return scaler.transform;
    }

    // The events feed on the owner's object, and the featured level it fills: hidden until the feed's picture arrives.
    public static ReadFileFromWeb Feed(Component owner, Transform canvas, float x, float y)
    {
        ReadFileFromWeb feed = owner.gameObject.AddComponent<ReadFileFromWeb>();
        feed.featureNode = Make.Object("FeatureNode", canvas, x, y).transform;
        feed.featuredLevel = Make.Object<Image>("FeaturedLevel", feed.featureNode);
        return feed;
    }
}
