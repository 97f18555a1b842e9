/*
 * Base for undoable editor actions: Do applies, Undo reverses, and ToString names the action in
 * the undo list.
 */
using UnityEngine;

public abstract class Command
{
    public abstract void Do();
    public abstract void Undo();
    public abstract override string ToString();
}
