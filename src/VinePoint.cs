/*
 * While targetPoint is set, stretches the LineRenderer each frame from this object to the target.
 * LevelEditorSetup clears the target, disables the hinge and sets gravity scale to zero.
 */
using UnityEngine;

public class VinePoint : MonoBehaviour 
{
	public Transform targetPoint;
	LineRenderer myLinerenderer;
	Rigidbody2D myRigid;
	HingeJoint2D myHinge;
	private void Awake()
	{
		myLinerenderer=GetComponent<LineRenderer>();
		myRigid=GetComponent<Rigidbody2D>();
		myHinge=GetComponent<HingeJoint2D>();
	}
	public void FillPoint()
	{
		
	}
	private void Update()
	{
		if(targetPoint!=null)
		{
			myLinerenderer.SetPosition(0,transform.position);
			myLinerenderer.SetPosition(1,targetPoint.position);
		}
	}
	public void LevelEditorSetup()
	{
		targetPoint=null;
		myHinge.enabled=false;
		myRigid.gravityScale=0;
	}

}
