/*
 * An undoable move that sets the world position to newPosition on Do and to oldPosition on Undo.
 * Note that the constructor takes the new position before the old one.
 */
using UnityEngine;

public class MoveCommand : Command
{
    private GameObject instance;
    private Vector3 newPosition;
    private Vector3 oldPosition;

    public MoveCommand(GameObject instance, Vector3 newPosition, Vector3 oldPosition)
    {
        this.instance = instance;
        this.newPosition = newPosition;
        this.oldPosition = oldPosition;
    }

    public override void Do()
    {
        instance.transform.position = newPosition;
    }

    public override void Undo()
    {
        instance.transform.position = oldPosition;
    }

    public override string ToString()
    {
        return "Move Command";
    }
}
