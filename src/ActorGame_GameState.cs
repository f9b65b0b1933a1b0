/*
 * Runs while the level is in play. Every frame it gathers the live Monster components under
 * MonsterFather. When none are left and no delayed batch is pending, it chooses between the next
 * batch, the next level and victory. It changes state only through telegrams, which the global
 * state turns into transitions.
 */
using UnityEngine;

public class ActorGame_GameState : State<ActorGame>
{
    /// <summary>
    /// A single instance is shared by every ActorGame that uses this state.
    /// </summary>
    static ActorGame_GameState instance = null;
    public Monster[] mon;

    public static ActorGame_GameState Instance()
    {
        if (instance == null)
        {
            instance = new ActorGame_GameState();
        }
        return instance;
    }
    public override void Enter(ActorGame entityType)
    {
        base.Enter(entityType);
    }
    public override void Execute(ActorGame entityType)
    {
        //判断怪物是否全部死亡
        mon = entityType.MonsterFather.GetComponentsInChildren<Monster>();

        // All three conditions must hold: no monsters remain, every batch has spawned (with 3
        // batches the counter has reached 3), and no delayed spawn is waiting.
        if (mon.Length <= 0 &&
            (GameInfor.GetGameInfor().Game_CurrentBatchNum) == GameInfor.GetGameInfor().Game_Monster[GameInfor.GetGameInfor().Game_LevelID].Length
            && !entityType.isWaitLoadMon)
        {
            if (GlobeLoadData.GameMode == MODE.MODE_BEING)
            {
                // In MODE_BEING the run carries on through levels up to ModeUp. The level ID
                // rises, that level's NPCs are loaded, the batch counter is reset, and the first
                // batch spawns at once without the ready panels.
                if (GameInfor.GetGameInfor().Game_LevelID < GameInfor.gameInfor.ModeUp)
                {
                    GameInfor.GetGameInfor().Game_LevelID += 1;
                    entityType.easy2d.LoadNpc(GameInfor.GetGameInfor().Game_MonsterName);
                    GameInfor.GetGameInfor().Game_CurrentBatchNum = 0;
                    entityType.CycleLoadMon();
                }
                else
                {
                    entityType.isWin = true;
                    MessageDispatcher.Instance().DispatchMessage(0, entityType.ID(), entityType.ID(), (int)G_ACTORSTATE.G_ACTORSTATE_GAMEOVER, entityType, null);
                }
            }
            else
            {
                entityType.isWin = true;
                MessageDispatcher.Instance().DispatchMessage(0, entityType.ID(), entityType.ID(), (int)G_ACTORSTATE.G_ACTORSTATE_GAMEOVER, entityType, null);
            }

        }
        else if (mon.Length <= 0 && !entityType.isWaitLoadMon)
        {
            MessageDispatcher.Instance().DispatchMessage(0, entityType.ID(), entityType.ID(), (int)G_ACTORSTATE.G_ACTORSTATE_LOADMONSTER, entityType, null);

        }


        base.Execute(entityType);
    }
    public override void Exit(ActorGame entityType)
    {
        base.Exit(entityType);
    }
    public override bool OnMessage(ActorGame entityType, Telegram telegram)
    {

        return base.OnMessage(entityType, telegram);
    }
}
