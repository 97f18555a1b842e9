/*
 * ScriptableObject data holding a list of LevelHolder entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoryHolder : ScriptableObject
{
    public List<LevelHolder> lvlHolders = new List<LevelHolder>();
}
