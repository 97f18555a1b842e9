/*
 * Holds the widgets of a level select entry. Each frame it copies the level name's font onto the
 * timer labels whenever the fonts differ.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectScript : MonoBehaviour
{
	private void Update()
	{
		if (levelTimerText.font != levelNameText.font)
		{
			levelTimerText.font = levelNameText.font;
			// The par timer label is optional; a null one is skipped.
			if (levelParTimerText != null)
			{
				levelParTimerText.font = levelNameText.font;
			}
		}
	}

	public Image levelImage;

	public TextMeshProUGUI levelNameText;

	public TextMeshProUGUI levelTimerText;

	public TextMeshProUGUI levelParTimerText;

	public TextMeshProUGUI queueText;

	public string pathToCustomLevel;

	public Transform queueBox;
}
