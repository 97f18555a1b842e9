/*
 * Base for UI buttons: a name, a description, a click sound, and empty virtual hooks that
 * subclasses override.
 */
using UnityEngine;
using TMPro;

public class UiButton : MonoBehaviour
{
    public string buttonName;
    public string buttonDesc;
    public AudioFiles audioOnClick;
    public virtual void OnPress() { }
    public virtual void OnRelease() { }
    public virtual void OnHoverEnter() { }
    public virtual void OnSetColor() { }
}
