/*
 * Stores one level's settings as serialized fields of a ScriptableObject asset and has no logic of
 * its own. nextLevel refers to another LevelHolder, so assets can be linked one after another.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelHolder : ScriptableObject
{
	public int levelId;

	public TextAsset myLevelAsset;

	public LevelHolder nextLevel;

	public Sprite levelImage;

	public string levelName;

	public string overrideAuthor;

	public List<float> ttMedalTimes = new List<float>();

	public float parTime;

	public float bottomRespawnPoint;

	public bool saveLongLevel;

	public bool skipShowLevelName;

	public string cutsceneBeforeName;

	public string cutsceneAfterName;

	public bool cutsceneAfterLevel;

	public bool cutsceneBeforeLevel;

	public Item itemToUnlock;

	public int unlockLevelIfIdIsCompleted;

	public bool alwaysUnlocked;

	public bool ignoreSave;

	public bool timeTrialLevel;
}
