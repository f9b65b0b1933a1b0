using UnityEngine;

/// <summary>
/// Walks to a random firing point of the monster's birth point; there it waits to fire, while a
/// barrel leaves the field instead.
/// </summary>
public class ActorMonsters_MoveState : State<ActorMonsters>
{
    private static ActorMonsters_MoveState instance;
    public ActorMonsters_MoveState() { }
    public static ActorMonsters_MoveState Instance()
    {
        if (instance == null)
        {
            instance = new ActorMonsters_MoveState();
        }

        return instance;
    }

    public override void Enter(ActorMonsters entityType)
    {
        entityType.M_Random(1);
        entityType.M_Random(3);
        entityType.isGetTo = false;
        entityType.anim.Play(entityType.transform.name + "_Walk" + entityType.MoveType);
        entityType.PlayGoMusic();
        base.Enter(entityType);
    }

    public override void Execute(ActorMonsters entityType)
    {
        if (entityType.M_Move(entityType.mon.firePoint[entityType.FirePointIndex].transform))
        {
            if (entityType.mon.M_Type == M_TYPE.M_TYPE_BARREL)
            {
                // A barrel at the end of its conveyor is gone, not killed.
                if (!entityType.mon.isRepeat)
                {
                    GameInfor.GetGameInfor().Game_MonsterNum--;
                }
                entityType.Died();
            }
            else
            {
                entityType.isGetTo = true;
                MessageDispatcher.Instance().DispatchMessage(0.0f, entityType.ID, entityType.ID, (int)MESSAGE_TYPE.MSG_MONSTER_FIREWAIT, entityType, null);
            }
        }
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
