/*
 * Singleton idle state for the tutorial actor. Every override only calls the base State
 * implementation, so this state adds no behaviour. Lesson changes out of idle come from the global
 * state's message handling and from the queue in ActorTeaching.
 */
using UnityEngine; 

public class ActorTeaching_IdleState : State<ActorTeaching>
{
	private static ActorTeaching_IdleState instance;
	
	
	public static ActorTeaching_IdleState Instance()
    {
        if (instance == null)
        {
           instance = new  ActorTeaching_IdleState();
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
	
	
	public override bool OnMessage(ActorTeaching entityType, Telegram telegram)
	{
		
		return base.OnMessage(entityType, telegram);
	}
}
