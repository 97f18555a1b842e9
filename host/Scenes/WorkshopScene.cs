// The scene "WorkshopTest": the custom-level menu with the events feed's featured level (ReadFileFromWeb).
using UnityEngine;
using UnityEngine.UI;

public static class WorkshopScene
{
    public static void Build()
    {
        Make.Camera();
        Transform canvas = Make.Object("Canvas").transform;

        CustomMenu menu = Make.Object<CustomMenu>("CustomMenu", canvas);
        menu.mainNode = MainMenuScene.Node("MainNode", canvas);
        MainMenuScene.Button(menu.mainNode, MenuButton.MenuButtonTypes.customBackToMenu, "Custom_Back");
        menu.customLevelsNode = MainMenuScene.Node("CustomLevelsNode", canvas);
        menu.customLevelsNode.moveNode = Make.Object("Levels", menu.customLevelsNode.transform).transform;
        menu.browseLevelNode = MainMenuScene.Node("BrowseLevelNode", canvas);
        menu.browseTransform = menu.browseLevelNode.transform;

        // The featured level; X opens its link.
        ReadFileFromWeb feed = menu.readFromFile = MainMenuScene.Feed(menu, canvas, 400f, 0f);
        // The button icon sits 100 units left of the featured label, on the same line at y -150
        // under the feed's featureNode.
        menu.featureBtnIcon = Make.Object<Text>("FeatureButton", feed.featureNode, -100f, -150f);
        Make.Label("FeatureText", feed.featureNode, "Custom_Featured", 0f, -150f);
        // Runs after every assignment above because it fills only references that are still null.
        // Run earlier, it would also create blank children for fields set later, such as
        // featureBtnIcon, and leave them behind once overwritten.
        Make.Placeholders(menu, feed);
    }
}
