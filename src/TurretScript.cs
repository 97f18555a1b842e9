/*
 * A turret that swings toward the nearest player and fires a projectile when its forward ray hits
 * a player. Update picks the target and decides whether to fire, FireProjectile restarts both
 * timers, and LateUpdate rotates toward the computed angle. The active field is a 0/1 switch set
 * by SetupTurret and flipped by Trigger; at 1, Update returns at once.
 */
using UnityEngine;

public class TurretScript : InteractBase
{
    public GameObject projectileObject;
    public GameObject turretObject;
    public Transform spawnPos;

    public float rate = 3f;

    float timer;
    float perc;
    float wobbleTimer;
    float wobbleRate = 0.4f;

    public Transform target;
    public Vector3 targetPos;

    float angle;
    float offset;

    public float distance = 90f;
    float nearestDistance = 100000f;

    public GameObject boxObject;
    int active;

    bool seePlayer;

    public LayerMask collisionLayer;

    public AnimationCurve fireWobble;
    Quaternion targetRotation;

    [Header("Audio")]
    public AudioFiles fireAudio;


    // Start is called before the first frame update
    void Start()
    {
        target = PlayerMovement.instance.transform;
        boxObject.transform.SetParent(null);

        // Starting the wobble timer at its rate puts the scale curve at its end value, so nothing
        // wobbles before the first shot.
        wobbleTimer = wobbleRate;
    }

    public void SetupTurret(float fireRate, int activeOnStart, int myId)
    {
        rate = fireRate;
        active = activeOnStart;
        GetComponent<AssetData>().idIndex = myId;
        GetComponent<AssetData>().objValue[2] = myId;
    }


    public override void Trigger()
    {
        if(active == 0)
        {
            active = 1;
        }
        else
        {
            active = 0;
        }
    }


    // Update is called once per frame
    void Update()
    {
        // While active is 1, neither timer advances and no target is picked, but LateUpdate still
        // turns toward the last angle.
        if(active == 1)
        {
            return;
        }

        nearestDistance = 100000;
        seePlayer = false;

        targetPos = target.position;

        targetPos.x = targetPos.x - transform.position.x;
        targetPos.y = targetPos.y - transform.position.y;
        // The angle uses the target from the previous frame, and the loop below may switch to a
        // nearer player for the next frame.
        angle = Mathf.Atan2(targetPos.y, targetPos.x) * Mathf.Rad2Deg;

        RaycastHit2D hit = Physics2D.Raycast(transform.position, transform.right, 100, collisionLayer);
        Debug.DrawRay(transform.position, transform.right, Color.red, 0.1f);


        for (int i = 0; i < CameraScript.instance.playerTargetList.Count; i++)
        {
            float playerDistance = Vector2.Distance(transform.position, CameraScript.instance.playerTargetList[i].position);
            if (playerDistance < nearestDistance)
            {
                target = CameraScript.instance.playerTargetList[i];
                nearestDistance = playerDistance;
            }

            // Firing needs the ray's hit to carry PlayerMovement and some player to be under 100
            // units away.
            if (hit.collider != null && hit.collider.gameObject.GetComponent<PlayerMovement>() != null && playerDistance < 100)
            {
                seePlayer = true;
            }

        }
        

        timer += Time.deltaTime;
        wobbleTimer += Time.deltaTime;

        perc = wobbleTimer / wobbleRate;

        if (perc >= 1)
        {
            perc = 1;
        }

        // A curve value of 0 keeps full size and 1 shrinks the turret to zero; LerpUnclamped lets
        // values outside 0..1 over- or undershoot.
        turretObject.transform.localScale = Vector2.LerpUnclamped(Vector2.one, Vector2.zero, fireWobble.Evaluate(perc));

        // The fire timer keeps counting while no player is seen, so a player who comes into view
        // after rate seconds is shot at once.
        if (timer >= rate && seePlayer == true)
        {
            FireProjectile();
        }
    }

    void FireProjectile()
    {
        timer = 0;
        wobbleTimer = 0;

        GameObject newBullet = Instantiate(projectileObject, spawnPos.position, transform.rotation);

        newBullet.GetComponent<Rigidbody2D>().AddForce(transform.right * 90, ForceMode2D.Impulse);

        Transform fireSound = SoundEffectManager.instance.PlaySoundAtPosition(fireAudio);
        fireSound.position = transform.position;
        
    }

    void LateUpdate()
    {
        targetRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, angle + offset));
        transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, 8f * Time.deltaTime);
    }
}
