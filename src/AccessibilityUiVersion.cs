/*
 * Serializable per-cosmetic prompt layout: anchor transforms, prompt prefabs, and whether prompts
 * follow player rotation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class AccessibilityUiVersion
{
	public bool rotateWithPlayer;

	public List<Transform> uiPosList = new List<Transform>();

	public List<GameObject> uiButtonsToSpawn = new List<GameObject>();
}
