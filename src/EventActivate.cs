/*
 * Turns myObject on or off when triggered, as activationType selects, then passes control to the
 * next EventBase in the chain.
 */
using UnityEngine;
public class EventActivate : EventBase
{
    public GameObject myObject;

    public ActivationTypes activationType;

    public enum ActivationTypes
    {
        activate,
        deactivate,
    }

    public override void Trigger()
    {
        switch (activationType)
        {
            case ActivationTypes.activate:
                myObject.SetActive(true);
                break;
            case ActivationTypes.deactivate:
                myObject.SetActive(false);
                break;
        }

        NextInLine();
    }
}
