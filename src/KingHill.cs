/*
 * Keeps a list of the PlayerMovement objects on layer 9 that are touching this trigger, and sets
 * aloneInHill only when exactly one of them is there. KingHillManager reads that flag to score the
 * player who is there, and calls EmptyHill when it moves the hill.
 */
using System.Collections.Generic;
using UnityEngine;

public class KingHill : MonoBehaviour
{
    public bool aloneInHill;
    public List<PlayerMovement> playersInHill = new List<PlayerMovement>();
    public GameObject particleObj;

    void Start()
    {
        // Outside the level editor, the sprite is hidden and the particle object takes this
        // object's scale, so the effect covers the trigger area.
        if (LevelEditor.instance == null)
        {
            GetComponent<SpriteRenderer>().enabled = false;
            particleObj.transform.localScale = transform.localScale;
        }

    }

    private void Update()
    {
        // No occupants and two or more occupants both leave the flag false.
        if (playersInHill.Count == 1)
        {
            aloneInHill = true;
        }
        else
        {
            aloneInHill = false;
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.layer == 9)
        {
            if (!playersInHill.Contains(other.gameObject.GetComponent<PlayerMovement>()))
            {
                playersInHill.Add(other.gameObject.GetComponent<PlayerMovement>());
            }
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.layer == 9)
        {
            if (playersInHill.Contains(other.gameObject.GetComponent<PlayerMovement>()))
            {
                playersInHill.Remove(other.gameObject.GetComponent<PlayerMovement>());
            }
        }
    }

    public void EmptyHill()
    {
        playersInHill.Clear();
    }
}
