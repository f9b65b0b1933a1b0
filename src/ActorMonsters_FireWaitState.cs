/*
 * Holds a monster at its firing point in an idle pose and schedules its shot. The shared instance
 * keeps no data of its own, so the pending shot lives on the monster as an Invoke.
 */
using UnityEngine;

/// <summary>
/// At a firing point: stands and fires after M_FireSpeed seconds.
/// </summary>
public class ActorMonsters_FireWaitState : State<ActorMonsters>
{
    private static ActorMonsters_FireWaitState instance;
    public ActorMonsters_FireWaitState() { }
    public static ActorMonsters_FireWaitState Instance()
    {
        if (instance == null)
        {
            instance = new ActorMonsters_FireWaitState();
        }

        return instance;
    }

    public override void Enter(ActorMonsters entityType)
    {
        entityType.M_Random(2);
        // IdleType is read right after M_Random(2). The +1 maps it onto names that start at
        // _Stay1, so 0 plays name_Stay1.
        entityType.anim.Play(entityType.transform.name + "_Stay" + (entityType.IdleType + 1));
        // The stop state cancels "M_Fire" by this same name. A rename here would leave paused
        // monsters still firing.
        entityType.Invoke("M_Fire", entityType.mon.M_FireSpeed);
        base.Enter(entityType);
    }

    public override void Execute(ActorMonsters entityType)
    {
        base.Execute(entityType);
    }

    public override void Exit(ActorMonsters entityType)
    {
        base.Exit(entityType);
    }

    public override bool OnMessage(ActorMonsters entityType, Telegram telegram)
    {
        return base.OnMessage(entityType, telegram);
    }
}
