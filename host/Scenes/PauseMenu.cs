// The pause menu of the scene "TestScene", parked above the screen until paused: its buttons (the manager hides or
// dims those that do not apply), the in-game timer line that y toggles, and the settings screen that slides down
// from above for the pausing player.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class PauseMenu
{
    public static void Build(Transform canvas)
    {
        PauseManager pause = Make.Object<PauseManager>("PauseManager", canvas);
        // Its label holds the in-game timer states, translated soon after the start.
        Make.Strings(pause, "Menu_Off", "Menu_On");
        pause.parentNode = Make.Object("PauseMenu", canvas, 0f, 720f);
        PauseButton.PauseButtonTypes[] types = { PauseButton.PauseButtonTypes.resume, PauseButton.PauseButtonTypes.resetCheckpoint,
            PauseButton.PauseButtonTypes.restartLevel, PauseButton.PauseButtonTypes.skipQueue, PauseButton.PauseButtonTypes.backToEditor,
            PauseButton.PauseButtonTypes.options, PauseButton.PauseButtonTypes.backToMenu, PauseButton.PauseButtonTypes.quitGame };
        // All at the first one's place: the manager stacks the shown ones from there.
        foreach (PauseButton.PauseButtonTypes type in types)
        {
            LabelLocalization label = Make.Label(type.ToString(), pause.parentNode.transform, "Pause_" + type, 0f, 40f);
            PauseButton button = label.gameObject.AddComponent<PauseButton>();
            button.pbt = type;
            pause.pauseBtnList.Add(button);
        }
        pause.inGameTimerText = Make.Label("InGameTimer", pause.parentNode.transform, "Menu_InGameTimer", 0f, -150f).GetComponent<TextMeshProUGUI>();
        pause.icon = Make.Object<Text>("TimerIcon", pause.parentNode.transform, -200f, -150f);
        // A dimmed button is darker than the others, selected or not.
        pause.extraDarkColor = new Color(0.25f, 0.25f, 0.25f);
        pause.extraDarkSelectColor = new Color(0.75f, 0.75f, 0.75f);

        // The options screen the main menu has, above the screen.
        Transform slide = Make.Object("SettingsSlide", canvas, 0f, 1500f).transform;
        MainMenuScene.Settings(slide);
        pause.settingsNode = slide.gameObject;
        pause.settingSlideIn = Make.Curve(0f, 1f);
        pause.settingsSlideOut = Make.Curve(0f, 1f);
        Make.Placeholders(pause);
    }
}
