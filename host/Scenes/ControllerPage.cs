// The options screen's controller page: its entry on the settings main node, the remap start and
// reset buttons, the pad and keyboard remap managers with their row prefabs; and a print of the
// Rewired players' bindings for runs.
using System;
using System.Linq;
using System.Reflection;
using Rewired;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class ControllerPage
{
    public static void Build(SettingsScript settings)
    {
        Entry(settings.mainNode, "Controls", SettingsButton.SettingsButtonTypes.controller, "Remap_Controls");
        MenuNodeScript node = settings.controllerNode = MainMenuScene.Node("ControllerNode", settings.transform);
        settings.settingNodes.Add(node);
        // The page's first two entries; the manager that builds the rows sets their types.
        settings.startRemapButton = Entry(node, "StartRemap", SettingsButton.SettingsButtonTypes.keyboardRemap, "Remap_Start");
        settings.resetRemapDefault = Entry(node, "ResetRemap", SettingsButton.SettingsButtonTypes.resetKeyboardToDefault, "Remap_Reset");
        Transform rows = Make.Object("Rows", node.transform).transform;
        // The prompt is written by the remap managers alone (specialButton: no automatic pass); they format its
        // translation, which the language pass renews.
        LabelLocalization promptLabel = Make.Label("PressNewButton", MainMenuScene.NonNavigation("Prompt", node), "Remap_PressNew", 0f, -260f);
        promptLabel.specialButton = true;
        promptLabel.translatedText = TranslationsManager.instance.FindOutput(promptLabel.id);
        TextMeshProUGUI prompt = promptLabel.GetComponent<TextMeshProUGUI>();

        RemapManagerT pad = Make.Object<RemapManagerT>("RemapManagerT", settings.transform);
        Set(pad, "bindButtonPrefab", Row<RemapButtonT>("PadRow"));
        pad.buttonParent = rows;
        pad.pressNewButtonText = prompt;
        RemapManagerKeyboard keyboard = Make.Object<RemapManagerKeyboard>("RemapManagerKeyboard", settings.transform);
        Set(keyboard, "bindButtonPrefab", Row<RemapButtonKeyboard>("KeyRow"));
        keyboard.buttonParent = rows;
        keyboard.pressNewButtonText = prompt;
    }

    // A settings entry under the node, below the ones before it; SettingsScript colours its own text.
    static SettingsButton Entry(MenuNodeScript node, string name, SettingsButton.SettingsButtonTypes type, string labelId)
    {
        GameObject go = Make.Label(name, node.transform, labelId, 0f, 200f - 40f * node.transform.childCount).gameObject;
        Make.Scaler(go);
        SettingsButton button = go.AddComponent<SettingsButton>();
        button.settingBtnType = type;
        return button;
    }

    // A remap row prefab: its own text only carries the navigation colour; the action's label, the
    // bound element's name and its glyph in the icon font are children.
    static T Row<T>(string name) where T : MonoBehaviour
    {
        GameObject root = Engine.Prefab(name);
        root.AddComponent<TextMeshProUGUI>().enabled = false;
        Make.Scaler(root);
        root.AddComponent<SettingsButton>();
        T row = root.AddComponent<T>();
        Set(row, "actionLabel", Make.Text("Action", root.transform, "", -250f, 0f));
        Set(row, "primaryLabel", Make.Text("Binding", root.transform, "", 0f, 0f));
        Set(row, "myRemapIcon", Make.Object<Text>("Icon", root.transform, 150f, 0f).gameObject.AddComponent<RemapIcon>());
        Make.Placeholders(row);
        return row;
    }

    // A serialized field the scene file sets, private ones too.
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    // Each Rewired player's controllers with the elements bound to each assignable action (an axis
    // action by its halves), and each joined player's prompt glyphs (a, b, x, y, lb, start, rb).
    public static void PrintMaps()
    {
        foreach (Player player in ReInput.players.Players)
            foreach (Controller c in ReInput.controllers.Controllers.Where(player.controllers.ContainsController))
            {
                ControllerMap map = player.controllers.maps.GetFirstMapInCategory(c.identifier.controllerType, c.id, 0);
                var bindings = ReInput.mapping.UserAssignableActionsInCategory("Default", true)
                    .SelectMany(a => map.GetElementMapsWithAction(a.id).Select(e => (name: a.name + (a.type == InputActionType.Button ? ""
                        : e.axisContribution == Pole.Positive ? "+" : "-"), element: e.elementIdentifierName)))
                    .GroupBy(b => b.name, b => b.element).Select(g => g.Key + "=" + string.Join("/", g));
                Console.WriteLine("  player " + player.id + " " + c.name + ": " + string.Join(", ", bindings));
            }
        for (int i = 0; i < AssignControllerTest.instance.playerInputType.Count; i++)
            Console.WriteLine("  player " + i + " glyphs: " + string.Join(" ", AssignControllerTest.instance.plIcons[i].iconStrings));
    }
}
