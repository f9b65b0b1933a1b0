/*
 * A shared singleton installed as the global state of every ActorMonsters, so it keeps no
 * per-enemy data; all state lives on the entity passed in. Execute watches for HP reaching zero
 * and starts the death sequence once per enemy. OnMessage turns each monster message into a state
 * change and keeps MonsterState in step with the new state.
 */
using UnityEngine;

public class ActorMonsters_GlobalState : State<ActorMonsters>
{

    static ActorMonsters_GlobalState instance;
    public ActorMonsters_GlobalState() { }
    public static ActorMonsters_GlobalState Instance() {
        if (instance == null) {
            instance = new ActorMonsters_GlobalState();
        }

        return instance;
    }

    public override void Enter(ActorMonsters entityType)
    {
        base.Enter(entityType);
    }

    public override void Execute(ActorMonsters entityType)
    {
        // The game actor is looked up by its role ID on every tick.
        ActorGame actorGame = (ActorGame)EntityManager.Instance().GetEntityFromID((int)EActorRole.EActorRole_Game);

        // isDying makes the death handling below run only once per enemy.
        if (entityType.mon.M_HP <= 0 && !entityType.isDying)
        {
            // Order of the death sequence: notify the game, stop everything on level 1, count the
            // hit, send the dying message to itself, then let a teaching monster stop the game.
            entityType.isDying = true;
            MessageDispatcher.Instance().DispatchMessage(0.0f, entityType.ID, (int)EActorRole.EActorRole_Game, (int)MESSAGE_TYPE.MSG_MONSTER_DIEED, entityType, null);



            // On level 1, the first kill while isloop is set clears isloop, so this block runs
            // once. Unless isSkip is set, it sends STOP to every ActorMonsters under MonsterFather
            // and then to the game actor.
            if (GameInfor.GetGameInfor().Game_LevelID == 1 && actorGame.isloop)
            {
                actorGame.isloop = false;
                if (!actorGame.isSkip)
                {

                    ActorMonsters[] aMs_Temp = actorGame.MonsterFather.GetComponentsInChildren<ActorMonsters>();

                    for (int i = 0; i < aMs_Temp.Length; i++)
                    {
                        MessageDispatcher.Instance().DispatchMessage(0.0f, (int)EActorRole.EActorRole_Game, aMs_Temp[i].ID, (int)MESSAGE_TYPE.MSG_ACTOR_STOP, entityType, null);
                    }

                    MessageDispatcher.Instance().DispatchMessage(0.0f, entityType.ID, (int)EActorRole.EActorRole_Game, (int)MESSAGE_TYPE.MSG_ACTOR_STOP, entityType, null);
                }
            }

            actorGame.HitMonNum++;

            // Sent after isDying is set, which the dying branch of OnMessage requires.
            MessageDispatcher.Instance().DispatchMessage(0.0f, entityType.ID, entityType.ID, (int)MESSAGE_TYPE.MSG_MONSTER_DIEING, entityType, null);
            
            // A teaching monster whose ID is 2 also stops the game on death, unless isSkip is set.
            if (entityType.mon.M_Type == M_TYPE.M_TYPE_TEACHING && entityType.ID - 2 == 0)
            {
                if (!actorGame.isSkip)
                    MessageDispatcher.Instance().DispatchMessage(0.0f, entityType.ID, (int)EActorRole.EActorRole_Game, (int)MESSAGE_TYPE.MSG_ACTOR_STOP, entityType, null);
            }
        }

        base.Execute(entityType);
    }

    public override void Exit(ActorMonsters entityType)
    {
        base.Exit(entityType);
    }

    /// <summary>
    /// Every branch returns true, and so does the fall-through at the end, so every telegram is
    /// reported as handled.
    /// </summary>
    public override bool OnMessage(ActorMonsters entityType, Telegram telegram)
    {
        // The move, fire, fire-wait, attack and teaching messages are ignored once isDying is set.
        if (telegram.Msg == (int)MESSAGE_TYPE.MSG_MONSTER_MOVE && !entityType.isDying)
        {
            
                entityType.GetFSM().ChangeState(ActorMonsters_MoveState.Instance());
                entityType.MonsterState = M_ACTORSTATE.M_ACTORSTATE_MOVE;
            
            return true;
        }
        if (telegram.Msg == (int)MESSAGE_TYPE.MSG_MONSTER_FIRE && !entityType.isDying)
        {
            
                entityType.GetFSM().ChangeState(ActorMonsters_FireState.Instance());
                entityType.MonsterState = M_ACTORSTATE.M_ACTORSTATE_FIRE;
            
            
            return true;
        }
        if (telegram.Msg == (int)MESSAGE_TYPE.MSG_MONSTER_FIREWAIT && !entityType.isDying)
        {
            entityType.GetFSM().ChangeState(ActorMonsters_FireWaitState.Instance());
            entityType.MonsterState = M_ACTORSTATE.M_ACTORSTATE_FIREWAIT;
            // After the change, so the fire lesson's hold cancels the shot that FireWait schedules.
            if(Player.GetPlayer().isTeachingFire && entityType.isGetTo && entityType.ID == 3 )//教学话怪物射击提醒
            {
                MessageDispatcher.Instance().DispatchMessage(0.0f, entityType.ID, (int)EActorRole.EActorRole_Teaching, (int)MESSAGE_TYPE.MSG_TEACHING_INFO, entityType, T_MSG.T_MSG_FIRE_One);
            }
                       
          
            return true;
        }
        // Unlike the others, the dying message is accepted only once isDying is set.
        if (telegram.Msg == (int)MESSAGE_TYPE.MSG_MONSTER_DIEING && entityType.isDying)
        {
            
                entityType.GetFSM().ChangeState(ActorMonsters_DeadState.Instance());
                entityType.MonsterState = M_ACTORSTATE.M_ACTORSTATE_DEAD;
            
            return true;
        }
        if (telegram.Msg == (int)MESSAGE_TYPE.MSG_MONSTER_ATTACK && !entityType.isDying)
        {

            // && binds tighter than ||, so damage is skipped either when the fire lesson is on and
            // monster 3 has not reached isGetTo, or whenever TC.isArrow is set on its own.
            // Otherwise the telegram's obj is unboxed as int and taken off M_HP.
            if (Player.GetPlayer().isTeachingFire && !entityType.isGetTo && entityType.ID == 3 || ActorRole.acRole.TC.isArrow)
            {
            }
            else
            {
                entityType.mon.M_HP -= (int)telegram.obj;

            }
            return true;
        }

        // STOP is accepted even while dying, and it does not update MonsterState.
        if (telegram.Msg == (int)MESSAGE_TYPE.MSG_ACTOR_STOP)
        {
            entityType.GetFSM().ChangeState(ActorMonsters_StopState.Instance());



            return true;
        }

        if (telegram.Msg == (int)MESSAGE_TYPE.MSG_TEACHING_HIT)
        {
            // Which branch above handles this echo depends on how the M_ACTORSTATE values line up
            // with the MESSAGE_TYPE numbers.
            MessageDispatcher.Instance().DispatchMessage(0.0f, entityType.ID, entityType.ID, (int)entityType.MonsterState, entityType, null);

            return true;
        }

        if (telegram.Msg == (int)MESSAGE_TYPE.MSG_HEADSHOT)
        {
            // Only the first headshot spawns the effect at the enemy's x and y, with z 0, and
            // reports MSG_HEADSHOT_OK to the game.
            if (!entityType.IsHeadShot)
            {
                entityType.LoadHeadshotSpe(new Vector3(entityType.transform.position.x, entityType.transform.position.y, 0), ActorRole.acRole.SpeciallyFather.transform);
                MessageDispatcher.Instance().DispatchMessage(0.0f, entityType.ID, (int)EActorRole.EActorRole_Game, (int)MESSAGE_TYPE.MSG_HEADSHOT_OK, entityType, null);
            }
            entityType.IsHeadShot = true;

            return true;
        }

        if (telegram.Msg == (int)MESSAGE_TYPE.MSG_MONSTER_TEACHING && !entityType.isDying)
        {
            entityType.GetFSM().ChangeState(ActorMonsters_TeachingState.Instance());

            return true;
        }

        
        return true;
    }
}
