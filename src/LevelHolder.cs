using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Asset with the data for one level. nextLevel links levels into a chain, and ttMedalTimes holds
/// time-trial thresholds, one for each medal.
/// </summary>
public class LevelHolder : ScriptableObject
{
	// Token: 0x04002E7A RID: 11898
	public int levelId;

	// Token: 0x04002E7B RID: 11899
	public TextAsset myLevelAsset;

	// Token: 0x04002E7C RID: 11900
	public LevelHolder nextLevel;

	// Token: 0x04002E7D RID: 11901
	public Sprite levelImage;

	// Token: 0x04002E7E RID: 11902
	public string levelName;

	// Token: 0x04002E7F RID: 11903
	public string overrideAuthor;

	// Token: 0x04002E80 RID: 11904
	public List<float> ttMedalTimes = new List<float>();

	// Token: 0x04002E81 RID: 11905
	public float parTime;

	// Token: 0x04002E82 RID: 11906
	public float bottomRespawnPoint;

	// Token: 0x04002E83 RID: 11907
	public bool saveLongLevel;

	// Token: 0x04002E84 RID: 11908
	public bool skipShowLevelName;

	// Token: 0x04002E85 RID: 11909
	public string cutsceneBeforeName;

	// Token: 0x04002E86 RID: 11910
	public string cutsceneAfterName;

	// Token: 0x04002E87 RID: 11911
	public bool curtsceneAfterLevel;

	// Token: 0x04002E88 RID: 11912
	public bool cutsceneBeforeLevel;

	// Token: 0x04002E89 RID: 11913
	public Item itemToUnlock;

	// Token: 0x04002E8A RID: 11914
	public int unlockLevelIfIdIsCompleted;

	// Token: 0x04002E8B RID: 11915
	public bool alwaysUnlocked;

	// Token: 0x04002E8C RID: 11916
	public bool ignoreSave;

	// Token: 0x04002E8D RID: 11917
	public bool timeTrialLevel;
}
