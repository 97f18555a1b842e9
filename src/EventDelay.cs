/*
 * Waits delay seconds of scaled game time in a coroutine, then continues the chain.
 */
using System.Collections;
using UnityEngine;
public class EventDelay : EventBase
{
    public float delay;

    public override void Trigger()
    {
        StartCoroutine("Delay", delay);
    }

    IEnumerator Delay(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        NextInLine();
    }
}
