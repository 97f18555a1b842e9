/*
 * Draws the undo history as an on-screen list on each GUI pass. Done steps are white, and undone
 * steps that redo can replay are gray.
 */
using System.Collections.Generic;
using UnityEngine;

public class UndoDebugger : MonoBehaviour
{
    GUIStyle style;

    void Awake()
    {
        style = new GUIStyle();
        style.normal.textColor = Color.white;
    }

    void OnGUI()
    {
        GUILayout.BeginVertical();

        List<Command> cmds = UndoManager.GetCommands();
        int curIndex = UndoManager.GetCurrentIndex();

        for (int i = 0; i < cmds.Count; i++)
        {
            Command cmd = cmds[i];
            // curIndex is -1 when nothing is done, so every entry shows gray.
            style.normal.textColor = i <= curIndex ? Color.white : Color.gray;
            GUILayout.Label(cmd.ToString(), style);
        }

        GUILayout.EndVertical();
    }
}
