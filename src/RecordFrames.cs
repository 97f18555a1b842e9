/*
 * A ScriptableObject asset that holds one recorded list of frames.
 */
using System.Collections.Generic;
using UnityEngine;

public class RecordFrames : ScriptableObject
{
    public List<RecordGameplay.Frame> frames;
}
