using UnityEngine;

/// <summary>
/// The face renderer and four limb transforms that RecordGameplay sets on each playback step.
/// </summary>
public class RecordPlayback : MonoBehaviour
{
    public PlayerOutfit outfit;
    public Transform aArt;
    public Transform bArt;
    public Transform xArt;
    public Transform yArt;
}
