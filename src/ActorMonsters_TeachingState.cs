using UnityEngine;

/// <summary>
/// Waits through an in-battle lesson: holds still with its pending shot cancelled until message 8
/// (MSG_TEACHING_HIT) sends it back to its MonsterState.
/// </summary>
public class ActorMonsters_TeachingState : State<ActorMonsters>
{
    private static ActorMonsters_TeachingState instance;
    public ActorMonsters_TeachingState() { }
    public static ActorMonsters_TeachingState Instance()
    {
        if (instance == null)
        {
            instance = new ActorMonsters_TeachingState();
        }

        return instance;
    }

    public override void Enter(ActorMonsters entityType)
    {
        entityType.CancelInvoke("M_Fire");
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
