// The options screen in the MainMenu scene: the settings main node's entries, each opening a sub-node of
// value rows, and the main node's bottom row of links. Other pages add their entry with Page.
using UnityEngine;
using UnityEngine.UI;
using Btn = SettingsButton.SettingsButtonTypes;
using Val = SettingsButton.SettingValueTypes;

public static class SettingsMenu
{
    static GameObject valueText;

    public static void Build(SettingsScript settings)
    {
        foreach (string name in new[] { "English", "Français" })
        {
            LanguageFile language = ScriptableObject.CreateInstance<LanguageFile>();
            language.languageString = name;
            settings.languageFiles.Add(language);
        }
        settings.mainNode.sortTextsPosition = true;
        settings.mainNode.ySortDistance = 50f;
        settings.objectsToHideWhenNotInSettings.Add(Make.Label("Title", settings.transform, "Settings_Title", 0f, 320f).gameObject);
        settings.saveUnsavedSettingsText = Make.Label("Apply", settings.transform, "Settings_Apply", 0f, -420f).GetComponent<TMPro.TextMeshProUGUI>();
        settings.saveUnsavedIcon = Make.Object<Text>("ApplyIcon", settings.transform, -120f, -420f);

        // The value shown right of a row ("< 10 >"), made by each row from this prefab.
        valueText = Engine.Prefab("Value");
        valueText.AddComponent<Text>();

        settings.graphicsNode = Page(settings, Btn.graphics, "Settings_Graphics");
        Value(settings.graphicsNode, Val.resolution, "Settings_Resolution");
        Value(settings.graphicsNode, Val.fullscreen, "Settings_Fullscreen");
        Value(settings.graphicsNode, Val.vSync, "Settings_VSync");

        settings.audioNode = Page(settings, Btn.audio, "Settings_Audio");
        Value(settings.audioNode, Val.masterVolume, "Settings_Master");
        Value(settings.audioNode, Val.musicVolume, "Settings_Music");
        Value(settings.audioNode, Val.soundVolume, "Settings_Sound");

        settings.gameplayAccessibilityNode = Page(settings, Btn.gameplay, "Settings_Gameplay");
        Value(settings.gameplayAccessibilityNode, Val.language, "Settings_Language");
        Value(settings.gameplayAccessibilityNode, Val.gameSpeed, "Settings_GameSpeed");
        Value(settings.gameplayAccessibilityNode, Val.jumpForce, "Settings_JumpForce");
        Value(settings.gameplayAccessibilityNode, Val.rotationInputSpeed, "Settings_RotationStrength");
        Value(settings.gameplayAccessibilityNode, Val.noRotation, "Settings_LockRotation");
        Value(settings.gameplayAccessibilityNode, Val.rotateButtonAlongPlayer, "Settings_RotateAlong");
        Value(settings.gameplayAccessibilityNode, Val.cameraShake, "Settings_CameraShake");
        Value(settings.gameplayAccessibilityNode, Val.hideBackground, "Settings_HideBackground");
        Value(settings.gameplayAccessibilityNode, Val.hotSwap, "Settings_HotSwap");

        settings.accessibilityNode = Page(settings, Btn.accessibility, "Settings_Accessibility");
        Value(settings.accessibilityNode, Val.bigIcons, "Settings_BigButtons");
        Value(settings.accessibilityNode, Val.dyslexia, "Settings_Dyslexia");

        settings.crowdControlNode = Page(settings, Btn.crowdControl, "Settings_CrowdControl");
        Value(settings.crowdControlNode, Val.crowdControlActive, "Settings_CrowdControlActive");
    }

    // An entry on the settings main node that opens a new, empty sub-node; returns the sub-node.
    public static MenuNodeScript Page(SettingsScript settings, Btn type, string labelId)
    {
        Row(settings.mainNode.transform, labelId, 0f).settingBtnType = type;
        MenuNodeScript node = MainMenuScene.Node(type + "Node", settings.transform);
        node.sortTextsPosition = true;
        node.ySortDistance = 50f;
        settings.settingNodes.Add(node);
        return node;
    }

    // A row of the sub-node whose value left / right change.
    public static SettingsButton Value(MenuNodeScript node, Val type, string labelId)
    {
        SettingsButton row = Row(node.transform, labelId, -200f);
        row.settingValueType = type;
        row.valueTextObject = valueText;
        return row;
    }

    // A row of the sub-node that acts when pressed.
    public static SettingsButton Button(MenuNodeScript node, Btn type, string labelId)
    {
        SettingsButton row = Row(node.transform, labelId, -200f);
        row.settingBtnType = type;
        return row;
    }

    // A navigable text that follows the dyslexia font; the node stacks its rows from y 200.
    static SettingsButton Row(Transform node, string labelId, float x)
    {
        GameObject row = Make.Label(labelId, node, labelId, x, 200f).gameObject;
        row.AddComponent<FontCheckScript>();
        MenuScaler scaler = row.AddComponent<MenuScaler>();
        scaler.nonSelectedCurve = scaler.yCurveNonSelected = Make.Curve(1f, 1f);
        return row.AddComponent<SettingsButton>();
    }

    // The main node's last three entries: one row of link icons, moved between with left / right.
    public static void Links(SettingsScript settings)
    {
        Btn[] links = { Btn.openTwitch, Btn.openTwitter, Btn.openDiscord };
        for (int i = 0; i < links.Length; i++)
        {
            MenuScaler scaler = Make.Object<MenuScaler>(links[i].ToString(), settings.mainNode.transform, -100f + 100f * i, -350f);
            scaler.ignoreRearrange = true;
            scaler.nonSelectedCurve = scaler.yCurveNonSelected = Make.Curve(1f, 1f);
            scaler.gameObject.AddComponent<Image>();
            scaler.gameObject.AddComponent<SettingsButton>().settingBtnType = links[i];
        }
    }
}
