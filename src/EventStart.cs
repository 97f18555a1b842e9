/*
 * On scene start, hides the mouse cursor and passes control on through NextInLine.
 */
using UnityEngine;

public class EventStart : EventBase
{
    private void Start()
    {
        Cursor.visible = false;
        NextInLine();
    }
}
