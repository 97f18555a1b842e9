using UnityEngine;

/// <summary>
/// Keeps a two-point LineRenderer stretched between two transforms.
/// </summary>
public class LineRener : MonoBehaviour
{
	public Transform posOne;
	public Transform posTwo;

	LineRenderer myLine;
	// Use this for initialization
	void Start()
	{
		myLine = GetComponent<LineRenderer>();
	}

	// Update is called once per frame
	void Update()
	{
		// Updated every frame so the line follows both ends as they move.
		myLine.SetPosition(0, posOne.position);
		myLine.SetPosition(1, posTwo.position);
	}
}
