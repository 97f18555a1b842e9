/*
 * Base class for interactable objects. Trigger does nothing unless a subclass overrides it.
 */
using UnityEngine;

public class InteractBase : MonoBehaviour
{
    public virtual void Trigger()
    {
    }
}
