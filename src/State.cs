using UnityEngine;

/// <summary>
/// One state of an actor's state machine; the states are shared singletons, so the actor is passed in.
/// </summary>
public class State<T>
{
    public virtual void Enter(T entityType)
    {
    }

    public virtual void Execute(T entityType)
    {
    }

    public virtual void Exit(T entityType)
    {
    }

    // false: not handled here.
    public virtual bool OnMessage(T entityType, Telegram telegram)
    {
        return false;
    }
}
