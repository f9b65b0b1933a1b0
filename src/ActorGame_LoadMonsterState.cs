/*
 * Spawns the next batch of monsters. For the level's last batch, it shows the warning group, plays
 * the alarm, sets isWaitLoadMon and schedules CycleLoadMon in 5 seconds. For any other batch, it
 * spawns at once and sends GAME. Execute returns to the game state as soon as GroupDikuan reports
 * that its flash is not running. Exit cancels a pending spawn if the flash is still running.
 */
using UnityEngine;

public class ActorGame_LoadMonsterState : State<ActorGame>
{
    static ActorGame_LoadMonsterState instance = null;
    public static ActorGame_LoadMonsterState Instance()
    {
        if (instance == null)
        {
            instance = new ActorGame_LoadMonsterState();
        }
        return instance;
    }
    public override void Enter(ActorGame entityType)
    {
        // True when the batch about to spawn is the last one. For example, with 4 batches the
        // counter is 3.
        if ((GameInfor.GetGameInfor().Game_CurrentBatchNum + 1) == GameInfor.GetGameInfor().Game_Monster[GameInfor.GetGameInfor().Game_LevelID].Length)
        {
            // Brings the warning group into view at y 0. Execute and Exit move it back to y -500.
            entityType.GroupMonster.transform.position = new Vector3(0, 0, -80);
            MusicManager.Instance.PlaySpe("警报");
            WordFlash[] flashes = entityType.GroupMonster.GetComponentsInChildren<WordFlash>();
            for (int i = 0; i < flashes.Length; i++)
            {
                flashes[i].begin();
            }
            entityType.isWaitLoadMon = true;
            // The delayed CycleLoadMon advances the batch counter whatever isloop says, and it
            // clears isWaitLoadMon.
            entityType.Invoke("CycleLoadMon", 5f);
        }
        else
        {


            // Spawns in the same way as CycleLoadMon, with indices continuing two past the last
            // monster.
            int start = GameInfor.GetGameInfor().Game_CurrentMonsterNum + 2;
            Debug.Log("数组越界错误 ： " + GameInfor.GetGameInfor().Game_LevelID + " : " + GameInfor.GetGameInfor().Game_CurrentBatchNum);
            int end = start + GameInfor.GetGameInfor().Game_Monster[GameInfor.GetGameInfor().Game_LevelID][GameInfor.GetGameInfor().Game_CurrentBatchNum];
            int[] bpoint;
            bpoint = GameInfor.GetNotRepeatedInt(GameInfor.GetGameInfor().Game_Monster[GameInfor.GetGameInfor().Game_LevelID][GameInfor.GetGameInfor().Game_CurrentBatchNum], entityType.easy2d.BirthPoint.Length);
            for (int i = start; i < end; i++)
            {
                GameInfor.GetGameInfor().Game_CurrentMonsterNum = i;
                entityType.easy2d.InstantiateNpc0(i, bpoint[i - start], GameInfor.GetGameInfor().Game_Difficulty);
            }
            // On the looping level the counter stays put, so the same batch is spawned each time
            // the field is cleared.
            if (!entityType.isloop)
            {
                GameInfor.GetGameInfor().Game_CurrentBatchNum++;
            }
            //---加载完怪物后 切会游戏状态
            MessageDispatcher.Instance().DispatchMessage(0, entityType.ID(), entityType.ID(), (int)G_ACTORSTATE.G_ACTORSTATE_GAME, entityType, null);
            //---消息发送
        }

        base.Enter(entityType);
    }
    public override void Execute(ActorGame entityType)
    {
        // Waits for the GroupDikuan flash to end, then hides the warning group. It switches state
        // directly, setting GameState and calling ChangeState without a telegram.
        if (!entityType.GroupDikuan.isBegin)
        {
            entityType.GroupMonster.transform.position = new Vector3(0, -500, -80);
            if (Player.GetPlayer().isTeachingGrenade)
            {
                MessageDispatcher.Instance().DispatchMessage(0, entityType.ID(), (int)EActorRole.EActorRole_Teaching, (int)T_ACTORSTATE.T_ACTORSTATE_GRENADE,
                   entityType, null);
            }


            entityType.GameState = G_ACTORSTATE.G_ACTORSTATE_GAME;
            entityType.GetFSM().ChangeState(ActorGame_GameState.Instance());
            
        }
        base.Execute(entityType);
    }
    public override void Exit(ActorGame entityType)
    {
        // If the state is left while the flash is still running, the warning is hidden and the
        // scheduled spawn is cancelled.
        if (entityType.GroupDikuan.isBegin)
        {
            entityType.GroupMonster.transform.position = new Vector3(0, -500, -80);
            entityType.CancelInvoke("CycleLoadMon");
        }

        base.Exit(entityType);
    }
    public override bool OnMessage(ActorGame entityType, Telegram telegram)
    {
        return base.OnMessage(entityType, telegram);
    }
}
