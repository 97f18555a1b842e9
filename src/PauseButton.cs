/*
 * Turns a pause-menu button's type into an action on the shared PauseManager, SettingsScript,
 * SaveManager, PlayerMovement and FadeManager instances. OnPress dispatches on pbt, and the none
 * type does nothing. CheckMyAvailability decides, from the save state, whether the button should
 * be added to the PauseManager's hide list or shown darker.
 */
using TMPro;
using UnityEngine;

public class PauseButton : MonoBehaviour
{

    public enum PauseButtonTypes
    {

        none,
        resume,
        backToEditor,
        options,
        reportBug,
        backToMenu,
        quitGame,
        resetCheckpoint,
        restartLevel,
        skipQueue

    }

    public PauseButtonTypes pbt;
    public bool extraDark;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void OnPress()
    {

        switch (pbt)
        {

            case PauseButtonTypes.resume:

                PauseManager.instance.TogglePause(0);

                break;

            case PauseButtonTypes.backToEditor:

                PauseManager.instance.ReturnToEditor();

                break;

            case PauseButtonTypes.options:

                AnimationCurve myCurve = PauseManager.instance.settingSlideIn;

                // The slide-out curve is used only if settings were already open; this check has
                // to come before insideSettings is set to true below.
                if (SettingsScript.instance.insideSettings)
                {

                    myCurve = PauseManager.instance.settingsSlideOut;

                }

                // Settings navigation and input are switched to the player who opened the pause
                // menu before SettingsStart runs.
                SettingsScript.instance.curPlIndexNav = PauseManager.instance.playerId;

                SettingsScript.instance.insideSettings = true;
                InputManager.instance.ChangePlayer(PauseManager.instance.playerId);
                SettingsScript.instance.SettingsStart();
                StartCoroutine(PauseManager.instance.SlideSettings(myCurve));

                break;

            case PauseButtonTypes.reportBug:

                PauseManager.instance.ReportBug();

                break;

            case PauseButtonTypes.backToMenu:

                PauseManager.instance.BackToMenu();

                break;

            case PauseButtonTypes.quitGame:

                PauseManager.instance.ExitGame();

                break;

            case PauseButtonTypes.resetCheckpoint:

                // A checkpoint counts as set only when its x is nonzero; otherwise the press is
                // ignored, which matches the extraDark test below.
                if(SaveManager.instance.latestCheckpoint.x != 0)
                {

                    PauseManager.instance.TogglePause(0);
                    PlayerMovement.instance.ResetCheckpoint();

                }

                break;

            case PauseButtonTypes.restartLevel:

                // Zeroing the checkpoint first makes ResetCheckpoint run with no checkpoint set,
                // in the same sense the resetCheckpoint case uses.
                SaveManager.instance.latestCheckpoint = Vector2.zero;
                PauseManager.instance.TogglePause(0);
                PlayerMovement.instance.ResetCheckpoint();

                break;

            case PauseButtonTypes.skipQueue:

                SaveManager.instance.latestCheckpoint = Vector2.zero;
                PauseManager.instance.TogglePause(0);
                
                // The front entry is removed from both parallel lists. For example, with 2 queued
                // levels 1 remains and the fade goes to TestScene, while with 1 queued none remain
                // and it goes to WorkshopTest. With an empty queue the press only unpauses.
                if (SaveManager.instance.customLevelPath.Count > 0)
                {

                    SaveManager.instance.customLevelPath.RemoveAt(0);
                    SaveManager.instance.customLevelNames.RemoveAt(0);

                    string nextScene = "TestScene";

                    if (SaveManager.instance.customLevelPath.Count <= 0)
                    {

                        nextScene = "WorkshopTest";

                    }

                    FadeManager.instance.SetNewFade(false, nextScene);
                    
                }

                break;

        }

    }

    public void CheckMyAvailability()
    {

        // extraDark is cleared on every call, so the button is dimmed only while the checkpoint
        // check below still holds.
        extraDark = false;

        if(pbt == PauseButtonTypes.backToEditor && !SaveManager.instance.usingLevelEditor)
        {

            // The editor button is hidden when the level editor is not in use, and the skip button
            // below is hidden when the queue is empty.
            PauseManager.instance.buttonsToHide.Add(this);

        }

        if (pbt == PauseButtonTypes.skipQueue && SaveManager.instance.customLevelPath.Count == 0)
        {

            PauseManager.instance.buttonsToHide.Add(this);

        }

        if (pbt == PauseButtonTypes.resetCheckpoint && SaveManager.instance.latestCheckpoint.x == 0)
        {

            extraDark = true;

        }

    }

}
