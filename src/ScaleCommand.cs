/*
 * An undoable change to a GameObject's localScale. Do applies the new scale and Undo restores the
 * old one, both captured at construction.
 */
using UnityEngine;

public class ScaleCommand : Command
{
    private GameObject instance;
    private Vector3 newScale;
    private Vector3 oldScale;

    public ScaleCommand(GameObject instance, Vector3 newScale, Vector3 oldScale)
    {
        this.instance = instance;
        this.newScale = newScale;
        this.oldScale = oldScale;
    }

    public override void Do()
    {
        instance.transform.localScale = newScale;
    }

    public override void Undo()
    {
        instance.transform.localScale = oldScale;
    }

    public override string ToString()
    {
        return "Scale Command";
    }
}
