// The options screen's patch-notes and credits nodes with their entries on the settings main node, and the
// credits roll that the end of the story shows too.
using UnityEngine;

public static class CreditsNodes
{
    public static void Build(SettingsScript settings)
    {
        settings.patchNotesNode = SettingsMenu.Page(settings, SettingsButton.SettingsButtonTypes.patchNotes, "Settings_PatchNotes");
        // The text rests at its parent's origin: the scroll limit is measured from there.
        PatchNoteScript notes = Make.Object<PatchNoteScript>("PatchNotes", MainMenuScene.NonNavigation("Notes", settings.patchNotesNode), 0f, 300f);
        notes.creditsText = Make.Text("PatchNotesText", notes.transform, "");
        notes.bottomOfCreditsPosition = Make.Object("NotesBottom", notes.transform).transform;
        Make.Placeholders(notes);

        settings.creditsNode = SettingsMenu.Page(settings, SettingsButton.SettingsButtonTypes.credits, "Settings_Credits");
        Roll(MainMenuScene.NonNavigation("Roll", settings.creditsNode), false);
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
