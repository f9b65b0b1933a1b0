using UnityEngine;

/// <summary>
/// Paused (the pause menu, a tutorial step or a flash grenade): holds still with its pending shot
/// and move cancelled until message 8 (MSG_TEACHING_HIT) sends it back to its MonsterState; one
/// stopped in its shot resumes by moving on, not by shooting again.
/// </summary>
public class ActorMonsters_StopState : State<ActorMonsters>
{
    private static ActorMonsters_StopState instance;
    public ActorMonsters_StopState() { }
    public static ActorMonsters_StopState Instance()
    {
        if (instance == null)
        {
            instance = new ActorMonsters_StopState();
        }

        return instance;
    }

    public override void Enter(ActorMonsters entityType)
    {
        entityType.CancelInvoke("M_Fire");
        entityType.CancelInvoke("M_MoveMes");
        if (entityType.MonsterState == M_ACTORSTATE.M_ACTORSTATE_FIRE)
        {
            entityType.MonsterState = M_ACTORSTATE.M_ACTORSTATE_MOVE;
        }
        // Teaching targets have no animation.
        if (entityType.anim != null)
        {
            entityType.anim.Play(entityType.transform.name + "_Stay1");
        }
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
