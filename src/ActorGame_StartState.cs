/*
 * Entered when play starts. It resets this level's counters, loads the level's monster types,
 * records the start time and begins the Ready, Go and spawn sequence through Invoke. On level 1 it
 * also sets isloop, so batches repeat.
 */
using UnityEngine;

public class ActorGame_StartState : State<ActorGame>
{
    static ActorGame_StartState instance = null;
    public static ActorGame_StartState Instance()
    {
        if (instance == null)
        {
            instance = new ActorGame_StartState();
        }
        return instance;
    }
    public override void Enter(ActorGame entityType)
    {
        if (GameInfor.GetGameInfor().Game_LevelID == 1)
        {
            entityType.isloop = true;
        }
        // Seeds the lifetime kill count from the player record, so the 1100 cap in the global
        // state applies to the total.
        entityType.AllKillMon = Player.GetPlayer().AllKillMon;
        entityType.easy2d.LoadNpc(GameInfor.GetGameInfor().Game_MonsterName);
        entityType.KillNum = 0;
        entityType.HeadshotNum = 0;
        // Truncated to whole seconds. DismWin measures the time played from this value.
        entityType.GameTime = (int)Time.time;

        entityType.WarnUIManager.BringIn("ReadyPanel");
        entityType.Invoke("DismReady", 1.5f);


        base.Enter(entityType);
    }
    public override void Execute(ActorGame entityType)
    {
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
