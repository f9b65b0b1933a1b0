/*
 * Singleton global state that routes every telegram for the tutorial actor. telegram.Msg picks a
 * lesson. The handler checks TeachingState and the game actor's GameState, then sets TeachingState
 * and switches the FSM. Fire and grenade requests that arrive while another lesson runs go into
 * StateWait, and ActorTeaching.Update starts them later. Other lesson requests arriving then are
 * dropped. Every path returns true, so each message counts as handled.
 */
using UnityEngine; 

/// <summary>
/// 角色全局状态
/// </summary>
public class ActorTeaching_GlobalState : State<ActorTeaching>
{
	private static ActorTeaching_GlobalState instance;
	
	public static ActorTeaching_GlobalState Instance()
    {
        if (instance == null)
        {
           instance = new  ActorTeaching_GlobalState();
        }

        return instance;
    }
	
	 public override void Enter(ActorTeaching entityType)
    {
       base.Enter(entityType);
    }
	
	  public override void Execute(ActorTeaching entityType)
    {
        base.Execute(entityType);
    }
	
	 public override void Exit(ActorTeaching entityType)
    {
        base.Exit(entityType);
    }
	
	public  override bool OnMessage(ActorTeaching entityType, Telegram telegram)
    {
		// The game actor is looked up by ID on each message. The cast requires the entity
		// registered under that ID to be an ActorGame.
		ActorGame actorGame = (ActorGame)EntityManager.Instance().GetEntityFromID(((int)(EActorRole.EActorRole_Game)));
		switch((T_ACTORSTATE)telegram.Msg){
			// The idle message ends any lesson without conditions.
			case T_ACTORSTATE.T_ACTORSTATE_IDLESTATE:{
				entityType.TeachingState = T_ACTORSTATE.T_ACTORSTATE_IDLESTATE;
				entityType.GetFSM().ChangeState(ActorTeaching_IdleState.Instance());
			}
			return true;
			
			case T_ACTORSTATE.T_ACTORSTATE_RELOADING:{
				// Reloading is also accepted while already reloading, so that the second step can
				// arrive.
				if(entityType.TeachingState == T_ACTORSTATE.T_ACTORSTATE_IDLESTATE || entityType.TeachingState == T_ACTORSTATE.T_ACTORSTATE_RELOADING){
					if(actorGame.GameState != G_ACTORSTATE.G_ACTORSTATE_GAMEOVER){
						// telegram.obj is an int. 0 enters the reloading state and 1 runs
						// ReLoading_Two on the singleton without changing state. Other values do
						// nothing.
						if((int)(telegram.obj)==0){
							entityType.TeachingState = T_ACTORSTATE.T_ACTORSTATE_RELOADING;
							entityType.GetFSM().ChangeState(ActorTeaching_ReLoading.Instance());
						}else if((int)(telegram.obj)==1){
							ActorTeaching_ReLoading.Instance().ReLoading_Two();
						}
						

					}
				}
			}return true;
			
			case T_ACTORSTATE.T_ACTORSTATE_HP:{
				if(entityType.TeachingState == T_ACTORSTATE.T_ACTORSTATE_IDLESTATE && actorGame.GameState != G_ACTORSTATE.G_ACTORSTATE_GAMEOVER){
					Player.GetPlayer().SetTeachingHp(false);
					entityType.TeachingState = T_ACTORSTATE.T_ACTORSTATE_HP;
					entityType.GetFSM().ChangeState(ActorTeaching_HpState.Instance());
				}
			}return true;
			
			case T_ACTORSTATE.T_ACTORSTATE_DRUG:{
				if((entityType.TeachingState == T_ACTORSTATE.T_ACTORSTATE_IDLESTATE || entityType.TeachingState == T_ACTORSTATE.T_ACTORSTATE_DRUG) && actorGame.GameState != G_ACTORSTATE.G_ACTORSTATE_GAMEOVER){
					Player.GetPlayer().SetTeachingDrug(false);
					// A non-null obj means the drug was clicked during the lesson. Null starts the
					// lesson.
					if(telegram.obj!=null){
						ActorTeaching_DrugState.Instance().ClickDrug();
					}else{
						entityType.TeachingState = T_ACTORSTATE.T_ACTORSTATE_DRUG;
						entityType.GetFSM().ChangeState(ActorTeaching_DrugState.Instance());	
					}
				}
			}return true;
			
			case T_ACTORSTATE.T_ACTORSTATE_FIRE:{
				if(entityType.TeachingState == T_ACTORSTATE.T_ACTORSTATE_IDLESTATE || entityType.TeachingState == T_ACTORSTATE.T_ACTORSTATE_FIRE){
					// obj 2 starts the fire lesson and 3 does nothing. This case does not check
					// for game over.
					if((int)(telegram.obj) == 2){
						Player.GetPlayer().SetTeachingFire(false);
						entityType.TeachingState = T_ACTORSTATE.T_ACTORSTATE_FIRE;
						entityType.GetFSM().ChangeState(ActorTeaching_FireState.Instance());							
					}else if((int)(telegram.obj) == 3){
						
					}
				}else{
					entityType.StateWait.Enqueue(T_ACTORSTATE.T_ACTORSTATE_FIRE);
				}
				
			}return true;
			
			case T_ACTORSTATE.T_ACTORSTATE_GRENADE:{
				// Unlike the queued path, this direct start leaves the player's teaching-grenade
				// flag as it is.
				if(entityType.TeachingState == T_ACTORSTATE.T_ACTORSTATE_IDLESTATE){
					entityType.TeachingState = T_ACTORSTATE.T_ACTORSTATE_GRENADE;
					entityType.GetFSM().ChangeState(ActorTeaching_GrenadeState.Instance());							
				}else{
					entityType.StateWait.Enqueue(T_ACTORSTATE.T_ACTORSTATE_GRENADE);
				}
			}return true;
			
			case T_ACTORSTATE.T_ACTORSTATE_REPLACEGUN:{
				if(entityType.TeachingState == T_ACTORSTATE.T_ACTORSTATE_IDLESTATE && actorGame.GameState != G_ACTORSTATE.G_ACTORSTATE_GAMEOVER){
					entityType.TeachingState = T_ACTORSTATE.T_ACTORSTATE_REPLACEGUN;
					entityType.GetFSM().ChangeState(ActorTeaching_ReplaceGun.Instance());				
				}
			}return true;
			
		}
		// Message values not listed above also return true.
		return true;
	}
}
