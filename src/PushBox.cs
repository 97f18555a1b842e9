/*
 * Acts as a pusher: bodies on layers 9 or 20 that enter its trigger are collected, and while
 * active, each FixedUpdate gives them an impulse along transform.right. SetupMe reads its settings
 * from AssetData objValue: slot 0 is the id, slot 1 the starting on state and slot 2 the force.
 * Trigger toggles it on and off together with its particles and sound. LateUpdate eases the
 * spinner's speed toward maxRotSpeed or zero, and skips this while a LevelEditor exists.
 */
using System.Collections.Generic;
using UnityEngine;

public class PushBox : InteractBase
{
    private AssetData ad;
    public Transform pivotSpin;
    public float rotSpeed;
    public bool active;
    private float curRotSpeed;
    public List<Rigidbody2D> myBodies = new List<Rigidbody2D>();

    public ParticleSystem myParticle;
    public AudioSource fanSound;

    public float force = 5f;
    /// <summary>
    /// The impulse per step is internalForce times force times fixedDeltaTime; for example, force 5
    /// with a 0.02 s step gives 10.
    /// </summary>
    private float internalForce = 100f;

    private float maxRotSpeed = 800f;

    /// <summary>
    /// Update and LateUpdate read ad, so SetupMe has to run before the first frame.
    /// </summary>
    public void SetupMe(AssetData assetData)
    {
        // The inspector rotSpeed replaces the 800 default as the top spin speed.
        maxRotSpeed = rotSpeed;
        ad = assetData;
        // The id is written back to this object's own AssetData as both idIndex and objValue[0],
        // as well as to the passed-in data.
        ad.idIndex = (int)ad.objValue[0];
        GetComponent<AssetData>().idIndex = ad.idIndex;
        GetComponent<AssetData>().objValue[0] = ad.idIndex;
        // Only a value of 1 starts it active; any other value stops the effects and leaves active
        // at false.
        if(ad.objValue[1] == 1)
        {
            active = true;
        }
        else
        {
            myParticle.Stop();
            fanSound.Stop();
        }
        // This overwrites the inspector force with the saved value.
        force = ad.objValue[2];
    }

    public override void Trigger()
    {
        active = !active;
        if (active)
        {
            myParticle.Play();
            fanSound.Play();
        }
        else
        {
            myParticle.Stop();
            fanSound.Stop();
        }
    }

    private void Update()
    {
        // Refreshed every frame, so a change to objValue[0] takes effect at once.
        ad.idIndex = (int)ad.objValue[0];
    }

    private void LateUpdate()
    {
        ad.idIndex = (int)ad.objValue[0];
        if(LevelEditor.instance != null)
        {
            return;
        }
        if (active)
        {
            // Mathf.Lerp clamps its factor to 1, so at 60 fps the factor is about 3.3 and the
            // speed jumps straight to its target.
            curRotSpeed = Mathf.Lerp(curRotSpeed, maxRotSpeed, 200 * Time.deltaTime);
        }
        else
        {
            curRotSpeed = Mathf.Lerp(curRotSpeed, 0f, 200 * Time.deltaTime);
        }

        pivotSpin.Rotate(0, 0, curRotSpeed * Time.deltaTime);
    }

    private void FixedUpdate()
    {
        if (!active)
        {
            return;
        }

        for (int i = 0; i < myBodies.Count; i++)
        {
            myBodies[i].AddForce(transform.right * internalForce * force * Time.fixedDeltaTime, ForceMode2D.Impulse);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Only objects on layers 9 and 20 are pushed.
        if(other.gameObject.layer == 9 || other.gameObject.layer == 20)
        {
            // Bodies are added once; a collider without its own Rigidbody2D adds nothing.
            if (other.gameObject.GetComponent<Rigidbody2D>() != null && !myBodies.Contains(other.gameObject.GetComponent<Rigidbody2D>()))
            {
                myBodies.Add(other.gameObject.GetComponent<Rigidbody2D>());
            }
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if(other.gameObject.layer == 9 || other.gameObject.layer == 20)
        {
            if (myBodies.Contains(other.gameObject.GetComponent<Rigidbody2D>()))
            {
                myBodies.Remove(other.gameObject.GetComponent<Rigidbody2D>());
            }
        }
    }
}
