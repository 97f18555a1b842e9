using UnityEngine;

/// <summary>
/// A sound asset: the clips one sound picks from at random, and the volume and spatial blend it
/// plays at.
/// </summary>
public class AudioFiles : ScriptableObject
{
    public AudioClip[] audioClip;
    public float volume = 1f;
    public float spatialBlend;
}
