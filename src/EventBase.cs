/*
 * Event-chain link: Trigger does nothing here; NextInLine triggers the second EventBase that
 * GetComponentsInChildren returns.
 */
using UnityEngine;
public class EventBase : MonoBehaviour
{
    EventBase[] children;
    public virtual void Trigger()
    {

    }

    public void NextInLine()
    {
        children = GetComponentsInChildren<EventBase>();

        if (children.Length > 1)
        {
            children[1].Trigger();
        }
    }
}
