/*
 * At start, builds a row of random chunks between two stoppers and moves the player to the first
 * chunk's start position.
 */
using UnityEngine;

public class LevelGenerator : MonoBehaviour
{
    public GameObject playerObject;

    public GameObject startStopper;

    public int amountOfRooms = 3;

    private Vector2 spawnPos = new Vector2(-110f, 0f);

    private Vector2 sizeOfRoom = new Vector2(110f, 0f);

    public GameObject[] chunks;

    private void Start()
    {
        GenerateLevel();
    }

    private void GenerateLevel()
    {
        // Example: with 3 rooms the stoppers land at x = -110 and 330, and the chunks at 0, 110
        // and 220.
        Instantiate(startStopper, spawnPos, Quaternion.identity);
        for (int i = 0; i < amountOfRooms; i++)
        {
            spawnPos.x += sizeOfRoom.x;
            int chunkIndex = Random.Range(0, chunks.Length);
            GameObject chunk = Instantiate(chunks[chunkIndex], spawnPos, Quaternion.identity);
            if (i == 0)
            {
                // Each chunk prefab needs a ChunkScript with startPosition set. With amountOfRooms
                // 0, the player is not moved.
                PlacePlayer(chunk.GetComponent<ChunkScript>());
            }
        }
        spawnPos.x += sizeOfRoom.x;
        Instantiate(startStopper, spawnPos, Quaternion.identity);
    }

    private void PlacePlayer(ChunkScript chunk)
    {
        playerObject.transform.position = chunk.startPosition.position;
    }
}
