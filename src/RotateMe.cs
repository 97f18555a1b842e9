/*
 * Turns a Rigidbody2D at a steady speed, with settings read from AssetData objValue: slot 0 is the
 * speed when the inspector value is 0, slot 1 the id, slot 2 a pause flag, slot 3 an extra turn on
 * trigger and slot 4 a reverse-direction flag. Trigger flips the pause flag and may also start a
 * one-off extra turn. While a LevelEditor exists, the body is kinematic and the pivot is hidden;
 * in play, the pivot is unparented and moved to the body's position each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RotateMe : InteractBase
{
    AssetData ad;
    public float rotationSpeed;
    Rigidbody2D myRigid;

    int rotationDirection = 1;

    public Transform pivotPoint;

    float triggeredRotationValue;
    bool busyRotating;

    private void Start()
    {
        ad = GetComponent<AssetData>();
        // A nonzero inspector speed takes precedence over the saved value.
        if(rotationSpeed == 0)
        {
            rotationSpeed = ad.objValue[0];
        }
        myRigid = GetComponent<Rigidbody2D>();
        ad.idIndex = (int)ad.objValue[1];
        if (ad.objValue[4] == 1)
        {
            rotationDirection = -1;
        }

        if (LevelEditor.instance != null)
        {
            myRigid.isKinematic = true;
            if (pivotPoint != null)
            {
                pivotPoint.gameObject.SetActive(false);
            }
        }
        else
        {
            if (pivotPoint != null)
            {
                // Unparenting keeps the pivot from turning with the body, and Update keeps copying
                // the body's position to it.
                pivotPoint.SetParent(null);
                pivotPoint.localScale = new Vector2(0.3f, 0.3f);
            }
        }
    }

    private void Update()
    {
        if(pivotPoint != null)
        {
            pivotPoint.position = transform.position;
        }
    }

    private void FixedUpdate()
    {
        if (LevelEditor.instance == null && (int)ad.objValue[2] == 0)
        {
            // Time.deltaTime inside FixedUpdate returns the fixed step; for example, speed 90
            // turns 1.8 degrees per 0.02 s step.
            myRigid.rotation += rotationSpeed * rotationDirection * Time.deltaTime;
        }
    }

    public override void Trigger()
    {
        // busyRotating keeps extra turns from overlapping.
        if(ad.objValue[3] > 0 && !busyRotating)
        {
            StartCoroutine(RotOnTrigger());
        }

        // The pause flag toggles between 0 and 1, and any other nonzero value becomes 0.
        if ((int)ad.objValue[2] == 0)
        {
            ad.objValue[2] = 1;
        }
        else
        {
            ad.objValue[2] = 0;
        }
    }

    /// <summary>
    /// Turns the body at 30 degrees per second until objValue[3] degrees have been used up; for
    /// example, a value of 90 takes about 3 s.
    /// </summary>
    private IEnumerator RotOnTrigger()
    {
        busyRotating = true;
        triggeredRotationValue = ad.objValue[3];
        float decreaseMultiplier = 30f;

        while(triggeredRotationValue > 0)
        {
            triggeredRotationValue -= decreaseMultiplier * Time.deltaTime;

            myRigid.rotation += decreaseMultiplier * rotationDirection * Time.deltaTime;

            yield return null;
        }

        busyRotating = false;
    }
}
