/*
 * Serves as the machine's global state. Its Execute watches for the player's death, and its
 * OnMessage turns G_ACTORSTATE telegrams into state changes, counter updates and commands sent to
 * all monsters. Most state transitions also record the new state in the entity's GameState field,
 * which the CONTINUE case later reads to return to the right state.
 */
using UnityEngine;

public class ActorGame_GlobalState : State<ActorGame>
{
    static ActorGame_GlobalState instance = null;
    /// <summary>
    /// Scratch array that GameContinue refills on every call.
    /// </summary>
    ActorMonsters[] mon;

    public static ActorGame_GlobalState Instance()
    {
        if (instance == null)
        {
            instance = new ActorGame_GlobalState();
        }
        return instance;
    }
    public override void Enter(ActorGame entityType)
    {
        base.Enter(entityType);
    }
    public override void Execute(ActorGame entityType)
    {
        // Once the GAMEOVER telegram has been handled, GameState is GAMEOVER, and this check stops
        // sending the telegram again.
        if (entityType.GameState != G_ACTORSTATE.G_ACTORSTATE_GAMEOVER)
        {
            // A dead player always ends the level as a loss, whatever state is current.
            if (Role.GetRole().RoleHP <= 0)
            {
                entityType.isWin = false;
                MessageDispatcher.Instance().DispatchMessage(0, entityType.ID(), entityType.ID(), (int)G_ACTORSTATE.G_ACTORSTATE_GAMEOVER, entityType, null);
            }
        }
        base.Execute(entityType);
    }
    public override void Exit(ActorGame entityType)
    {
        base.Exit(entityType);
    }
    public override bool OnMessage(ActorGame entityType, Telegram telegram)
    {
        switch (telegram.Msg)
        {
            // Each case stores the new GameState before ChangeState, so the value is already in
            // place during the new state's Enter and Execute.
            case (int)(G_ACTORSTATE.G_ACTORSTATE_START):
                entityType.GameState = G_ACTORSTATE.G_ACTORSTATE_START;
                entityType.GetFSM().ChangeState(ActorGame_StartState.Instance());
                return true;

            case (int)(G_ACTORSTATE.G_ACTORSTATE_GAME):
                entityType.GameState = G_ACTORSTATE.G_ACTORSTATE_GAME;
                entityType.GetFSM().ChangeState(ActorGame_GameState.Instance());
                return true;
            case (int)(G_ACTORSTATE.G_ACTORSTATE_LOADMONSTER):
                entityType.GameState = G_ACTORSTATE.G_ACTORSTATE_LOADMONSTER;
                entityType.GetFSM().ChangeState(ActorGame_LoadMonsterState.Instance());
                return true;
            case (int)(G_ACTORSTATE.G_ACTORSTATE_GAMEOVER):
                entityType.GameState = G_ACTORSTATE.G_ACTORSTATE_GAMEOVER;
                entityType.GetFSM().ChangeState(ActorGame_GameOverState.Instance());
                return true;
            case (int)(G_ACTORSTATE.G_ACTORSTATE_STOP):
                entityType.GetFSM().ChangeState(ActorGame_StopState.Instance());
                return true;
            // Resumes the monsters, then sends the current GameState back to itself so the machine
            // leaves the pause state and re-enters the state it had before; pause leaves GameState
            // unchanged. The start state is never paused, and re-entering it would start the level
            // again, so there Continue (a declined offer) only resumes.
            case (int)(G_ACTORSTATE.G_ACTORSTATE_CONTINUE):
                GameContinue(entityType);
                if (entityType.GameState != G_ACTORSTATE.G_ACTORSTATE_START)
                {
                    MessageDispatcher.Instance().DispatchMessage(0, entityType.ID(), entityType.ID(), (int)entityType.GameState, entityType, null);
                }
                return true;

            
            // The guard stops a repeated TEACHING telegram from re-entering the teaching state.
            // Re-entering would raise TeachingNum again in Enter and skip a tutorial step.
            case (int)(G_ACTORSTATE.G_ACTORSTATE_TEACHING):
                if (entityType.GameState != G_ACTORSTATE.G_ACTORSTATE_TEACHING)
                {
                    entityType.GameState = G_ACTORSTATE.G_ACTORSTATE_TEACHING;
                    entityType.GetFSM().ChangeState(ActorGame_TeachingState.Instance());
                }
                return true;

            // The teaching state runs the next step on its next Execute, because TeachingNum now
            // differs from CurTeachingNum.
            case (int)(G_ACTORSTATE.G_ACTORSTATE_NEXT):
                entityType.TeachingNum++;
                return true;
            case (int)(G_ACTORSTATE.TALK_SKIP):
                entityType.isSkip = true;
                return true;
            // The lifetime count and its achievement check stop at 1100. KillNum, which counts
            // kills in this level, keeps counting.
            case (int)(G_ACTORSTATE.KILLMON):
                if (entityType.AllKillMon < 1100)
                {
                    entityType.AllKillMon++;
                    Achievement.JudgeAchKillMon(entityType.AllKillMon);
                }
                entityType.KillNum++;
                return true;
            // Counted separately from kills. DismWin gives headshots their own score weight.
            case (int)(G_ACTORSTATE.G_ACTORSTATE_MON_HEAD_DIED):
                entityType.HeadshotNum++;
                return true;
            // These three cases pass the work to the entity's methods that act on every monster.
            // They do not change state.
            case (int)(G_ACTORSTATE.G_ACTORSTATE_CLEAR_ALLMON):
                entityType.ClearAllMon();
                return true;
            case (int)(G_ACTORSTATE.G_ACTORSTATE_TOTEACHING):
                entityType.AllMonToTeaching();
                return true;
            case (int)(G_ACTORSTATE.G_ACTORSTATE_CONTINUE_ALLMON):
                entityType.AllMonContinue();
                return true;
        }
        // Any other telegram goes to the base handler.
        return base.OnMessage(entityType, telegram);
    }
    /// <summary>
    /// Public so that the teaching state can resume the player and monsters without going through a
    /// state change.
    /// </summary>
    public void GameContinue(ActorGame entityType)
    {

        // Sends ACTORROLE_STOPSTATE to the player and MSG_TEACHING_HIT to every monster; this is the
        // counterpart of the pause messages sent on entering the stop state.
        MessageDispatcher.Instance().DispatchMessage(0, (int)EActorRole.EActorRole_Game, (int)EActorRole.EActorRole_Role,
            (int)ACTORROLE_STATE.ACTORROLE_STOPSTATE, entityType, null);
        //怪物速度回归
        mon = entityType.MonsterFather.GetComponentsInChildren<ActorMonsters>();

        for (int i = 0; i < mon.Length; i++)
        {
            MessageDispatcher.Instance().DispatchMessage(0, (int)EActorRole.EActorRole_Game, mon[i].ID, (int)MESSAGE_TYPE.MSG_TEACHING_HIT, entityType, null);
        }
    }
}
