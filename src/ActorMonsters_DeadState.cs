using UnityEngine;

/// <summary>
/// Dying: one fewer monster left, the score for a kill, then the monster is removed.
/// </summary>
public class ActorMonsters_DeadState : State<ActorMonsters>
{
    private static ActorMonsters_DeadState instance;
    public ActorMonsters_DeadState() { }
    public static ActorMonsters_DeadState Instance()
    {
        if (instance == null)
        {
            instance = new ActorMonsters_DeadState();
        }

        return instance;
    }

    public override void Enter(ActorMonsters entityType)
    {
        // MonsterState is already DEAD only when a pause's resume re-sends the dying message: that
        // death is counted and its removal still pending.
        if (entityType.MonsterState == M_ACTORSTATE.M_ACTORSTATE_DEAD)
        {
            return;
        }
        entityType.CancelInvoke();
        if (entityType.anim != null)
        {
            entityType.anim.Play(entityType.transform.name + "_Dead");
        }
        if (!entityType.mon.isRepeat)
        {
            GameInfor.GetGameInfor().Game_MonsterNum--;
        }
        // Killed, not timed out (teaching targets also die after a while).
        if (entityType.mon.M_HP <= 0)
        {
            MessageDispatcher.Instance().DispatchMessage(0.0f, entityType.ID, (int)EActorRole.EActorRole_Role, (int)G_TELEGRAMTYPE.G_TELEGRAMTYPE_INTEGRAL_ADD, entityType, 300 + (entityType.IsHeadShot ? 60 : 0));
        }
        // Leaves time for the death animation.
        entityType.Invoke("Died", 0.5f);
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
