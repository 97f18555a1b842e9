/*
 * Every frame, puts each listed transform back under this object.
 */
using System.Collections.Generic;
using UnityEngine;

public class HoldChildren : MonoBehaviour
{
	public List<Transform> children = new List<Transform>();

	private void Update()
	{
		for (int i = 0; i < children.Count; i++)
		{
			children[i].SetParent(transform);
		}
	}
}
