/*
 * Base for states of an entity T, with hooks for entering, each tick, exiting and messages;
 * OnMessage returns true by default.
 */
using UnityEngine;
using DG;
using DG.Tweening;

public class State<T>
{
    public virtual void IntoState(T entity)
    {
    }

    public virtual void Execute(T entity)
    {
    }
    public virtual void Exit(T entity)
    {
    }
    public virtual bool OnMessage(T entity)
    {
        return true;
    }
}
