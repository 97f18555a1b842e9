/*
 * An item that tethers itself by a SpringJoint2D, with a drawn line, to the first player that
 * comes within reactDistance, and lets go when that player moves too far away. While free, the
 * spring is connected to the item's own body. ReleaseConnection(true) blocks any further
 * tethering, ScaleMeDown shrinks and destroys the item, and ResetPosition moves it back to where
 * it started. Collisions play a landing sound and a particle at most once per effectRate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class QuestItem : InteractBase
{
    public int questId;
    private LineRenderer myLine;
    /// <summary>
    /// With 16, the item attaches under 16 units, the spring stiffens beyond 14 and the tether
    /// releases beyond 19.2.
    /// </summary>
    private float reactDistance = 16f;
    private float distanceToPlayer;
    private Vector2 startPos;
    private bool closeEnough;
    private SpringJoint2D mySpring;
    private bool allowConnection = true;
    public AnimationCurve scaleDownCurve;
    public GameObject particle;
    private float effectRate = 0.3f;
    private float effectTimer;

    [Header("Audio")]
    public AudioFiles landSfx;
    public AudioFiles attachSfx;
    public AudioFiles detatchSfx;
    private bool attachedPlayed;
    private Transform attachedPlayer;

    private void Start()
    {
        myLine = GetComponent<LineRenderer>();
        mySpring = GetComponent<SpringJoint2D>();
        // Connecting the spring to its own body means no tether.
        mySpring.connectedBody = GetComponent<Rigidbody2D>();
        startPos = transform.position;
    }

    private void Update()
    {
        // The cooldown keeps counting even after connection is disabled, so landing effects still
        // work.
        effectTimer -= Time.deltaTime;

        if (!allowConnection)
        {
            return;
        }

        if (!attachedPlayed)
        {
            // Players are checked in list order, and once closeEnough is set, later players in
            // range are skipped, so the first one in the list wins.
            for (int i = 0; i < CameraScript.instance.playerTargetList.Count; i++)
            {
                distanceToPlayer = Vector2.Distance(transform.position, CameraScript.instance.playerTargetList[i].position);
                if (distanceToPlayer < reactDistance)
                {
                    if (!closeEnough)
                    {
                        closeEnough = true;
                        // The spring attaches to the player found in range, which the line and
                        // distance use too.
                        mySpring.connectedBody = CameraScript.instance.playerTargetList[i].GetComponent<Rigidbody2D>();
                        SoundEffectManager.instance.PlaySoundAtPosition(attachSfx).position = transform.position;
                        attachedPlayer = CameraScript.instance.playerTargetList[i];
                        attachedPlayed = true;
                    }
                }
            }
        }
        else
        {
            distanceToPlayer = Vector2.Distance(transform.position, attachedPlayer.position);
            // For example, a distance of 15 gives frequency 0.8, and 10 gives 0.1.
            if (distanceToPlayer > reactDistance - 2f)
            {
                mySpring.frequency = 0.8f;
            }
            else
            {
                mySpring.frequency = 0.1f;
            }

            if (closeEnough)
            {
                myLine.SetPosition(0, transform.position);
                myLine.SetPosition(1, attachedPlayer.position);
            }

            // With reactDistance 16, the release happens beyond 19.2 units.
            if (distanceToPlayer > reactDistance * 1.2f)
            {
                ReleaseConnection(false);
                closeEnough = false;
            }
        }
    }

    public void ReleaseConnection(bool endMe)
    {
        // The line collapses to a single point, so it is no longer visible.
        myLine.SetPosition(0, transform.position);
        myLine.SetPosition(1, transform.position);

        mySpring.connectedBody = GetComponent<Rigidbody2D>();

        // The detach sound plays only if a player was attached.
        if (attachedPlayed)
        {
            attachedPlayed = false;
            attachedPlayer = null;
            SoundEffectManager.instance.PlaySoundAtPosition(detatchSfx).position = transform.position;
        }

        // Passing true stops Update from ever attaching again.
        if (endMe)
        {
            allowConnection = false;
        }
    }

    public void ResetPosition()
    {
        // allowConnection is left as it is, so an item ended by ReleaseConnection(true) stays
        // unattached after a reset.
        ReleaseConnection(false);
        closeEnough = false;
        transform.position = startPos;
    }

    /// <summary>
    /// Shrinks the item to zero along scaleDownCurve over 0.5 s, blocking new connections first,
    /// and then destroys it.
    /// </summary>
    public IEnumerator ScaleMeDown()
    {
        float timer = 0;
        float perc = 0;
        allowConnection = false;
        Vector2 startScale = transform.localScale;

        while(perc < 1)
        {
            timer += Time.deltaTime;
            if(timer >= 0.5f)
            {
                timer = 0.5f;
            }

            perc = timer / 0.5f;

            transform.localScale = Vector2.LerpUnclamped(startScale, Vector2.zero, scaleDownCurve.Evaluate(perc));

            yield return null;
        }

        Destroy(gameObject);
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        // effectRate sets the cooldown; hits within 0.3 s of a landing effect play nothing.
        if (effectTimer < 0)
        {
            SoundEffectManager.instance.PlaySoundAtPosition(landSfx).position = transform.position;
            //PARTICLE 
            Vector2 position = col.gameObject.GetComponent<Collider2D>().ClosestPoint(transform.position);
            GameObject obj = Instantiate(particle, position, Quaternion.identity);
            obj.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y, -1f);
            obj.GetComponent<ParticleSystem>().Play();
            effectTimer = effectRate;
        }
    }
}
