/*
 * Runs the player character: a Unity behaviour registered with an entity manager whose state
 * machine changes state when telegrams arrive through a message dispatcher. Start wires the HUD
 * buttons to two listeners, and button input sends state-change messages to the role itself, which
 * the global state's OnMessage turns into ChangeState calls; other telegrams deduct damage or add
 * score. Ammo, grenades, drugs, HP and armor live on the Role and Player singletons, which this
 * class reads and writes, and Fire and Reloading move rounds between the magazine and spare
 * counts. ActorState records the last state the code asked for, so listeners can test it and the
 * stop handler can return to it. Pausing sets isStop and sends a GAMEPARSE telegram to the game
 * entity, and the idle and fire states read touches each frame to steer the sight.
 */
using UnityEngine;

public class ActorRole : BaseGameEntity
{
    /// <summary>
    /// Static handle to the last ActorRole whose Start ran, assigned before anything else in Start.
    /// </summary>
    public static ActorRole acRole;
	/// <summary>
	/// Filled from Gun.GetGun() in Start and indexed by Role.CurrentGunType in Listener and
	/// Reloading, so the array order must match the gun type numbering.
	/// </summary>
	public  Gun[] gun;
	/// <summary>
	/// Built in ReState; the state classes reach it through GetFSM to call ChangeState.
	/// </summary>
	StateMachine<ActorRole> actorRole;
	public GameUIControl GameUI;
	/// <summary>
	/// Reused: it first holds the uiBut buttons and is then overwritten with the Facebut buttons at
	/// the end of Start.
	/// </summary>
	UIButton[] buts;
	/// <summary>
	/// Index at which FireBut was found in the uiBut button array; it stays relative to that array
	/// even after buts is reassigned.
	/// </summary>
	int  FireButID;
    /// <summary>
    /// Used by the idle and fire states as the raycast length: a touch whose ray hits a collider
    /// within this distance counts as a UI press and does not steer the sight.
    /// </summary>
    public int CameraToUI = 60;//相机到UI距离
    public GameObject Facebut;//滑动点击的UI
   /// <summary>
   /// 游戏暂停开关
   /// </summary>
    public bool isStop;
    /// <summary>
    /// 如果true 就是用鼠标移动
    /// </summary>
    public bool MouseMove;
    /// <summary>
    /// 玩家视角移动初始第一个手指编号
    /// </summary>
    public int TouchNum;
    /// <summary>
    /// 查看实时状态
    /// </summary>
    public WordFlash LookHp;
    /// <summary>
    /// 查看护甲
    /// </summary>
    public WordFlash LookArmor;
    //选择制造UI
    public GameObject uiBut;
    public PackedSprite ReloadingAnim;//换弹UI动效
    //实例
    public GameUIControl GuiC;
    //投掷物体的父物体
    public GameObject GrenageFather;
    public GameObject SpeciallyFather;
    public GameObject MonsterFather;
    public GunControl gunControl;//枪械实例
    /// <summary>
    /// Set by the code that sends each state-change telegram, not by the state classes, so it holds
    /// the requested state; the STOPSTATE message uses it to resume.
    /// </summary>
    public ACTORROLE_STATE ActorState;//角色状态
    public ActorTeaching actorT;//教学
    public TeachingControl TC;//教学控制

    /// <summary>
    /// Reused scratch vector for the grenade spawn position.
    /// </summary>
    public Vector3 airV3=new Vector3();

    void Start()
    {
        // acRole is assigned before ReState so the static handle exists before the entity is
        // registered.
        acRole = this;
        // ReState must run here because Update calls actorRole.SMUpdate every frame and would fail
        // on a null state machine.
        ReState();

        gun = Gun.GetGun();
        
        TouchNum = -1;//初始为-1,表示游戏开始手指没有滑动

        buts = uiBut.GetComponentsInChildren<UIButton>();
        for (int i = 0; i < buts.Length; i++)
        {
            // Buttons in this list only need a click, so they get the value-changed delegate. The
            // rest, including FireBut and ReloadingBut, get the input delegate, because Listener
            // needs ptr.active on every pointer event to tell a press from a release.
            if (buts[i].name == "FireInTheHoleBut" || buts[i].name == "Drug" || buts[i].name == "Goggle_But" || buts[i].name == "StopBut" || buts[i].name == "LookHpBut"|| buts[i].name == "LookArmorBut")
            {
                buts[i].SetValueChangedDelegate(Listener_s);
            }
            else
            {
                buts[i].SetInputDelegate(Listener);
            }
            // FireBut also falls into the else branch above, so it is both wired to Listener and
            // has its index recorded.
            if (buts[i].name == "FireBut")
            {
                FireButID = i;
            }
        }

        // Every Facebut button is sent to Listener_s; a name that matches none of its cases falls
        // to default and does nothing.
        buts = Facebut.GetComponentsInChildren<UIButton>();
        for (int i = 0; i < buts.Length; i++)
        {
            buts[i].SetValueChangedDelegate(Listener_s);
        }
    }
   /// <summary>
   /// 获取当前状态机
   /// </summary>
	public StateMachine<ActorRole> GetFSM()
	{

		return actorRole;
	}
    float actTime;
    float lastTime = 0.0f;
	void Update () 
	{

		// The state machine is updated every frame whether or not isStop is set; pausing works
		// through the stop state the FSM enters.
		actorRole.SMUpdate();
        // The Escape key is only read on Android, where the back key reports as Escape; this block
        // repeats StopGame's checks and steps inline.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                ActorGame actorGame = (ActorGame)EntityManager.Instance().GetEntityFromID((int)EActorRole.EActorRole_Game);
                // isStop stops a second pause while one is already open. Pausing is blocked in the
                // wait state and in the start state (Ready, Go and the first wave's delay).
                if (!isStop && actorGame.GameState != G_ACTORSTATE.G_ACTORSTATE_WAIT && actorGame.GameState != G_ACTORSTATE.G_ACTORSTATE_START)
                {
                    Debug.Log("暂停");
                    isStop = true;
                    // The message goes to the game, whose global state moves to the stop state.
                    MessageDispatcher.Instance().DispatchMessage(0.0f, (int)EActorRole.EActorRole_Role, (int)EActorRole.EActorRole_Game, (int)G_TELEGRAMTYPE.G_TELEGRAMTYPE_GAMEPARSE, this, null);
                    // Shows the menu background first and then slides the pause menu in, the same
                    // pair of calls StopGame makes.
                    GameMenu.GetGameMenu().BrBG();
                    GameMenu.GetGameMenu().MenuPanel.BringIn();
                }
            }
        }
       
		
	}
    /// <summary>
    /// 选择UI事件
    /// </summary>
    /// <param name="ptr"></param>
    void Listener(ref POINTER_INFO ptr)
    {
        // Assumes every object wired to this listener is a UIButton; any other target type would
        // make the cast throw.
        UIButton uibut = (UIButton)ptr.targetObj;
        switch (uibut.name)
        {
            //开火
            case "FireBut":
                //计时
                if (ptr.active)
                {
                    //记录开始时间
                    if (actTime == 0.0f)
                        lastTime = Time.time;
                    //计算时间
                    actTime = Time.time - lastTime + 0.01f;
                }
                else
                {
                    lastTime = 0.0f;
                    actTime = 0.0f;
                }
                //获取游戏实体
                ActorGame actorGame = (ActorGame)EntityManager.Instance().GetEntityFromID((int)EActorRole.EActorRole_Game);
                //开火
                if (ptr.active && ActorState == ACTORROLE_STATE.ACTORROLE_IDLESTATE && actorT.TeachingState != T_ACTORSTATE.T_ACTORSTATE_RELOADING
                    && ActorState != ACTORROLE_STATE.ACTORROLE_STOPSTATE && actorGame.GameState != G_ACTORSTATE.G_ACTORSTATE_WAIT)
                {
                    MessageDispatcher.Instance().DispatchMessage(0.0f, ID(), ID(), (int)ACTORROLE_STATE.ACTORROLE_FIRESTATE, this, null);
                    // Set right away so that the release event, which tests ActorState ==
                    // FIRESTATE, can send the return to idle.
                    ActorState = ACTORROLE_STATE.ACTORROLE_FIRESTATE;
                    if (GameGlobalInfor.isTest)
                        Debug.Log("改变成攻击状态消息");
                }
                else if (!ptr.active && ActorState == ACTORROLE_STATE.ACTORROLE_FIRESTATE && actorT.TeachingState != T_ACTORSTATE.T_ACTORSTATE_RELOADING)
                {
                    MessageDispatcher.Instance().DispatchMessage(0.0f, ID(), ID(), (int)ACTORROLE_STATE.ACTORROLE_IDLESTATE, this, null);
                    ActorState = ACTORROLE_STATE.ACTORROLE_IDLESTATE;
                    if (GameGlobalInfor.isTest)
                        Debug.Log("改变成空闲状态消息");
                }
                break;
            //换弹
            case "ReloadingBut":
                // During the reloading tutorial a press reports to the teaching entity with the
                // extra value 1; the normal reload check below still runs.
                if (ptr.active && actorT.TeachingState == T_ACTORSTATE.T_ACTORSTATE_RELOADING)
                {
                    MessageDispatcher.Instance().DispatchMessage(0.0f, ID(), actorT.ID(), (int)T_ACTORSTATE.T_ACTORSTATE_RELOADING, this, 1);
                }
                //换弹
                if (ptr.active && (ActorState == ACTORROLE_STATE.ACTORROLE_IDLESTATE || ActorState == ACTORROLE_STATE.ACTORROLE_FIRESTATE))
                {
                    // Refuses the reload when there are no spare rounds or the magazine already
                    // holds the gun's GetGunMC() capacity. Example: a rifle with capacity 30 and
                    // RifleCurrentBullet 30 returns at once. The return leaves Listener itself, so
                    // the state telegram below is skipped.
                    switch (gun[Role.GetRole().CurrentGunType].GetGunType())
                    {
                        case 0:
                            if (Role.GetRole().PistolBullet <= 0 || Role.GetRole().PistolCurrentBullet == gun[Role.GetRole().CurrentGunType].GetGunMC())
                                return;
                            break;
                        case 1:
                            if (Role.GetRole().RifleBullet <= 0 || Role.GetRole().RifleCurrentBullet == gun[Role.GetRole().CurrentGunType].GetGunMC())
                                return;
                            break;
                        case 2:
                            if (Role.GetRole().SnipeBullet <= 0 || Role.GetRole().SnipeCurrentBullet == gun[Role.GetRole().CurrentGunType].GetGunMC())
                                return;
                            break;
                        // Gun types other than 0, 1 and 2 skip the ammo check and go straight to
                        // the reloading state.
                        default:
                            break;
                    }
                    // The switch into the reloading state is done by the global state once this
                    // telegram arrives; ActorState is updated here to match.
                    MessageDispatcher.Instance().DispatchMessage(0.0f, ID(), ID(), (int)ACTORROLE_STATE.ACTORROLE_RELOADINGSTATE, this, null);
                    ActorState = ACTORROLE_STATE.ACTORROLE_RELOADINGSTATE;
                    if (GameGlobalInfor.isTest)
                        Debug.Log("改变成换弹状态消息");
                }
                break;

            default:
                break;
        }
    }
    /// <summary>
    /// 选择UI事件
    /// </summary>
    /// <param name="obj"></param>
    void Listener_s(IUIObject obj)
    {
        // Fetched once for all cases: the grenade billing check and the stop button both test the
        // game's state.
        ActorGame actorGame = (ActorGame)EntityManager.Instance().GetEntityFromID((int)EActorRole.EActorRole_Game);
        switch (obj.name)
        {
            //扔光雷
            case "FireInTheHoleBut":
                // A throw needs at least one grenade of the currently chosen type in the Role's
                // in-hand counts.
                if (Role.GetRole().Grenade[Role.GetRole().CurrentGrenadeType] > 0)
                {
                    //成就计数
                    if (Player.GetPlayer().UseGrenadeNum < 60)
                    {
                        Player.GetPlayer().UseGrenadeNum++;
                    }
                    //杀手的手段
                    if (Player.GetPlayer().UseGrenadeNum >= 50)
                    {
                        Achievement.JudgeAch(23);
                    }
                    MonoSingletonDontDestroy<MusicManager>.Instance.PlaySpe("UseGrenade");
                    // The in-hand count is lowered, written back to the Player's stored count for
                    // that type, and then the HUD number is refreshed, in that order, so the UI
                    // shows the new value.
                    Role.GetRole().Grenade[Role.GetRole().CurrentGrenadeType]--;
                    Player.player.SetGrenadeNum(Role.GetRole().CurrentGrenadeType, Role.GetRole().Grenade[Role.GetRole().CurrentGrenadeType]);
                    GuiC.ReGrenadeNum();

                    // The prefab is loaded on every throw and spawned 80 units above the gun
                    // instance at z -10, under GrenageFather.
                    GameObject GrenadeAnim = Resources.Load("Prefab/GrenadeAnim") as GameObject;
                    airV3.Set(gunControl.gunInstance.transform.position.x, gunControl.gunInstance.transform.position.y + 80, -10f);
                    GameObject grenade = (GameObject)GameObject.Instantiate(GrenadeAnim, airV3, Quaternion.identity);
                    grenade.transform.parent = GrenageFather.transform;
                    grenade.GetComponent<Grenade>().GrenadeType = Role.GetRole().CurrentGrenadeType;
                    grenade.GetComponent<Grenade>().SpeciallyFather = SpeciallyFather;
                    grenade.GetComponent<Grenade>().MonsterFather = MonsterFather;
                    // The target is the same point as the spawn position, and every field is set
                    // before Calculate, which runs last so it sees the type, parents and target.
                    grenade.GetComponent<Grenade>().toX = gunControl.gunInstance.transform.position.x;
                    grenade.GetComponent<Grenade>().toY = gunControl.gunInstance.transform.position.y + 80;
                    grenade.GetComponent<Grenade>().Calculate();
                }
                else
                {
                    //投掷物体没有
                    if (GlobeLoadData.isBilling && Player.GetPlayer().isTeachingGrenade==false && actorGame.GameState != G_ACTORSTATE.G_ACTORSTATE_GAMEOVER && actorGame.GameState != G_ACTORSTATE.G_ACTORSTATE_WAIT)
                    {
                        // Counts the grenade types that are already at the cap of 9. A type whose
                        // Player stock is 9 counts as full if it is not equipped
                        // (SelectedGrenadeID other than 1), or if it is equipped and the in-hand
                        // Role count is also 9. Example: stocks [9,9,9], selected [1,0,1], in hand
                        // [9,x,5] gives types 0 and 1 full and type 2 not, so 2.
                        int fullTypes = 0;
                        for (int i = 0; i < Player.player.GrenadeNum.Length; i++)
                        {
                            if (Player.player.GrenadeNum[i] == 9)
                            {
                                if (Player.GetPlayer().SelectedGrenadeID[i] == 1)
                                {
                                    if (Role.GetRole().Grenade[i] == 9)
                                    {
                                        fullTypes++;
                                    }
                                }
                                else
                                {
                                    fullTypes++;
                                }
                            }
                        }
                        // The literal 3 means all three types are full. Buying would add nothing,
                        // so every type is equipped and filled to 9 in hand, the game pauses, a
                        // notice is shown and the method returns without opening billing.
                        if (fullTypes == 3)
                        {
                            for (int i = 0; i < Player.player.GrenadeNum.Length;i++ )
                            {
                                Player.player.SetSelectedGrenadeID(i, 1);
                                Role.role.Grenade[i]=9;
                            }
                            GuiC.ReGrenadeNum();
                            StopGame();
                            GameMenu.GetGameMenu().BrBG();
                            GameMenu.GetGameMenu().BrWarn("提示", "投掷道具已装备,并达到上限,无需购买.");
                            return;
                        }

                        // Otherwise the game is paused before the grenade refill fee prompt is
                        // opened.
                        StopGame();
                        Billing.GetBilling().checkFee(Billing.Billing_TYPE.FILL_BaG_G);
                    }
                }
                break;
            //急救
            case "Drug":
                // A drug is used only when one is in stock and HP is below the literal 100, not
                // below RoleHP_up.
                if (Role.GetRole().Drug > 0 && Role.GetRole().RoleHP < 100)
                {
                    // This local actorT is fetched from the entity manager and hides the field of
                    // the same name inside this case.
                    ActorTeaching actorT = (ActorTeaching)EntityManager.Instance().GetEntityFromID((int)EActorRole.EActorRole_Teaching);
                    //发送急救包教学退出
                    if (actorT.TeachingState == T_ACTORSTATE.T_ACTORSTATE_DRUG)
                    {
                        // If the tutorial is on its drug step, it is told that the drug was used.
                        MessageDispatcher.Instance().DispatchMessage(0.0f, ID(), (int)EActorRole.EActorRole_Teaching, (int)T_ACTORSTATE.T_ACTORSTATE_DRUG, this, T_MSG.T_MSG_DRUG);
                    }
                    Role.GetRole().Drug -= 1;
                    GuiC.ReDrugNum();
                    // Healing is clamped at RoleHP_up. Example: HP 30 with DrugV 40 and a cap of
                    // 100 gives 70, while HP 70 gives 110, which is not below 100, so HP is set to
                    // 100.
                    if (Role.GetRole().RoleHP + Role.GetRole().DrugV < Role.GetRole().RoleHP_up)
                    {
                        Role.GetRole().RoleHP += Role.GetRole().DrugV;
                    }
                    else
                    {
                        Role.GetRole().RoleHP = Role.GetRole().RoleHP_up;
                    }
                    //成就判断
                    if (Role.GetRole().RoleHP < 40)
                    {
                        Achievement.JudgeAch(14);
                    }
                }
                break;
            // Sets the goggle flag and sets the alpha of each Drop child named Smoke that exists
            // now to 0.5; only objects present at this moment are changed here.
            case "Goggle_But":
                Role.GetRole().isUseGoggle = true;
                //烟雾变淡
                Drop[] drops = SpeciallyFather.GetComponentsInChildren<Drop>();
                Debug.Log("humu" + drops.Length);
                for (int i = 0; i < drops.Length; i++)
                {
                    if (drops[i].transform.name == "Smoke")
                    {
                        // Reading .material gives each renderer its own material instance, so the
                        // alpha change affects only that smoke object.
                        Color smokeColor = drops[i].GetComponent<MeshRenderer>().material.color;
                        drops[i].GetComponent<MeshRenderer>().material.color = new Color(smokeColor.r, smokeColor.g, smokeColor.b, 0.5f);
                    }
                }
                break;
            //暂停
            case "StopBut":
                //输的不能照常玩了
                if (actorGame.GameState != G_ACTORSTATE.G_ACTORSTATE_GAMEOVER)
                {
                    StopGame();
                }
                break;
            //查看生命
            case "LookHpBut":
                // Each press restarts the status readout animation.
                LookHp.begin();
                break;
            case"LookArmorBut":
                LookArmor.begin();
                break;
            default:
                break;
        }
    }
    //暂停游戏
    public void StopGame()
    {
        // A pause is allowed only when one is not already open and the game is in neither the wait
        // state nor the start state; otherwise the call does nothing.
        ActorGame actorGame = (ActorGame)EntityManager.Instance().GetEntityFromID((int)EActorRole.EActorRole_Game);
        if (!isStop && actorGame.GameState != G_ACTORSTATE.G_ACTORSTATE_WAIT && actorGame.GameState != G_ACTORSTATE.G_ACTORSTATE_START)
        {
            Debug.Log("暂停");
            // isStop is set before the telegram is sent, so a repeat call or an Escape press
            // cannot queue a second pause.
            isStop = true;
            // The telegram goes from the role ID to the game entity, not to this role's own FSM.
            MessageDispatcher.Instance().DispatchMessage(0.0f, (int)EActorRole.EActorRole_Role, (int)EActorRole.EActorRole_Game, (int)G_TELEGRAMTYPE.G_TELEGRAMTYPE_GAMEPARSE, this, null);
            GameMenu.GetGameMenu().BrBG();
            GameMenu.GetGameMenu().MenuPanel.BringIn();
        }
    }
    //投掷道具和备用子弹开
    public void GrenadeAndBulletBilling()
    {
        //全部设置最大
        int MAX = 9;
        // Every grenade type is set to the cap in hand, saved to the Player and marked as
        // equipped.
        for(int i=0;i<Role.role.Grenade.Length;i++)
        {
            Role.role.Grenade[i] = MAX;
            Player.player.SetGrenadeNum(i, MAX);
            Player.player.SetSelectedGrenadeID(i, 1);
        }
        // Pistol spares are set to a flat 999, while the rifle and sniper spares are filled to
        // their own caps.
        Role.GetRole().PistolBullet = 999;
        Role.GetRole().RifleBullet = Role.GetRole().RifleBullet_up;
        Role.GetRole().SnipeBullet = Role.GetRole().SnipeBullet_up;

        // Both HUD counters are refreshed after the values change so the UI matches.
        GuiC.ReGrenadeNum();
        GuiC.ReSparebullets();
    }
   /// <summary>
   /// 选择手枪
   /// </summary>
    public void ChangePistol()
    {
        // Type 0 is the pistol in Fire's switch; only the gun image is refreshed here, and the
        // state is left as it is.
        Role.GetRole().CurrentGunType = 0;
        GameUI.ReGunImage();
    }
	void  ReState()
	{
		// The state machine must exist before SetID and RegisterEntity, because telegrams routed
		// to this ID reach HandleMessage, which uses actorRole.
		actorRole = new StateMachine<ActorRole>(this);
		// The ID is set before RegisterEntity so the manager files this entity under the role ID
		// that other code looks up.
		SetID((int)EActorRole.EActorRole_Role);
        // The global state holds the OnMessage handler for state-change, damage, score and pause
        // telegrams, so it must be set for those telegrams to be handled.
        actorRole.SetGlobalStateState( ActorRole_GlobalState.Instance());//设置全局状态
		actorRole.SetCurrentState(ActorRole_IdleState.Instance());//设置当前状态
        EntityManager.Instance().RegisterEntity(this);//注册实体

        // Matches the idle state just set on the FSM, so the first fire press passes Listener's
        // idle check.
        ActorState=ACTORROLE_STATE.ACTORROLE_IDLESTATE;


	}
   /// <summary>
   /// 处理消息
   /// </summary>
    public override bool HandleMessage(Telegram telegram)
    {

        // Returns whether the FSM's states handled the telegram.
        return actorRole.HandleMessage(telegram);

    }

    
	/// <summary>
	/// 枪开火
	/// </summary>
	public bool Fire(Gun gun)
	{
         //获取游戏实体
        ActorGame actorGame = (ActorGame)EntityManager.Instance().GetEntityFromID((int)EActorRole.EActorRole_Game);
        // Returns false when a round was taken from the magazine. It returns true when the
        // magazine was empty and one of these happened instead: a reload was requested, the
        // tutorial was told, billing opened, the gun fell back to the pistol or, for the pistol,
        // only a log line was written.
        switch (gun.GetGunType())
        {
            //手枪
            case 0:
                if (Role.GetRole().PistolCurrentBullet > 0)
                {
                    Role.GetRole().PistolCurrentBullet--;
                    //判断是否在换子弹教学
                    if (Role.GetRole().PistolCurrentBullet == 1 && Player.GetPlayer().isTeachingReLoading && (actorGame.KillNum + 1 <= GameInfor.GetGameInfor().Game_AllMonster))
                    {
                        MessageDispatcher.Instance().DispatchMessage(0.0f, ID(), (int)EActorRole.EActorRole_Teaching, (int)T_ACTORSTATE.T_ACTORSTATE_RELOADING, this, T_MSG.T_MSG_RELOADING_One);
                        MessageDispatcher.Instance().DispatchMessage(0.0f, ID(), ID(), (int)ACTORROLE_STATE.ACTORROLE_IDLESTATE, this, null);
                        ActorState = ACTORROLE_STATE.ACTORROLE_IDLESTATE;
                        if (GameGlobalInfor.isTest)
                            Debug.Log("改变成空闲状态消息");
                    }

                    if (GameGlobalInfor.isTest)
                    {
                        Debug.Log("手枪当前子弹" + Role.GetRole().PistolCurrentBullet);
                        Debug.Log("手枪剩余子弹" + Role.GetRole().PistolBullet);
                    }
                    return false;//手枪子弹没空
                }
                else
                {
                    // An empty pistol with spares requests a reload; with no spares it only logs.
                    // The pistol has no billing or gun-switch fallback.
                    if (Role.GetRole().PistolBullet >0)
                    {
                        MessageDispatcher.Instance().DispatchMessage(0.0f, ID(), ID(), (int)ACTORROLE_STATE.ACTORROLE_RELOADINGSTATE, this, null);
                        ActorState = ACTORROLE_STATE.ACTORROLE_RELOADINGSTATE;
                        if (GameGlobalInfor.isTest)
                            Debug.Log("人物状态改变为 ： 换弹状态");
                        return true;
                    }
                    Debug.Log("手枪子弹空");
                    return true;
                }
            case 1:
                if (Role.GetRole().RifleCurrentBullet > 0)
                {
                    Role.GetRole().RifleCurrentBullet--;
                    Debug.Log("KillNum == " + actorGame.KillNum + " Game_AllMonster == " + GameInfor.GetGameInfor().Game_AllMonster);
                    //判断是否在换子弹教学
                    if (Role.GetRole().RifleCurrentBullet == 1 && Player.GetPlayer().isTeachingReLoading && (actorGame.KillNum+1<=GameInfor.GetGameInfor().Game_AllMonster))
                    {
                        MessageDispatcher.Instance().DispatchMessage(0.0f, ID(), (int)EActorRole.EActorRole_Teaching, (int)T_ACTORSTATE.T_ACTORSTATE_RELOADING, this, T_MSG.T_MSG_RELOADING_One);
                        MessageDispatcher.Instance().DispatchMessage(0.0f, ID(), ID(), (int)ACTORROLE_STATE.ACTORROLE_IDLESTATE, this, null);
                        ActorState = ACTORROLE_STATE.ACTORROLE_IDLESTATE;
                        if (GameGlobalInfor.isTest)
                            Debug.Log("改变成空闲状态消息");
                    }

                    if (GameGlobalInfor.isTest)
                    {
                        Debug.Log("步枪当前子弹" + Role.GetRole().RifleCurrentBullet);
                        Debug.Log("步枪剩余子弹" + Role.GetRole().RifleBullet);
                    }
                    return false;//枪子弹没空
                }
                else
                {
                    // An empty rifle magazine with spares requests a reload through the role's own
                    // telegram.
                    if (Role.GetRole().RifleBullet > 0)
                    {
                        MessageDispatcher.Instance().DispatchMessage(0.0f, ID(), ID(), (int)ACTORROLE_STATE.ACTORROLE_RELOADINGSTATE, this, null);
                        ActorState = ACTORROLE_STATE.ACTORROLE_RELOADINGSTATE;
                        if (GameGlobalInfor.isTest)
                            Debug.Log("人物状态改变为 ： 换弹状态");
                        return true;
                    }
                    else
                    {
                        //如果是在教学中就直接换回手枪
                        if (Player.GetPlayer().isTeachingReplaceGun)
                        {
                            MessageDispatcher.Instance().DispatchMessage(0.0f, ID(), (int)EActorRole.EActorRole_Teaching, (int)T_ACTORSTATE.T_ACTORSTATE_REPLACEGUN, this, null);
                            return true;
                        }

                        //计费点
                        if (GlobeLoadData.isBilling && actorGame.GameState != G_ACTORSTATE.G_ACTORSTATE_GAMEOVER)
                        {
                            StopGame();
                            Billing.GetBilling().checkFee(Billing.Billing_TYPE.FILL_BaG_B);
                            return true;
                        }
                        // Fallback to the pistol, type 0, with the HUD gun image refreshed.
                        Role.GetRole().CurrentGunType = 0;
                        GameUI.ReGunImage();
                        Debug.Log("步枪子弹空");
                        return true;
                    }
                }
            // The sniper branch follows the same steps as the rifle, using the Snipe counters.
            case 2:
                if (Role.GetRole().SnipeCurrentBullet > 0)
                {
                    Role.GetRole().SnipeCurrentBullet--;
                    //判断是否在换子弹教学
                    if (Role.GetRole().SnipeCurrentBullet == 1 && Player.GetPlayer().isTeachingReLoading && (actorGame.KillNum + 1 <= GameInfor.GetGameInfor().Game_AllMonster))
                    {
                        MessageDispatcher.Instance().DispatchMessage(0.0f, ID(), (int)EActorRole.EActorRole_Teaching, (int)T_ACTORSTATE.T_ACTORSTATE_RELOADING, this, T_MSG.T_MSG_RELOADING_One);
                        MessageDispatcher.Instance().DispatchMessage(0.0f, ID(), ID(), (int)ACTORROLE_STATE.ACTORROLE_IDLESTATE, this, null);
                        ActorState = ACTORROLE_STATE.ACTORROLE_IDLESTATE;
                        if (GameGlobalInfor.isTest)
                            Debug.Log("改变成空闲状态消息");
                    }
                    if (GameGlobalInfor.isTest)
                    {
                        Debug.Log("狙击枪当前子弹" + Role.GetRole().SnipeCurrentBullet);
                        Debug.Log("狙击枪剩余子弹" + Role.GetRole().SnipeBullet);
                    }
                    return false;//枪子弹没空
                }
                else
                {
                    if (Role.GetRole().SnipeBullet > 0)
                    {
                        MessageDispatcher.Instance().DispatchMessage(0.0f, ID(), ID(), (int)ACTORROLE_STATE.ACTORROLE_RELOADINGSTATE, this, null);
                        ActorState = ACTORROLE_STATE.ACTORROLE_RELOADINGSTATE;
                        if (GameGlobalInfor.isTest)
                            Debug.Log("人物状态改变为 ： 换弹状态");
                        return true;
                    }
                    else
                    {
                        //如果是在教学中就直接换回手枪
                        if (Player.GetPlayer().isTeachingReplaceGun)
                        {
                            MessageDispatcher.Instance().DispatchMessage(0.0f, ID(), (int)EActorRole.EActorRole_Teaching, (int)T_ACTORSTATE.T_ACTORSTATE_REPLACEGUN, this, null);
                            return true;
                        }

                        //计费点
                        if (GlobeLoadData.isBilling && actorGame.GameState != G_ACTORSTATE.G_ACTORSTATE_GAMEOVER)
                        {
                            StopGame();
                            Billing.GetBilling().checkFee(Billing.Billing_TYPE.FILL_BaG_B);
                            return true;
                        }
                        Role.GetRole().CurrentGunType = 0;
                        GameUI.ReGunImage();
                        Debug.Log("狙击枪子弹空");
                        return true;
                    }
                }
            // An unknown gun type logs and then reaches the final return false, the same value as
            // a spent round.
            default:
                Debug.Log("枪类型不正确");
                break;
        }
        return false;
	}
    /// <summary>
    /// 扣除生命
    /// </summary>
	public void HPReduce(int v)
	{
        // HP never goes below 0. Example: HP 20 hit for 30 gives 0.
        if (Role.GetRole().RoleHP - v >= 0)
        {
            Role.GetRole().RoleHP -= v;
        }
        else
        {
            Role.GetRole().RoleHP = 0;
        }

	}
    /// <summary>
    /// 扣除护甲
    /// </summary>
    public void ArmorReduce(int v)
    {
        // Armor absorbs damage first. Example: armor 10 and a hit of 25 send 15 to HPReduce and
        // then set armor to 0.
        if (Role.GetRole().RoleArmor - v >= 0)
        {
            Role.GetRole().RoleArmor -= v;
        }
        else
        {
            // The overflow is computed from the current armor, so HPReduce must run before armor
            // is set to 0.
            HPReduce(v - Role.GetRole().RoleArmor);
            Role.GetRole().RoleArmor = 0;
        }
    }
	/// <summary>
	/// 换弹
	/// </summary>
	public void Reloading()
	{
        //成就
        if (Player.GetPlayer().ReLoadingNum < 15)
        {
            Player.GetPlayer().SetReLoadingNum(Player.GetPlayer().ReLoadingNum + 1);
            if (Player.GetPlayer().ReLoadingNum == 10)
            {
                Achievement.JudgeAch(15);
            }
        }
        // v is the number of rounds missing from the magazine, GetGunMC() minus the rounds loaded.
        // Example: capacity 30 with 12 loaded gives 18; with 50 spares the result is 30 loaded and
        // 32 spares, and with 10 spares it is 22 loaded and 0 spares. Spares equal to v take the
        // else branch and give the same full magazine.
        int v = 0;
        // The gun is looked up by CurrentGunType, and the ammo counters are chosen by that gun's
        // own type number. Reloading changes only the counts and leaves the state machine alone.
        switch (gun[Role.GetRole().CurrentGunType].GetGunType())
        {
            case 0:
                v = gun[Role.GetRole().CurrentGunType].GetGunMC() - Role.GetRole().PistolCurrentBullet;

                // Pistol reload fills the magazine up to the gun's capacity from the spares, as the
                // rifle and sniper do.
                if (Role.GetRole().PistolBullet > v)
                {
                    Role.GetRole().PistolCurrentBullet += v;
                    Role.GetRole().PistolBullet -= v;
                }
                else
                {
                    Role.GetRole().PistolCurrentBullet += Role.GetRole().PistolBullet;
                    Role.GetRole().PistolBullet = 0;
                }
                break;
            case 1:
                v = gun[Role.GetRole().CurrentGunType].GetGunMC() - Role.GetRole().RifleCurrentBullet;

                if (Role.GetRole().RifleBullet > v)
                {
                    Role.GetRole().RifleCurrentBullet += v;
                    Role.GetRole().RifleBullet -= v;
                }
                else
                {
                    Role.GetRole().RifleCurrentBullet += Role.GetRole().RifleBullet;
                    Role.GetRole().RifleBullet = 0;
                }
                break;
            case 2:
                v = gun[Role.GetRole().CurrentGunType].GetGunMC() - Role.GetRole().SnipeCurrentBullet;

                if (Role.GetRole().SnipeBullet > v)
                {
                    Role.GetRole().SnipeCurrentBullet += v;
                    Role.GetRole().SnipeBullet -= v;
                }
                else
                {
                    Role.GetRole().SnipeCurrentBullet += Role.GetRole().SnipeBullet;
                    Role.GetRole().SnipeBullet = 0;
                }
                break;
            default:
                break;
        }
	}

	
}

/// <summary>
/// 主角 全局状态
/// </summary>
public class ActorRole_GlobalState : State<ActorRole>
{
    //单例
    static ActorRole_GlobalState instance;
    /// <summary>
    /// One shared instance, created on first use, serves every ActorRole FSM; it holds no fields,
    /// so sharing carries no per-role data.
    /// </summary>
    public ActorRole_GlobalState() { }
    public static ActorRole_GlobalState Instance()
    {
        if (instance == null)
        {
            instance = new ActorRole_GlobalState();
        }
        return instance;
    }
    public override void Enter(ActorRole entityType)
    {
        base.Enter(entityType);
    }
    public override void Execute(ActorRole entityType)
    {
        base.Execute(entityType);
    }
    public override void Exit(ActorRole entityType)
    {
        base.Exit(entityType);
    }
    /// <summary>
    /// ACTORROLE_STATE values double as telegram codes, so each state-change request sent by
    /// Listener or Fire is matched here and turned into a ChangeState on the sender's FSM.
    /// </summary>
    public override bool OnMessage(ActorRole entityType, Telegram telegram)
    {
        switch (telegram.Msg)
        {
            //切换攻击状态
            case (int)ACTORROLE_STATE.ACTORROLE_FIRESTATE:
                entityType.GetFSM().ChangeState(ActorRole_FireState.Instance());
                return true;
            //切换空闲状态
            case (int)ACTORROLE_STATE.ACTORROLE_IDLESTATE:
                entityType.GetFSM().ChangeState(ActorRole_IdleState.Instance());
                return true;
            //切换换弹状态
            case (int)ACTORROLE_STATE.ACTORROLE_RELOADINGSTATE:
                entityType.GetFSM().ChangeState(ActorRole_ReloadingState.Instance());
                return true;
            // Damage: the bleed overlay is shown first, then armor absorbs the hit if any remains,
            // otherwise HP does. telegram.obj must hold a boxed int or the cast throws.
            case (int)G_TELEGRAMTYPE.G_TELEGRAMTYPE_HP_DESS:
                entityType.GameUI.SetBleedA(0.5f);
                //扣血
                if (Role.GetRole().RoleArmor > 0)
                {
                    entityType.ArmorReduce((int)telegram.obj);
                }
                else
                {
                    entityType.HPReduce((int)telegram.obj);
                }
            
                //通知hp教学
                if (Player.GetPlayer().isTeachingHp)
                {
                    MessageDispatcher.Instance().DispatchMessage(0.0f, entityType.ID(), (int)EActorRole.EActorRole_Teaching, (int)T_ACTORSTATE.T_ACTORSTATE_HP, entityType, null);
                }

                //通知急救教学
                if (Player.GetPlayer().isTeachingDrug && Role.GetRole().RoleHP < Role.GetRole().RoleHP_up * 0.2f)
                {
                    MessageDispatcher.Instance().DispatchMessage(0.0f, entityType.ID(), (int)EActorRole.EActorRole_Teaching, (int)T_ACTORSTATE.T_ACTORSTATE_DRUG, entityType, null);
                }
                return true;
            case (int)G_TELEGRAMTYPE.G_TELEGRAMTYPE_INTEGRAL_ADD:
                // Score is clamped at Integral_up. Example: 950 plus 100 with a cap of 1000 gives
                // 1000. The payload must be a boxed int.
                if (Role.GetRole().Integral + (int)telegram.obj <= Role.GetRole().Integral_up)
                {
                    Role.GetRole().Integral += (int)telegram.obj;
                }
                else
                {
                    Role.GetRole().Integral = Role.GetRole().Integral_up;
                }
                return true;
            // A GAMEPARSE telegram addressed to the role puts it in the stop state.
            case (int)G_TELEGRAMTYPE.G_TELEGRAMTYPE_GAMEPARSE:
                entityType.GetFSM().ChangeState(ActorRole_StopState.Instance());
                return true;
            //玩家暂停状态
            case (int)ACTORROLE_STATE.ACTORROLE_STOPSTATE:
                MessageDispatcher.Instance().DispatchMessage(0.0f, entityType.ID(), entityType.ID(), (int)entityType.ActorState, entityType, null);
                return true;

            default:
                return base.OnMessage(entityType, telegram);
        }
    }
}
/// <summary>
/// 主角空闲状态
/// </summary>
public class ActorRole_IdleState : State<ActorRole>
{
    /// <summary>
    /// Ray and hit are reused on every touch and every frame; the state is a shared singleton, so
    /// these fields are shared as well.
    /// </summary>
    Ray rayMainCamera;//发射射线
    RaycastHit hit;
    static ActorRole_IdleState instance;
    public ActorRole_IdleState() { }
    public static ActorRole_IdleState Instance()
    {
        if (instance == null)
        {
            instance = new ActorRole_IdleState();
        }
        return instance;
    }
    public override void Enter(ActorRole entityType)
    {
        
    }
    Vector3 AirVector3 = new Vector3();
    public override void Execute(ActorRole entityType)
    {
        //多点触摸
        int TouchesCount = Input.touchCount;
        // Only one finger steers the sight at a time, tracked by its fingerId in entity.TouchNum,
        // with -1 meaning none.
        for (int i = 0; i < TouchesCount; i++)
        {
            //触摸开始第一下
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                Touch touch = Input.GetTouch(i);
                AirVector3.Set(touch.position.x, touch.position.y, 0.0f);
                rayMainCamera = Camera.mainCamera.ScreenPointToRay(AirVector3);
                //判断是否点击到UI
                if (!Physics.Raycast(rayMainCamera, out hit, entityType.CameraToUI))
                {
                    //视角移动
                    if (entityType.TouchNum == -1)
                    {
                        // The first free touch claims the sight; later touches that begin while
                        // one is tracked are ignored.
                        entityType.TouchNum = Input.GetTouch(i).fingerId;
                        entityType.gunControl.MoveSight(Input.GetTouch(i));
                       
                    }
                }

            }
            else if (Input.GetTouch(i).phase == TouchPhase.Ended)
            {
                // Every ending touch goes to MoveSight, tracked or not, and tracking is released
                // only if the ending touch is the tracked one.
                entityType.gunControl.MoveSight(Input.GetTouch(i));
                if (entityType.TouchNum == Input.GetTouch(i).fingerId)
                {
                    entityType.TouchNum = -1;
                }
            }
            //视角移动
            if (entityType.TouchNum == Input.GetTouch(i).fingerId)
            {
                entityType.gunControl.MoveSight(Input.GetTouch(i));
            }
        }
        base.Execute(entityType);
    }
    public override void Exit(ActorRole entityType)
    {
        base.Exit(entityType);
    }
    public override bool OnMessage(ActorRole entityType, Telegram telegram)
    {
        return base.OnMessage(entityType, telegram);
    }
}
/// <summary>
/// 主角开火与视角移动状态
/// </summary>
public class ActorRole_FireState : State<ActorRole>
{
    static ActorRole_FireState instance;
    Ray rayMainCamera;//发射射线
    RaycastHit hit;
    Vector3 AirVector3 = new Vector3();
    public ActorRole_FireState() { }
    public static ActorRole_FireState Instance()
    {
        if (instance == null)
        {
            instance = new ActorRole_FireState();
        }
        return instance;
    }
    /// <summary>
    /// isBatter stays true for the whole time in this state and is cleared in Exit.
    /// </summary>
    public override void Enter(ActorRole entityType)
    {
        entityType.gunControl.isBatter = true;
        //按射速定时调用普通射击的动画方法
        // Only when not already running: a tap before the last round's call would add a second stream.
        if (!entityType.gunControl.IsInvoking("RecoilAnim0"))
        {
            // The first call runs at once, then repeats at the current gun's rate of fire plus
            // 0.05 s. Example: a rate of 0.1 gives a shot every 0.15 s.
            entityType.gunControl.InvokeRepeating("RecoilAnim0", 0.0f, entityType.gunControl.gun[Role.GetRole().CurrentGunType].GetGunRateOfFire() + 0.05f);
        }
        base.Enter(entityType);
    }

    public override void Execute(ActorRole entityType)
    {
        //多点触摸开火+转视角
        //得到指头按下的个数
        int TouchesCount = Input.touchCount;

        // The touch handling is the same as the idle state's, so the sight can still be steered
        // while firing.
        for (int i = 0; i < TouchesCount; i++)
        {
            //触摸开始第一下
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                Touch touch = Input.GetTouch(i);
                AirVector3.Set(touch.position.x, touch.position.y, 0.0f);
                rayMainCamera = Camera.mainCamera.ScreenPointToRay(AirVector3);
                //判断是否点击到UI
                if (!Physics.Raycast(rayMainCamera, out hit, entityType.CameraToUI))
                {
                    //视角移动
                    if (entityType.TouchNum == -1)
                    {
                        entityType.TouchNum = Input.GetTouch(i).fingerId;
                        entityType.gunControl.MoveSight(Input.GetTouch(i));
                        
                    }
                }

            }
            else if (Input.GetTouch(i).phase == TouchPhase.Ended)
            {
                entityType.gunControl.MoveSight(Input.GetTouch(i));
                if (entityType.TouchNum == Input.GetTouch(i).fingerId)
                {
                    entityType.TouchNum = -1;
                }
            }
            //视角移动
            if (entityType.TouchNum == Input.GetTouch(i).fingerId)
            {
                entityType.gunControl.MoveSight(Input.GetTouch(i));
            }
        }
        base.Execute(entityType);
    }
    public override void Exit(ActorRole entityType)
    {
        // Clears the flag set in Enter; the repeating RecoilAnim0 invoke is not stopped in this
        // method.
        entityType.gunControl.isBatter = false;
        base.Exit(entityType);
    }
    public override bool OnMessage(ActorRole entityType, Telegram telegram)
    {
        return base.OnMessage(entityType, telegram);
    }
}

/// <summary>
/// 主角投掷物状态
/// </summary>
public class ActorRole_FireInTheHoleState : State<ActorRole>
{
    /// <summary>
    /// Every method of this state defers to the base State class.
    /// </summary>
    static ActorRole_FireInTheHoleState instance;
    Ray rayMainCamera;//发射射线
    RaycastHit hit;
    Vector3 AirVector3 = new Vector3();
    public ActorRole_FireInTheHoleState() { }
    public static ActorRole_FireInTheHoleState Instance()
    {
        if (instance == null)
        {
            instance = new ActorRole_FireInTheHoleState();
        }
        return instance;
    }
    public override void Enter(ActorRole entityType)
    {
        base.Enter(entityType);
    }
    public override void Execute(ActorRole entityType)
    {
        base.Execute(entityType);
    }
    public override void Exit(ActorRole entityType)
    {
        base.Exit(entityType);
    }
    public override bool OnMessage(ActorRole entityType, Telegram telegram)
    {
        return base.OnMessage(entityType, telegram);
    }
}
