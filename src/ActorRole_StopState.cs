/*
 * A shared singleton player state that only calls through to the base class. While it is current,
 * the role takes no per-frame action of its own and leaves messages to the base handling.
 */
using UnityEngine;

public class ActorRole_StopState : State<ActorRole>
{

    private static ActorRole_StopState instance;
    public ActorRole_StopState() { }
    public static ActorRole_StopState Instance()
    {
        if (instance == null)
        {
            instance = new ActorRole_StopState();
        }
        return instance;
    }

    public override void Enter(ActorRole entityType)
    {
        base.Enter(entityType);
    }

    public override void Execute(ActorRole entityType)
    {
        base.Execute(entityType);
    }

    public override void Exit(ActorRole entityType)
    {
        base.Exit(entityType);
    }

    /// <summary>
    /// Messages are left to the base State handling.
    /// </summary>
    public override bool OnMessage(ActorRole entityType, Telegram telegram)
    {
        return base.OnMessage(entityType, telegram);
    }

}
