/*
 * Holds the transform where LevelGenerator places the player when this chunk is spawned first.
 */
using UnityEngine;

public class ChunkScript : MonoBehaviour
{
    public Transform startPosition;
}
