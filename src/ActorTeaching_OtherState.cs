/// <summary>
/// Tutorial steps for reloading, health, healing, firing, grenades and switching guns, each a State
/// for an ActorTeaching entity reached through a lazily created shared Instance(). Enter stores the
/// entity, sends G_ACTORSTATE_TOTEACHING to the game with no delay, opens a prompt through
/// ActorRole.acRole.TC and hooks a listener on its NextBut. Each listener closes the prompt,
/// unhooks itself, highlights one control and starts the guide arrow toward it. Where a step
/// finishes, it clears the highlight, then sends G_ACTORSTATE_CONTINUE_ALLMON to the game and
/// T_ACTORSTATE_IDLESTATE to the entity; multi-stage steps poll an arrowId counter in Execute.
/// </summary>
public class ActorTeaching_ReLoading : State<ActorTeaching>
{
    /// <summary>
    /// Shared object handed out by Instance(), created on the first call and never cleared in this
    /// class.
    /// </summary>
    static ActorTeaching_ReLoading instance;
    /// <summary>
    /// Set on every Enter and read by the listeners and ReLoading_Two, so they need Enter to have
    /// run first; with one shared instance it is the most recently entered entity.
    /// </summary>
    ActorTeaching entity;

    public ActorTeaching_ReLoading()
    {
    }

    public static ActorTeaching_ReLoading Instance()
    {
        if (instance == null)
        {
            instance = new ActorTeaching_ReLoading();
        }
        return instance;
    }

    public override void Enter(ActorTeaching entityType)
    {
        entity = entityType;
        // G_ACTORSTATE_TOTEACHING is sent to the game before this step sets up its own highlight and
        // prompt, as the trailing comment says, to leave the previous state first.
        MessageDispatcher.Instance().DispatchMessage(
            0.0f,
            entityType.ID(),
            (int)EActorRole.EActorRole_Game,
            (int)G_ACTORSTATE.G_ACTORSTATE_TOTEACHING,
            entityType, null); // 退出之前的状态；
        entity.JustHighlight();
        ActorRole.acRole.TC.BrTeaching(true, "没有子弹怎么可以，快快换弹夹吧！");
        // Listener_One removes itself on its first run, so one Next click advances this step once.
        ActorRole.acRole.TC.NextBut.SetValueChangedDelegate(Listener_One);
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

    void Listener_One(IUIObject obj)
    {
        ActorRole.acRole.TC.DisTeaching();
        ActorRole.acRole.TC.NextBut.RemoveValueChangedDelegate(Listener_One);
        entity.BrHighlight(entity.ReloadingBut);
        // The arrow is placed 60 units left of and below the first reload button, at z -64,
        // pointing up and right toward it.
        entity.arrow.MaxNum = -1;
        entity.arrow.Star(new UnityEngine.Vector3(entity.ReloadingBut[0].transform.position.x - 60.0f, entity.ReloadingBut[0].transform.position.y - 60.0f, -64.0f), false, ARROW_DIR.RIGHT_UP);
		UnityEngine.Debug.Log("装弹教学");
		// The player's reloading-tutorial setting is turned off here, when the button is pointed
		// out, rather than when the step finishes in ReLoading_Two.
		Player.GetPlayer().SetTeachingReLoading(false);
    }

    /// <summary>
    /// Finishing stage called from outside this state; it ends the highlight and the arrow and
    /// relies on entity from an earlier Enter.
    /// </summary>
    public void ReLoading_Two()
    {
        entity.DisHighlight();
        entity.arrow.End();
        // G_ACTORSTATE_CONTINUE_ALLMON to the game starts the third tutorial phase; the second
        // message, idle to the entity itself, follows it so the phase change is dispatched first.
        MessageDispatcher.Instance().DispatchMessage(
            0.0f,
            entity.ID(),
            (int)EActorRole.EActorRole_Game,
            (int)G_ACTORSTATE.G_ACTORSTATE_CONTINUE_ALLMON,
            entity, null); // 教学第三阶段
        MessageDispatcher.Instance().DispatchMessage(
            0.0f,
            entity.ID(),
            entity.ID(), // 自己
            (int)T_ACTORSTATE.T_ACTORSTATE_IDLESTATE,
            entity, null);
    }
}

public class ActorTeaching_HpState : State<ActorTeaching>
{
    static ActorTeaching_HpState instance;
    ActorTeaching entity;
	/// <summary>
	/// Stage counter: 0 while the health prompt or its arrow is active, 1 while the armor prompt or
	/// its arrow is active, 2 once the step has finished.
	/// </summary>
	private int arrowId;

    public ActorTeaching_HpState()
    {
    }

    public static ActorTeaching_HpState Instance()
    {
        if (instance == null)
        {
            instance = new ActorTeaching_HpState();
        }
        return instance;
    }

    public override void Enter(ActorTeaching entityType)
    {

        entity = entityType;
        MessageDispatcher.Instance().DispatchMessage(
            0.0f,
            entityType.ID(),
            (int)EActorRole.EActorRole_Game,
            (int)G_ACTORSTATE.G_ACTORSTATE_TOTEACHING,
            entityType, null); // 退出之前的状态；
        entity.JustHighlight();
        ActorRole.acRole.TC.BrTeaching(true, "呀，被敌人打中了，敌人打中后你将损失血量，当血量为0时即死亡。");
        ActorRole.acRole.TC.NextBut.SetValueChangedDelegate(Listener_One);
        // Reset on each Enter because the shared instance keeps the value from its previous use.
        arrowId = 0;
        base.Enter(entityType);
    }
    public override void Execute(ActorTeaching entityType)
    {
        // Advances only when the arrow reports neither isSlide nor isStar and TC.isArrow is false;
        // TC.isArrow stays true from BrTeaching until DisTeaching, so nothing moves on while a
        // prompt is open. Trace: after Enter, stage 0 waits; Next runs Listener_One, which closes
        // the prompt and starts the health arrow; once that arrow is idle, this branch opens the
        // armor prompt.
        if (arrowId == 0 && !entity.arrow.isSlide && !entity.arrow.isStar && !ActorRole.acRole.TC.isArrow)
        {
            arrowId = 1;
            // Drops the health-bar highlight and restores the prompt highlight before the armor
            // text appears.
            entity.DisHighlight();
            entity.JustHighlight();
            ActorRole.acRole.TC.BrTeaching(true, "不要担心，护甲可以帮你抵挡子弹，当护甲为0时，你才开始消耗血量。");
            ActorRole.acRole.TC.NextBut.SetValueChangedDelegate(Listener_Two);
        }
        else if (arrowId == 1 && !entity.arrow.isSlide && !entity.arrow.isStar && !ActorRole.acRole.TC.isArrow)
        {
            // Set to 2 before dispatching, so neither branch matches on later frames.
            arrowId = 2;
            entity.DisHighlight();
            MessageDispatcher.Instance().DispatchMessage(
             0.0f,
             entity.ID(),
             (int)EActorRole.EActorRole_Game,
             (int)G_ACTORSTATE.G_ACTORSTATE_CONTINUE_ALLMON,
             entity, null); // 教学第三阶段
            MessageDispatcher.Instance().DispatchMessage(
            0.0f,
            entity.ID(),
            entity.ID(), // 自己
            (int)T_ACTORSTATE.T_ACTORSTATE_IDLESTATE,
            entity, null);
        }
        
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

    void Listener_One(IUIObject obj)
    {
        ActorRole.acRole.TC.DisTeaching();
        ActorRole.acRole.TC.NextBut.RemoveValueChangedDelegate(Listener_One);
        entity.BrHighlight(entity.Role_HP);
        entity.arrow.MaxNum = 2;
        // The arrow sits 80 units right of and 50 below the HP display, pointing up and left at
        // it.
        entity.arrow.Star(new UnityEngine.Vector3(ActorRole.acRole.GameUI.uiHP.transform.position.x + 80.0f, ActorRole.acRole.GameUI.uiHP.transform.position.y - 50.0f, -64.0f), true, ARROW_DIR.LEFT_UP);
    }
    void Listener_Two(IUIObject obj)
    {
        ActorRole.acRole.TC.DisTeaching();
        ActorRole.acRole.TC.NextBut.RemoveValueChangedDelegate(Listener_Two);
        // Same pattern as Listener_One, aimed at the armor display; once this arrow is idle,
        // Execute's stage-1 branch finishes the step.
        entity.BrHighlight(entity.Role_Armor);
        entity.arrow.MaxNum = 2;
        entity.arrow.Star(new UnityEngine.Vector3(ActorRole.acRole.GameUI.uiArmor.transform.position.x + 80.0f, ActorRole.acRole.GameUI.uiArmor.transform.position.y - 50.0f, -64.0f), true, ARROW_DIR.LEFT_UP);
    }
}

public class ActorTeaching_DrugState : State<ActorTeaching>
{
    static ActorTeaching_DrugState instance;
    ActorTeaching entity;
    private int arrowId;

    public ActorTeaching_DrugState()
    {
    }

    public static ActorTeaching_DrugState Instance()
    {
        if (instance == null)
        {
            instance = new ActorTeaching_DrugState();
        }
        return instance;
    }

    public override void Enter(ActorTeaching entityType)
    {
        entity = entityType;
        MessageDispatcher.Instance().DispatchMessage(
            0.0f,
            entityType.ID(),
            (int)EActorRole.EActorRole_Game,
            (int)G_ACTORSTATE.G_ACTORSTATE_TOTEACHING,
            entityType, null); // 退出之前的状态；
        entity.JustHighlight();
        ActorRole.acRole.TC.BrTeaching(true, "您的血量过低，快使用医疗包治疗！");
        ActorRole.acRole.TC.NextBut.SetValueChangedDelegate(Listener_One);
        arrowId = 0;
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

    /// <summary>
    /// Second stage, called from outside this state: it ends the arrow and opens the follow-up
    /// prompt, whose Listener_Two finishes the step; it needs entity from Enter.
    /// </summary>
    public void ClickDrug()
    {
        entity.arrow.End();
        entity.JustHighlight();
        ActorRole.acRole.TC.BrTeaching(true, "血量包可通过商城购买或战斗中掉落，每个血量包将40%的生命。");
        ActorRole.acRole.TC.NextBut.SetValueChangedDelegate(Listener_Two);
    }

    void Listener_One(IUIObject obj)
    {
        ActorRole.acRole.TC.DisTeaching();
        ActorRole.acRole.TC.NextBut.RemoveValueChangedDelegate(Listener_One);
        entity.BrHighlight(entity.Drug);
        // One kit is added and the count redrawn before the arrow points at the button, giving the
        // player a kit for this step; the listener unhooks itself, so this runs once per Next
        // click on the first prompt.
        Role.GetRole().Drug++;
        ActorRole.acRole.GameUI.ReDrugNum();
        entity.arrow.MaxNum = -1;
        // The arrow sits 50 units left of and below the drug button, pointing up and right.
        entity.arrow.Star(new UnityEngine.Vector3(entity.Drug.transform.position.x - 50.0f, entity.Drug.transform.position.y - 50.0f, -64.0f), false, ARROW_DIR.RIGHT_UP);
    }
    void Listener_Two(IUIObject obj)
    {
        ActorRole.acRole.TC.DisTeaching();
        ActorRole.acRole.TC.NextBut.RemoveValueChangedDelegate(Listener_Two);
        entity.DisHighlight();
        MessageDispatcher.Instance().DispatchMessage(
         0.0f,
         entity.ID(),
         (int)EActorRole.EActorRole_Game,
         (int)G_ACTORSTATE.G_ACTORSTATE_CONTINUE_ALLMON,
         entity, null); // 教学第三阶段
        MessageDispatcher.Instance().DispatchMessage(
        0.0f,
        entity.ID(),
        entity.ID(), // 自己
        (int)T_ACTORSTATE.T_ACTORSTATE_IDLESTATE,
        entity, null);
    }
}

/// <summary>
/// Tutorial step for aiming and firing. arrowId runs 1 (aim arrow), 2 (fire prompt), 3 (fire
/// arrow), then finishes.
/// </summary>
public class ActorTeaching_FireState : State<ActorTeaching>
{
    static ActorTeaching_FireState instance;
    ActorTeaching entity;
	private int arrowId;

    public ActorTeaching_FireState()
    {
    }

    public static ActorTeaching_FireState Instance()
    {
        if (instance == null)
        {
            instance = new ActorTeaching_FireState();
        }
        return instance;
    }

    public override void Enter(ActorTeaching entityType)
    {
        entity = entityType;
        MessageDispatcher.Instance().DispatchMessage(
            0.0f,
            entityType.ID(),
            (int)EActorRole.EActorRole_Game,
            (int)G_ACTORSTATE.G_ACTORSTATE_TOTEACHING,
            entityType, null); // 退出之前的状态；
        entity.JustHighlight();
        ActorRole.acRole.TC.BrTeaching(true, "敌人出现啦，快移动准星瞄准敌人吧！！");
        ActorRole.acRole.TC.NextBut.SetValueChangedDelegate(Listener_One);
        arrowId = 0;
        base.Enter(entityType);
    }
    public override void Execute(ActorTeaching entityType)
    {
		// Stage 1: once the first aim slide is idle, it is replayed with the same start and end
		// points and the stage moves to 2, so the aim hint plays twice.
		if (arrowId == 1 && !entity.arrow.isSlide && !entity.arrow.isStar)
		{
			entity.arrow.MaxNum = 0;
			entity.arrow.SetPos(new UnityEngine.Vector3(-250.0f, -170.0f, entity.arrow.transform.position.z));
			entity.arrow.Star(new UnityEngine.Vector3(-100.0f, -170.0f, -64.0f), true, ARROW_DIR.RIGHT_UP);
			arrowId = 2;
		}
		else if (arrowId == 2 && !entity.arrow.isSlide && !entity.arrow.isStar)
		{
			// Stage 2: once the second slide is idle, Fire_Two swaps the arrow for the fire
			// prompt; arrowId stays 2 until Listener_Two sets 3.
			Fire_Two();
		}
		else if (arrowId == 3 && !entity.arrow.isSlide && !entity.arrow.isStar)
		{
			// Stage 3 ends the step by itself once the fire-button arrow is idle, with no further
			// click.
			entity.arrow.End();
			entity.DisHighlight();
            MessageDispatcher.Instance().DispatchMessage(
                    0.0f,
                    entity.ID(),
                    (int)EActorRole.EActorRole_Game,
                    (int)G_ACTORSTATE.G_ACTORSTATE_CONTINUE_ALLMON,
                    entity, null); // 教学第三阶段
            MessageDispatcher.Instance().DispatchMessage(
                0.0f,
                entity.ID(),
                entity.ID(), // 自己
                (int)T_ACTORSTATE.T_ACTORSTATE_IDLESTATE,
                entity, null);
		}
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

    void Listener_Two(IUIObject obj)
    {
        ActorRole.acRole.TC.DisTeaching();
        ActorRole.acRole.TC.NextBut.RemoveValueChangedDelegate(Listener_Two);
        entity.BrHighlight(entity.FireBut);
        entity.arrow.MaxNum = 2;
        // The arrow sits 60 units left of and 60 above the first fire button, pointing down and
        // right at it.
        entity.arrow.Star(new UnityEngine.Vector3(entity.FireBut[0].transform.position.x - 60.0f, entity.FireBut[0].transform.position.y + 60.0f, -64.0f), false, ARROW_DIR.RIGHT_DWON);
		arrowId = 3;
    }

    /// <summary>
    /// Ends the aim arrow and opens the fire prompt, hooking Listener_Two to its Next button.
    /// </summary>
    public void Fire_Two()
    {
        entity.arrow.End();
        ActorRole.acRole.TC.BrTeaching(true, "好的，快点射杀敌人吧！");
        ActorRole.acRole.TC.NextBut.SetValueChangedDelegate(Listener_Two);
    }

    void Listener_One(IUIObject obj)
    {

		arrowId = 1;
        ActorRole.acRole.TC.DisTeaching();
        ActorRole.acRole.TC.NextBut.RemoveValueChangedDelegate(Listener_One);
        entity.JustHighlight();
        entity.arrow.MaxNum = 0;
        // The arrow is moved to (-250, -170), keeping its current z, then slides toward (-100,
        // -170) at z -64.
        entity.arrow.SetPos(new UnityEngine.Vector3(-250.0f, -170.0f, entity.arrow.transform.position.z));
        entity.arrow.Star(new UnityEngine.Vector3(-100.0f, -170.0f, -64.0f), true, ARROW_DIR.RIGHT_UP);
    }
}


public class ActorTeaching_GrenadeState : State<ActorTeaching>
{
    static ActorTeaching_GrenadeState instance;
    ActorTeaching entity;
	/// <summary>
	/// 0 until the first Next click, 1 while the grenade arrow plays and its follow-up prompt is
	/// open, 2 once finished.
	/// </summary>
	int arrowId;

    public ActorTeaching_GrenadeState()
    {
    }

    public static ActorTeaching_GrenadeState Instance()
    {
        if (instance == null)
        {
            instance = new ActorTeaching_GrenadeState();
        }
        return instance;
    }

    public override void Enter(ActorTeaching entityType)
    {
        entity = entityType;
        MessageDispatcher.Instance().DispatchMessage(
            0.0f,
            entityType.ID(),
            (int)EActorRole.EActorRole_Game,
            (int)G_ACTORSTATE.G_ACTORSTATE_TOTEACHING,
            entityType, null); // 退出之前的状态；
        entity.JustHighlight();
		ActorRole.acRole.TC.BrTeaching(true, "来了一大波敌人，使用手雷可以范围攻击哦.");
        ActorRole.acRole.TC.NextBut.SetValueChangedDelegate(Listener_One);
		arrowId = 0;
        base.Enter(entityType);
    }
    public override void Execute(ActorTeaching entityType)
    {
		// When the grenade arrow is idle, it is ended and the second prompt opens; Listener_Two
		// later sets 2, so this branch stops matching.
		if (arrowId == 1 && !entity.arrow.isStar && !entity.arrow.isSlide)
		{
			entity.JustHighlight();
			entity.arrow.End();
			ActorRole.acRole.TC.BrTeaching(true, "拿好手雷，朝着敌人最密集的方向扔出去吧！");
			ActorRole.acRole.TC.NextBut.SetValueChangedDelegate(Listener_Two);
		}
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

    void Listener_One(IUIObject obj)
    {
        ActorRole.acRole.TC.DisTeaching();
        ActorRole.acRole.TC.NextBut.RemoveValueChangedDelegate(Listener_One);
        entity.BrHighlight(entity.Grenade);
        entity.arrow.MaxNum = 2;
        // The arrow sits 60 units left of and 60 above the first grenade button, pointing down and
        // right.
        entity.arrow.Star(new UnityEngine.Vector3(entity.Grenade[0].transform.position.x - 60.0f, entity.Grenade[0].transform.position.y + 60.0f, -64.0f), false, ARROW_DIR.RIGHT_DWON);
		arrowId = 1;
    }
    void Listener_Two(IUIObject obj)
    {
		// The player's grenade-tutorial setting is turned off when the last prompt is dismissed.
		Player.GetPlayer().SetTeachingGrenade(false);
        ActorRole.acRole.TC.DisTeaching();
        entity.DisHighlight();
        ActorRole.acRole.TC.NextBut.RemoveValueChangedDelegate(Listener_Two);
        // One grenade is added to the first slot and the count redrawn before the finishing
        // messages are sent.
        Role.GetRole().Grenade[0]++;
        ActorRole.acRole.GameUI.ReGrenadeNum();
		arrowId = 2;
        MessageDispatcher.Instance().DispatchMessage(
          0.0f,
          entity.ID(),
          (int)EActorRole.EActorRole_Game,
          (int)G_ACTORSTATE.G_ACTORSTATE_CONTINUE_ALLMON,
          entity, null); // 教学第三阶段
        MessageDispatcher.Instance().DispatchMessage(
        0.0f,
        entity.ID(),
        entity.ID(), // 自己
        (int)T_ACTORSTATE.T_ACTORSTATE_IDLESTATE,
        entity, null);
    }
}

//----------------换枪-----------------
public class ActorTeaching_ReplaceGun : State<ActorTeaching>
{
    static ActorTeaching_ReplaceGun instance;
    ActorTeaching entity;
	private int arrowId;


    public ActorTeaching_ReplaceGun()
    {
    }

    public static ActorTeaching_ReplaceGun Instance()
    {
        if (instance == null)
        {
            instance = new ActorTeaching_ReplaceGun();
        }
        return instance;
    }

    public override void Enter(ActorTeaching entityType)
    {
        entity = entityType;
        MessageDispatcher.Instance().DispatchMessage(
            0.0f,
            entityType.ID(),
            (int)EActorRole.EActorRole_Game,
            (int)G_ACTORSTATE.G_ACTORSTATE_TOTEACHING,
            entityType, null); // 退出之前的状态；
        entity.JustHighlight();
        ActorRole.acRole.TC.BrTeaching(true, "呀！该武器所有子弹已经用完，快更换武器吧！");
        ActorRole.acRole.TC.NextBut.SetValueChangedDelegate(Listener);
        arrowId = 0;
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

    void Listener(IUIObject obj)
    {
        ActorRole.acRole.TC.DisTeaching();
        ActorRole.acRole.TC.NextBut.RemoveValueChangedDelegate(Listener);
        // Highlights the right gun-switch control and points the arrow at its first element from
        // 50 units below and to the left.
        entity.BrHighlight(entity.RightReplaceGun);
        entity.arrow.MaxNum = -1;
        entity.arrow.Star(new UnityEngine.Vector3(entity.RightReplaceGun[0].transform.position.x - 50.0f, entity.RightReplaceGun[0].transform.position.y - 50.0f, -64.0f), false, ARROW_DIR.RIGHT_UP);
    }
}
