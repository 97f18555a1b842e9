using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level-select entry whose timer labels copy the name label's font, so they follow any font swap
/// for a language.
/// </summary>
public class LevelSelectScript : MonoBehaviour
{
	// Token: 0x02000C39 RID: 3129
	private void Update()
	{
		// Checked every frame because the name font can change after Start. Copying only on a
		// mismatch avoids redundant assignments.
		if (this.levelTimerText.font != this.levelNameText.font)
		{
			this.levelTimerText.font = this.levelNameText.font;
			if (this.levelParTimerText != null)
			{
				this.levelParTimerText.font = this.levelNameText.font;
			}
		}
	}

	// Token: 0x04003090 RID: 12432
	public Image levelImage;

	// Token: 0x04003092 RID: 12434
	public TextMeshProUGUI levelNameText;

	// Token: 0x04003094 RID: 12436
	public TextMeshProUGUI levelTimerText;

	// Token: 0x04003096 RID: 12438
	public TextMeshProUGUI levelParTimerText;

	// Token: 0x04003098 RID: 12440
	public TextMeshProUGUI queueText;

	// Token: 0x04003099 RID: 12441
	public string pathToCustomLevel;

	// Token: 0x0400309A RID: 12442
	public Transform queueBox;
}
