/*
 * Base for menu entries: an audio field plus empty virtual input hooks.
 */
using UnityEngine;

public class MenuButtonBase : MonoBehaviour
{
    public AudioFiles audioOnPress;

    public virtual void OnPress()
    {

    }
    public virtual void OnHorizNav(int value)
    {

    }
    public virtual void Confirm()
    {

    }
}
