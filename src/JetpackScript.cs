/*
 * Jetpack pickup. A layer-9 object that touches it gets objValue[0] as fuel through FillJetPack,
 * and the pickup then shrinks to nothing and turns off its collider for objValue[1] seconds before
 * it comes back.
 */
using UnityEngine;

public class JetpackScript : MonoBehaviour
{
    private AssetData ad;

    public float fuelTime;

    public float respawnTime;

    private float timer;

    private BoxCollider2D col;

    private Vector3 startScale;

    private void Start()
    {
        ad = GetComponent<AssetData>();
        fuelTime = ad.objValue[0];
        respawnTime = ad.objValue[1];
        col = GetComponent<BoxCollider2D>();
        startScale = transform.localScale;
    }

    private void Update()
    {
        if (timer > 0f)
        {
            timer -= Time.deltaTime;
        }
        else if (timer <= 0f && transform.localScale.x == 0f)
        {
            transform.localScale = startScale;
            col.enabled = true;
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer == 9)
        {
            other.gameObject.GetComponent<PlayerMovement>().FillJetPack(fuelTime);
            col.enabled = false;
            transform.localScale = Vector3.zero;
            timer = respawnTime;
        }
    }
}
