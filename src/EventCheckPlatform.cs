/*
 * When triggered, runs only drmFreeEvent among the platform events, then continues the chain.
 */
using UnityEngine;
public class EventCheckPlatform : EventBase
{
    public EventBase steamEvent;
    public EventBase switchEvent;
    public EventBase drmFreeEvent;
    public EventBase androidEvent;
    public EventBase iosEvent;

    public override void Trigger()
    {
        drmFreeEvent.Trigger();

        NextInLine();
    }
}
