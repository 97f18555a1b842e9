/*
 * Animates a perched bird that flees once the player comes within scaredDist. The scare runs once,
 * because flyAway guards it. It sets Fly on every animator, picks an upward diagonal away from the
 * player, plays a one-off shrink wobble and destroys the bird after 10 seconds. From then on Fly
 * moves it every frame. Independently, about once a second the eyes switch randomly between two
 * states. cooTimer is also re-rolled every 4 to 8 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BirdScript : MonoBehaviour
{
    public float scaredDist = 15f;
    public float flySpeed = 15f;
    private bool flyAway;
    private float currentFlySpeed;
    public Animator[] anim;
    private Vector2 dir;
    public AudioFiles birdScaredSf;
    public AudioFiles birdCooSf;
    public AudioSource birdScaredSource;
    public AudioSource birdCooSource;
    public AnimationCurve scaredCurve;

    private float rate = 0.2f;
    private float timer;
    private float perc;

    private float eyeTimer;
    // Update is called once per frame
    void Update()
    {
        if(Vector2.Distance(PlayerMovement.instance.transform.position, transform.position) <= scaredDist && !flyAway)
        {
            flyAway = true;
            float x;
            for(int i = 0; i < anim.Length; i++)
            {
                anim[i].SetBool("Fly", true);
            }
            currentFlySpeed = 10f;
            // This is the horizontal part of the flight direction. It stays positive (rightward)
            // when the player is to the left, where the sprite is also mirrored. Otherwise it is
            // negated to fly left.
            x = Random.Range(0.4f, 1f);
            if (PlayerMovement.instance.transform.position.x < transform.position.x)
            {
                transform.localScale = new Vector2(transform.localScale.x * -1, transform.localScale.y);
            }
            else
            {
                x = x * -1;
            }
            dir = new Vector2(x, 1f);
            StartCoroutine(Shake());
            Destroy(gameObject, 10f);
        }

        if(flyAway)
        {
            Fly();
        }

        eyeTimer -= Time.deltaTime;
        if(eyeTimer < 0)
        {
            for (int i = 0; i < anim.Length; i++)
            {
                anim[i].SetBool("EyeTwo", false);
            }

            // The integer range 0 to 4 makes a roll of 3 or 4, and so the second eye state, a 2 in
            // 5 chance each second.
            int rand = Random.Range(0, 5);
            eyeTimer = 1f;
            if (rand >= 3)
            {
                for (int i = 0; i < anim.Length; i++)
                {
                    anim[i].SetBool("EyeTwo", true);
                }
            }
        }
        cooTimer -= Time.deltaTime;
        if(cooTimer < 0)
        {
            // The integer Random.Range excludes its maximum, so the next reset comes 4 to 8
            // seconds later.
            cooTimer = Random.Range(4, 9);
            int rand = Random.Range(0, 100);
        }
    }

    IEnumerator Shake()
    {
        Vector2 startScale = transform.localScale;
        // perc and timer are fields that are never reset, so this runs a single time over rate
        // (0.2 s). The curve value drives an unclamped lerp from the start scale toward zero.
        while (perc < 1)
        {
            timer += Time.deltaTime;
            if (timer >= rate)
            {
                timer = rate;
            }
            perc = timer / rate;
            transform.localScale = Vector2.LerpUnclamped(startScale, Vector2.zero, scaredCurve.Evaluate(perc));
            yield return null;
        }
    }

    private void Fly()
    {
        // Speed starts at 10 on the scare and grows 20 per second up to flySpeed. With the default
        // of 15, that takes 0.25 s.
        currentFlySpeed += 20f * Time.deltaTime;
        if(currentFlySpeed >= flySpeed)
        {
            currentFlySpeed = flySpeed;
        }
        Vector2 prev = transform.position;
        // The target is always one dir ahead, which is at least one unit away, so each frame moves
        // the full speed times deltaTime along dir.
        transform.position = Vector2.MoveTowards(transform.position, prev + dir, currentFlySpeed * Time.deltaTime);
    }

    private float cooTimer = 4;
}
