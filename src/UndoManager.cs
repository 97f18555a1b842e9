/*
 * A global linear undo history. commands holds every recorded step, and nextCommandIndex splits
 * it: entries before the index are done, and entries from it onward are undone and available to
 * redo. Adding a command drops the redo tail, runs the command, and caps the history at 1000
 * entries.
 */
using System.Collections.Generic;
using UnityEngine;

public static class UndoManager
{
    const int maxCommands = 1000;

    static List<Command> commands = new List<Command>();
    static int nextCommandIndex = 0;
    
    public static void ResetCommands()
    {
        commands.Clear();
        nextCommandIndex = 0;
    }

    public static void AddAndRunCommand(Command cmd)
    {
        // A new command added after undos discards the redo tail. With 5 commands and index 3,
        // entries 3 and 4 are removed.
        if (nextCommandIndex < commands.Count)
        {
            commands.RemoveRange(nextCommandIndex, commands.Count - nextCommandIndex);
        }

        commands.Add(cmd);
        nextCommandIndex = commands.Count;

        cmd.Do();

        Debug.Log(string.Format("UndoManager.AddAndRunCommand(). Can undo {0} steps.", commands.Count));

        // The cap is applied after Do. Dropping the oldest entry shifts every index down by one,
        // so the split index moves with it.
        if(commands.Count > maxCommands)
        {
            commands.RemoveAt(0);
            nextCommandIndex--;
        }
    }

    public static List<Command> GetCommands()
    {
        return commands;
    }

    public static int GetCurrentIndex()
    {
        // Returns the index of the last done command, or -1 when nothing is done.
        return nextCommandIndex - 1;
    }

    public static void Redo()
    {
        if (nextCommandIndex < commands.Count)
        {
            Debug.Log("REDO");
            commands[nextCommandIndex].Do();
            nextCommandIndex++;
        }
        else
        {
            Debug.Log("Out of redo");
        }
    }

    public static void Undo()
    {
        if (nextCommandIndex >= 1)
        {
            Debug.Log("UNDO");
            nextCommandIndex--;
            commands[nextCommandIndex].Undo();
        }
        else
        {
            Debug.Log("No more undo");
        }
    }
}
