using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EventLoadScene : EventBase
{
    // wait time before the next scene loads
    public float delayBeforeNextArea;

    // the scene to load, as a string
    public string nextArea;

    /// <summary>
    /// Starts the delayed load and then immediately continues the chain, so the next events run
    /// before the scene changes.
    /// </summary>
    public override void Trigger()
    {
        StartCoroutine("LoadLevel", delayBeforeNextArea);
        
        NextInLine();
    }

    IEnumerator LoadLevel(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        SceneManager.LoadScene(nextArea);
	}
}
