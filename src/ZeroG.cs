/*
 * Zero-gravity trigger zone for a 2D level. Outside the level editor, Start sizes and plays the
 * zone's particle systems to match the object's scale and schedules StartDelay, which caches the
 * player's Rigidbody2D, sets the restore gravity to 10 and hides the sprite. While an object on
 * layer 9 or 20 stays in the trigger, its Rigidbody2D gravity scale is set to 0, and layer 9
 * objects are tracked in LevelManager.playersInZeroG. On exit, layer 9 gets oldGravity back and
 * layer 20 gets 5. The first stay also records the zero-gravity achievement.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ZeroG : MonoBehaviour
{
    public List<GameObject> particleObj = new List<GameObject>();

    [Header("Debug")]
    public bool useDebug = true;

    public float oldGravity;
    private Rigidbody2D playerRigid;

    public Color debugColor;
    public Color outlineColor;

    void Start()
    {
        if (LevelEditor.instance == null)
        {
            // StartDelay runs 0.1 seconds later and needs PlayerMovement.instance to be set by
            // then.
            Invoke("StartDelay", 0.1f);

            for (int i = 0; i < particleObj.Count; i++)
            {
                var shape = particleObj[i].GetComponent<ParticleSystem>().shape;
                // The shape is four times the object's scale, so a 2 by 3 zone gives an 8 by 12
                // emission shape.
                shape.scale = new Vector3(transform.localScale.x * 4, transform.localScale.y * 4, 1);
                particleObj[i].GetComponent<ParticleSystem>().Play();
            }

            // Indexes 1 directly, so particleObj needs at least two entries.
            var main = particleObj[1].GetComponent<ParticleSystem>().main;
            main.startSize = transform.localScale.x;
        }
    }

    void StartDelay()
    {
        playerRigid = PlayerMovement.instance.GetComponent<Rigidbody2D>();
        oldGravity = 10;

        GetComponent<SpriteRenderer>().enabled = false;
    }

    void StartLate()
    {
        particleObj[1].GetComponent<ParticleSystem>().Pause();
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (LevelEditor.instance != null)
            return;

        if (SaveManager.instance.achZeroGrav == 0)
        {
            SaveManager.instance.achZeroGrav = 1;
            AchievementManager.instance.CheckAchievement("AchZeroGrav");
        }

        // Writes only when the scale is not already 0; layer 9 and 20 objects must carry a
        // Rigidbody2D.
        if ((other.gameObject.layer == 9 && other.gameObject.GetComponent<Rigidbody2D>().gravityScale != 0) ||
            (other.gameObject.layer == 20 && other.gameObject.GetComponent<Rigidbody2D>().gravityScale != 0))
        {
            other.gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
        }
        
        // The Contains check keeps each player in the list once, although this runs on every
        // physics step.
        if (other.gameObject.layer == 9 && !LevelManager.instance.playersInZeroG.Contains(other.gameObject))
        {
            LevelManager.instance.playersInZeroG.Add(other.gameObject);
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.layer == 9)
        {
            other.gameObject.GetComponent<Rigidbody2D>().gravityScale = oldGravity;

            if (LevelManager.instance.playersInZeroG.Contains(other.gameObject))
            {
                LevelManager.instance.playersInZeroG.Remove(other.gameObject);
            }
        }
        if (other.gameObject.layer == 20)
        {
            other.gameObject.GetComponent<Rigidbody2D>().gravityScale = 5;
        }
    }

    void OnDrawGizmos()
    {
        if (useDebug)
        {
            Gizmos.color = outlineColor;
            Gizmos.DrawWireCube(transform.localPosition, transform.localScale);

            Gizmos.color = debugColor;
            // The fill is inset by 0.1 on each side, so a 4 by 2 zone draws a 3.8 by 1.8 cube
            // inside the outline.
            Vector3 innerSize = new Vector3(transform.localScale.x - 0.2f, transform.localScale.y - 0.2f, 1);
            Gizmos.DrawCube(transform.localPosition, innerSize);
        }
    }
}
