/*
 * Bundles several commands into one undo step: Do runs them in array order, and Undo reverses them
 * from last to first.
 */
using System.Linq;
using UnityEngine;

public class GroupCommand : Command
{
    public Command[] commands;

    public GroupCommand(params Command[] commands)
    {
        this.commands = commands;
    }

    public override void Do()
    {
        foreach (var cmd in commands)
        {
            cmd.Do();
        }
    }

    public override void Undo()
    {
        // Reverse order means each command is undone against the state it left behind.
        for (int i = commands.Length - 1; i >= 0; i--)
        {
            commands[i].Undo();
        }
    }

    public override string ToString()
    {
        // For example, two moves give "Group Command (2)" followed by one tab-indented line per
        // child.
        return string.Format("Group Command ({0})\n\t{1}", commands.Length, string.Join("\n\t", commands.Select(x => x.ToString()).ToArray()));
    }
}
