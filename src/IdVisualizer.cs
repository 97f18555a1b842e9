/*
 * Hides its ID label while the watched object is inactive, and destroys itself once that object or
 * LevelEditor is gone.
 */
using TMPro;
using UnityEngine;

public class IdVisualizer : MonoBehaviour
{
	public GameObject myParent;

	public TextMeshPro idText;

	private Vector2 startSize;

	private void Start()
	{
		startSize = transform.localScale;
	}

	private void Update()
	{
		if (myParent == null || LevelEditor.instance == null)
		{
			Destroy(gameObject);
		}
		if (myParent == null)
		{
			return;
		}
		if (!myParent.activeSelf)
		{
			transform.localScale = Vector2.zero;
		}
		else
		{
			transform.localScale = startSize;
		}
	}
}
