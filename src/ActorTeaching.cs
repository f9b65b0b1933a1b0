/*
 * Drives the tutorial actor, which shows one lesson at a time. A state machine is registered with
 * the entity manager and receives telegrams. TeachingState mirrors the current lesson and is set
 * before each ChangeState, so other code can test it. A queue holds fire and grenade lessons until
 * the actor is idle again. The highlight methods move one object or a group to a z just past a
 * backdrop placed at z -60. They remember each object's original position so the next highlight
 * call or DisHighlight can put it back.
 */
using UnityEngine; 
using System.Collections;

//////////////////////////////////////////////教程角色/////////////////////

public class ActorTeaching : BaseGameEntity {
	StateMachine<ActorTeaching> actorTeaching;
	
	/// <summary>
	/// 当前角色类型
	/// </summary>
	public T_ACTORSTATE TeachingState;
	
	public GameObject Highlight;                   //高亮
	public Arrow arrow;                 //指示箭头
	/// <summary>
	/// These flags say whether LastHighlight or LastHighlightArray holds objects whose positions
	/// must be restored. Only DisHighlight clears them, so every later highlight call restores
	/// those objects again from the saved positions.
	/// </summary>
	bool isLastHighlight;               //是否已有高亮物体
	bool isLastHighlightArray;          //是否已有高亮物体
	GameObject LastHighlight;           //上一个
	GameObject[] LastHighlightArray;    //上一个
	Vector3 LastHighlightPos;           //原两
	Vector3[] LastHighlightPosArray;    //原两
	
	//换弹
	public GameObject[] ReloadingBut;   
	
	//小药
	public GameObject Drug;
	
	//血包
	public GameObject[] Role_HP;
	
	//护甲
	public GameObject[] Role_Armor;
	
	//手雷
	public GameObject[] Grenade;
	
	//开火
	public GameObject[] FireBut;
	
	//右替换枪
	public GameObject[] RightReplaceGun;
	
	/// <summary>
	/// 状态等待队列
	/// </summary>
	public Queue StateWait;
	// Use this for initialization
	void Start () {
		// Holds boxed T_ACTORSTATE values that the global state enqueues when a fire or grenade
		// lesson arrives while another lesson is running.
		StateWait = new Queue();
		ReState();
	}
	
	// Update is called once per frame
	void Update () {
		//作用FSM
		actorTeaching.SMUpdate();
		// At most one queued lesson starts per frame, and only while idle. An entry that is
		// neither grenade nor fire is dequeued and dropped. This grenade path clears the player's
		// teaching-grenade flag, which the direct grenade path in the global state does not.
		if(StateWait.Count!=0 && TeachingState == T_ACTORSTATE.T_ACTORSTATE_IDLESTATE){
			switch((T_ACTORSTATE)StateWait.Dequeue()){
			case T_ACTORSTATE.T_ACTORSTATE_GRENADE:
				Player.GetPlayer().SetTeachingGrenade(false);
				TeachingState = T_ACTORSTATE.T_ACTORSTATE_GRENADE;
				GetFSM().ChangeState(ActorTeaching_GrenadeState.Instance());
				break;
			case T_ACTORSTATE.T_ACTORSTATE_FIRE:
				Player.GetPlayer().SetTeachingFire(false);
				TeachingState = T_ACTORSTATE.T_ACTORSTATE_FIRE;
				GetFSM().ChangeState(ActorTeaching_FireState.Instance());
				break;
			}
		}
	}
	
	//  角色状态机初始化
	  private void ReState()
	{
		// The machine is built before RegisterEntity, because HandleMessage forwards to it as soon
		// as telegrams can reach this entity.
		actorTeaching = new StateMachine<ActorTeaching>(this);
		SetID((int)EActorRole.EActorRole_Teaching);
		actorTeaching.SetGlobalStateState(ActorTeaching_GlobalState.Instance());
		actorTeaching.SetCurrentState(ActorTeaching_IdleState.Instance());
		EntityManager.Instance().RegisterEntity(this);    //在实体管理器加入实体
		
		TeachingState = T_ACTORSTATE.T_ACTORSTATE_IDLESTATE;	
	}
	  
	public override bool HandleMessage(Telegram telegram)
	{
		return actorTeaching.HandleMessage(telegram);
	}
	
	
	 public StateMachine<ActorTeaching> GetFSM()
	{
		return actorTeaching;
	}
	
	/// <summary>
	/// Restores whatever was raised before, then records gob and its position and moves it to z
	/// -62, two units past the backdrop.
	/// </summary>
	public void BrHighlight(GameObject gob){
		if(isLastHighlight){
			LastHighlight.transform.position = LastHighlightPos;
		}
		if(isLastHighlightArray){
			for(int i=0; i<LastHighlightArray.Length; i++){
				LastHighlightArray[i].transform.position = LastHighlightPosArray[i];	
			}	
		}
		
		isLastHighlight = true;
		LastHighlight = gob;
		LastHighlightPos = gob.transform.position;
		gob.transform.position = new Vector3(gob.transform.position.x, gob.transform.position.y, -62);
		Highlight.transform.position = new Vector3(0, 0, -60);
	}
	
	public void BrHighlight(GameObject[] gob){
		if(isLastHighlight){
			LastHighlight.transform.position = LastHighlightPos;
		}
		if(isLastHighlightArray){
			for(int i=0; i<LastHighlightArray.Length; i++){
				LastHighlightArray[i].transform.position = LastHighlightPosArray[i];	
			}	
		}
		
		isLastHighlightArray = true;
		LastHighlightArray = gob;	
		LastHighlightPosArray = new Vector3[gob.Length];
		for(int i=0; i<gob.Length; i++){
			LastHighlightPosArray[i] = gob[i].transform.position;
			// Group members get staggered depths so they keep a fixed order: i = 0, 1, 2 gives z
			// -61, -62, -63.
			gob[i].transform.position = new Vector3(gob[i].transform.position.x, gob[i].transform.position.y, -61-(i));
		}
		Highlight.transform.position = new Vector3(0, 0, -60);
	}
	
	/// <summary>
	/// Restores any raised objects and shows the backdrop with nothing lifted. Both flags stay set.
	/// </summary>
	public void JustHighlight(){
		if(isLastHighlight){
			LastHighlight.transform.position = LastHighlightPos;
		}
		if(isLastHighlightArray){
			for(int i=0; i<LastHighlightArray.Length; i++){
				LastHighlightArray[i].transform.position = LastHighlightPosArray[i];	
			}	
		}

		Highlight.transform.position = new Vector3(0, 0, -60);
	}
	
	public void DisHighlight(){
		if(isLastHighlight){
			LastHighlight.transform.position = LastHighlightPos;
		}
		if(isLastHighlightArray){
			for(int i=0; i<LastHighlightArray.Length; i++){
				LastHighlightArray[i].transform.position = LastHighlightPosArray[i];	
			}	
		}
		
		isLastHighlight = false;
		isLastHighlightArray = false;
		// Parks the backdrop at x -1500 after restoring every raised object and clearing both
		// flags.
		Highlight.transform.position = new Vector3(-1500, 0, -60);
	}

	
}
