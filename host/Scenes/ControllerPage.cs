// PLACEHOLDER until the controllers branch lands (its ControllerPage replaces this file): the settings
// controller node with its two fixed rows and the keyboard remap manager, as far as opening the options
// screen and relabelling need them.
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Btn = SettingsButton.SettingsButtonTypes;

public static class ControllerPage
{
    public static void Build(SettingsScript settings)
    {
        settings.controllerNode = SettingsMenu.Page(settings, Btn.controller, "Settings_Controller");
        settings.startRemapButton = SettingsMenu.Button(settings.controllerNode, Btn.keyboardRemap, "Settings_Remap");
        settings.resetRemapDefault = SettingsMenu.Button(settings.controllerNode, Btn.resetKeyboardToDefault, "Settings_RemapDefault");

        GameObject bind = Engine.Prefab("BindKey");
        TextMeshProUGUI action = Make.Text("Action", bind.transform, ""), primary = Make.Text("Primary", bind.transform, ""), alt = Make.Text("Alt", bind.transform, "");
        RemapIcon icon = Make.Object<Text>("Icon", bind.transform).gameObject.AddComponent<RemapIcon>();
        bind.AddComponent<TextMeshProUGUI>();
        bind.AddComponent<MenuScaler>().nonSelectedCurve = Make.Curve(1f, 1f);
        bind.GetComponent<MenuScaler>().yCurveNonSelected = Make.Curve(1f, 1f);
        bind.AddComponent<SettingsButton>();
        RemapButtonKeyboard button = bind.AddComponent<RemapButtonKeyboard>();
        button.actionLabel = action;
        button.primaryLabel = primary;
        button.myRemapIcon = icon;
        typeof(RemapButtonKeyboard).GetField("altLabel", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(button, alt);

        RemapManagerKeyboard keyboard = Make.Object<RemapManagerKeyboard>("RemapManagerKeyboard", settings.transform);
        keyboard.buttonParent = settings.controllerNode.transform;
        typeof(RemapManagerKeyboard).GetField("bindButtonPrefab", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(keyboard, button);
    }
}
