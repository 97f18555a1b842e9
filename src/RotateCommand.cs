/*
 * An undoable rotation that sets the world rotation to newRotation on Do and back to oldRotation
 * on Undo. Both values are fixed when the command is built, so repeated Do calls always land on
 * the same rotation.
 */
using UnityEngine;

public class RotateCommand : Command
{
    private GameObject instance;
    private Quaternion newRotation;
    private Quaternion oldRotation;

    public RotateCommand(GameObject instance, Quaternion newRotation, Quaternion oldRotation)
    {
        this.instance = instance;
        this.newRotation = newRotation;
        this.oldRotation = oldRotation;
    }

    public override void Do()
    {
        instance.transform.rotation = newRotation;
    }

    public override void Undo()
    {
        instance.transform.rotation = oldRotation;
    }

    public override string ToString()
    {
        return "Rotate Command";
    }
}
