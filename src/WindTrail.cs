using UnityEngine;

public class WindTrail : MonoBehaviour 
{
	Vector2 startPos;
	// Use this for initialization
	void Start () 
	{
		// Records the spawn position once; nothing here reads it again.
		startPos = transform.position;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
