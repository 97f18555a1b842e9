/*
 * Pause-menu button that restores the default keyboard or controller bindings through the matching
 * remap manager, then saves Rewired's user data so the defaults persist.
 */
using Rewired;
using UnityEngine;

public class PressRemap : MenuButtonBase
{
    public enum RemapTypes { keyboard, controller, resetKeyboardToDefault, resetControllerToDefault }
    public RemapTypes remapType;

    public override void OnPress()
    {
        switch (remapType)
        {
            case RemapTypes.resetKeyboardToDefault:
                Debug.Log("Set keuyboard to default");
                RemapManagerKeyboard.instance.SetDefault();
                ReInput.userDataStore.Save();
                break;
            case RemapTypes.resetControllerToDefault:
                Debug.Log("Set controller to default");
                RemapManagerT.instance.SetDefault();
                ReInput.userDataStore.Save();
                break;
        }
    }
}
