/*
 * Starts an event chain from Awake by triggering the next EventBase.
 */
using UnityEngine;
public class EventAwake : EventBase
{
    void Awake()
    {
        NextInLine();
    }
}
