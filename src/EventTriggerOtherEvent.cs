using UnityEngine;

public class EventTriggerOtherEvent : EventBase
{
    // to store our custom scripts itno
    public EventBase[] otherEventsToTrigger;

    // This event is used to trigger other events. This makes it easy for the designers to setup multiple events to fire off at the same time. 
    public override void Trigger()
    {
        // Loop through your events, trigger them all!
        for (int i = 0; i < otherEventsToTrigger.Length; i++) 
        {
            // Each event is triggered in array order, and any one of them may fire its own chain
            // before the next one starts.
            otherEventsToTrigger[i].Trigger();
        }

        NextInLine();
    }
}
