using UnityEngine;

/// <summary>
/// One shot at the player (entity 2), then on to the next firing point.
/// </summary>
public class ActorMonsters_FireState : State<ActorMonsters>
{
    private static ActorMonsters_FireState instance;
    public ActorMonsters_FireState() { }
    public static ActorMonsters_FireState Instance()
    {
        if (instance == null)
        {
            instance = new ActorMonsters_FireState();
        }

        return instance;
    }

    public override void Enter(ActorMonsters entityType)
    {
        entityType.M_Random(0);
        entityType.anim.Play(entityType.transform.name + "_Fire" + (entityType.FireType + 1));
        // Moves on once the shot has played; a pause, or the lesson the hit may open, cancels it.
        entityType.Invoke("M_MoveMes", 0.5f);
        MessageDispatcher.Instance().DispatchMessage(0.0f, entityType.ID, (int)EActorRole.EActorRole_Role, (int)G_TELEGRAMTYPE.G_TELEGRAMTYPE_HP_DESS, entityType, entityType.mon.M_Damage);
        MusicManager.Instance.PlaySpe("Npc_Fire");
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
