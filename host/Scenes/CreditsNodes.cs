// The options screen's patch-notes and credits nodes, with their two entries on the settings main node (the
// bottom row), and the credits roll that the final cutscene shows too.
using TMPro;
using UnityEngine;

public static class CreditsNodes
{
    public static void Build(SettingsScript settings)
    {
        settings.patchNotesNode = Entry(settings, SettingsButton.SettingsButtonTypes.patchNotes, "Settings_PatchNotes", 0f);
        // The text rests at its parent's origin: the scroll limit is measured from there.
        PatchNoteScript notes = Make.Object<PatchNoteScript>("PatchNotes", MainMenuScene.NonNavigation("Notes", settings.patchNotesNode), 0f, 300f);
        notes.creditsText = Make.Text("PatchNotesText", notes.transform, "");
        notes.bottomOfCreditsPosition = Make.Object("NotesBottom", notes.transform).transform;
        Make.Placeholders(notes);

        settings.creditsNode = Entry(settings, SettingsButton.SettingsButtonTypes.credits, "Settings_Credits", 300f);
        Roll(MainMenuScene.NonNavigation("Roll", settings.creditsNode), false);
    }

    // An entry on the settings main node that opens a node of its own.
    static MenuNodeScript Entry(SettingsScript settings, SettingsButton.SettingsButtonTypes type, string labelId, float x)
    {
        MenuScaler scaler = Make.Object<MenuScaler>(type.ToString(), settings.mainNode.transform, x, -500f);
        scaler.selectedCurve = scaler.yCurveSelected = Make.Curve(1f, 1.2f);
        scaler.nonSelectedCurve = scaler.yCurveNonSelected = Make.Curve(1.2f, 1f);
        scaler.gameObject.AddComponent<TextMeshProUGUI>();
        scaler.gameObject.AddComponent<LabelLocalization>().id = labelId;
        scaler.gameObject.AddComponent<SettingsButton>().settingBtnType = type;
        MenuNodeScript node = MainMenuScene.Node(type + "Node", settings.transform);
        settings.settingNodes.Add(node);
        return node;
    }

    // The credits text rises from the bottom of the view; the pass ends when its end marker passes the top.
    public static CreditsManager Roll(Transform parent, bool backToMenuAfter)
    {
        CreditsManager credits = Make.Object<CreditsManager>("Credits", parent);
        credits.creditsText = Make.Text("CreditsText", credits.transform, "");
        credits.bottomOfCreditsPosition = Make.Object("CreditsBottom", credits.transform, 0f, -400f).transform;
        credits.topOfScreenPosition = Make.Object("CreditsTop", credits.transform, 0f, 400f).transform;
        credits.headerColor = "<color=#FFD040>";
        credits.textColor = "<color=#FFFFFF>";
        credits.backToMenuAfter = backToMenuAfter;
        return credits;
    }
}
