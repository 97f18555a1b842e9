/*
 * Rotates this object about z when the U key is pressed, turning it each frame by the value of
 * rotationCurve at the elapsed fraction of a one-second run.
 */
using UnityEngine;

public class FlipperObject : MonoBehaviour
{
    public Transform rotationTarget;
    private float rotationValue;
    float startingRotation;
    public AnimationCurve rotationCurve;
    private float timer;
    private float rate = 1;
    private float perc;
    private bool rotateMe;

    // Start is called before the first frame update
    void Start()
    {
        startingRotation = transform.localRotation.z;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.U) && !rotateMe)
        {
            rotateMe = true;
            Debug.Log("start rotating");
        }
        if (rotateMe)
        {
            timer += Time.deltaTime;
            if (timer >= rate)
			{
				timer = rate;
			}
			perc = timer / rate;
			// Rotate is relative, so the total turn is the sum of the per-frame curve values and
			// depends on the frame rate.
			transform.Rotate(0, 0, rotationCurve.Evaluate(perc));
            Debug.Log(transform.rotation);
			if (perc >= 1)
			{
                timer = 0;
                Debug.Log("finished rotating");
                rotateMe = false; 
			}
        }
    }
}
