/*
 * Pause state. Enter freezes the player and every monster and holds back a pending delayed batch.
 * Execute sends the stop message to all monsters again whenever their count differs from the count
 * taken at Enter. Exit spawns the held-back batch at once. The state is left when the global state
 * handles a CONTINUE telegram.
 */
using UnityEngine;
/// <summary>
/// 游戏暂停
/// </summary>
public class ActorGame_StopState : State<ActorGame>
{
    ActorMonsters[] mon;
    static ActorGame_StopState instance = null;

    /// <summary>
    /// Set only in Enter. Execute compares it with the current monster count on every frame.
    /// </summary>
    int monlength;
    bool isCycleLoadMon;
    public static ActorGame_StopState Instance()
    {
        if (instance == null)
        {
            instance = new ActorGame_StopState();
        }
        return instance;
    }
    public override void Enter(ActorGame entityType)
    {
        // Pause sends the stop message to the player and MSG_ACTOR_STOP to each monster, and records
        // whether a delayed wave was pending.
        MessageDispatcher.Instance().DispatchMessage(0, (int)EActorRole.EActorRole_Game, (int)EActorRole.EActorRole_Role, (int)(G_ACTORSTATE.G_ACTORSTATE_STOP), entityType, null);
        mon = entityType.MonsterFather.GetComponentsInChildren<ActorMonsters>();
        monlength = mon.Length;
        for (int i = 0; i < mon.Length; i++)
        {
            MessageDispatcher.Instance().DispatchMessage(0, (int)EActorRole.EActorRole_Game, mon[i].ID, (int)MESSAGE_TYPE.MSG_ACTOR_STOP, entityType, null);
        }
        // The pending spawn is cancelled so its 5-second delay cannot run out during the pause.
        // The flag remembers it for Exit.
        isCycleLoadMon = entityType.IsInvoking("CycleLoadMon");
        if (isCycleLoadMon)
        {
            entityType.CancelInvoke("CycleLoadMon");
        }

        base.Enter(entityType);
    }
    public override void Execute(ActorGame entityType)
    {
        mon = entityType.MonsterFather.GetComponentsInChildren<ActorMonsters>();
        if (monlength != mon.Length)
        {
            for (int i = 0; i < mon.Length; i++)
            {
                MessageDispatcher.Instance().DispatchMessage(0, (int)EActorRole.EActorRole_Game, mon[i].ID, (int)MESSAGE_TYPE.MSG_ACTOR_STOP, entityType, null);
            }
        }
        base.Execute(entityType);
    }
    public override void Exit(ActorGame entityType)
    {
        // On resume, the held-back batch spawns right away instead of being scheduled again. The
        // grenade tutorial prompt is sent here too, as the load state does.
        if (isCycleLoadMon)
        {
            isCycleLoadMon = false;
            entityType.CycleLoadMon();
            if (Player.GetPlayer().isTeachingGrenade)
            {
                MessageDispatcher.Instance().DispatchMessage(0, entityType.ID(), (int)EActorRole.EActorRole_Teaching,
                     (int)T_ACTORSTATE.T_ACTORSTATE_GRENADE, entityType, null);
            }
        }
        base.Exit(entityType);
    }

    public override bool OnMessage(ActorGame entityType, Telegram telegram)
    {
        return base.OnMessage(entityType, telegram);
    }
}
