/*
 * Runs one level of play by owning a finite-state machine. Start builds the machine with a global
 * state and a first state, either teaching on levels 0 and 1 or start on other levels, and Update
 * ticks it every frame. The state classes steer it through telegrams that arrive at HandleMessage,
 * and they read and write its public counters and flags directly. Spawning goes through a chain of
 * Invoke delays: DismReady, then DismGo, then CycleLoadMon, which spawns one batch and sends GAME
 * back to this entity. DismWin turns the counters into score, stars and saved inventory and hands
 * them to CheckOut.
 */
using UnityEngine;

public class ActorGame : BaseGameEntity
{
    /// <summary>
    /// Created in ReState. Every telegram and every per-frame update for this entity passes through
    /// it.
    /// </summary>
    private StateMachine<ActorGame> actorGame;
    public Easy2DControl easy2d;

    public GameInfor gameInfor;

    public GameObject MonsterFather;
    public UIPanelManager WarnUIManager;

    /// <summary>
    /// TeachingNum starts at -1, and the teaching state's Enter raises it to 0. CurTeachingNum
    /// follows one step behind, so the teaching state runs a step only when TeachingNum has moved
    /// past it.
    /// </summary>
    public int TeachingNum = -1;
    public int CurTeachingNum = -1;
    /// <summary>
    /// Holds Time.time in whole seconds from when the start state was entered. DismWin subtracts it
    /// from the current time to get the seconds played.
    /// </summary>
    public int GameTime = 0;
    public int KillNum = 0;
    /// <summary>
    /// Holds the player's lifetime kill count, loaded in the start state. The global state stops
    /// raising it at 1100. KillNum counts only this level.
    /// </summary>
    public int AllKillMon = 0;
    public int HeadshotNum = 0;
    public G_ACTORSTATE GameState;
    public bool isSkip = false;
    /// <summary>
    /// The start state sets this on level 1. While it is set, the load state spawns without
    /// advancing the batch counter, so the same batch comes again.
    /// </summary>
    public bool isloop = false;
    public int HitMonNum = 0;
    public int ArrowNum = 0;
    public int TeachingTextNum = 0;
    public int TeachingSpecialNum = 0;
    public Arrow arrow;
    public GameObject GroupMonster;
    public WordFlash GroupDikuan;
    /// <summary>
    /// Set while the delayed spawn of the last batch is pending. The game state neither ends the
    /// level nor asks for a load while it is set. CycleLoadMon clears it after spawning.
    /// </summary>
    public bool isWaitLoadMon;
    public bool isLoad = false;
    public bool isWin = false;


    void Start()
    {

        GameState = G_ACTORSTATE.G_ACTORSTATE_START;
        ReState();
    }


    void Update()
    {
        actorGame.SMUpdate();
    }
    void ReState()
    {
        actorGame = new StateMachine<ActorGame>(this);
        SetID((int)EActorRole.EActorRole_Game);

        // The global state's OnMessage holds every transition between the other states, as well as
        // the counter updates.
        actorGame.SetGlobalStateState(ActorGame_GlobalState.Instance());

        // Levels 0 and 1 open with the tutorial. The teaching sequence later sends START to this
        // entity to begin normal play.
        if (GameInfor.GetGameInfor().Game_LevelID == 0 || GameInfor.GetGameInfor().Game_LevelID == 1)
        {
            actorGame.SetCurrentState(ActorGame_TeachingState.Instance());
        }
        else
        {
            actorGame.SetCurrentState(ActorGame_StartState.Instance());
        }
        // Registration comes after SetID. The states address this entity through ID() when they
        // dispatch telegrams.
        EntityManager.Instance().RegisterEntity(this);
    }


    public override bool HandleMessage(Telegram telegram)
    {
        return actorGame.HandleMessage(telegram);
    }
    public StateMachine<ActorGame> GetFSM()
    {
        return actorGame;
    }
    /// <summary>
    /// Part of the opening sequence. The start state shows ReadyPanel and invokes this method after
    /// 1.5 s. It shows GoPanel, and 1.5 s later DismGo runs, which spawns the first batch 0.7 s
    /// after that, about 3.7 s after entry in total.
    /// </summary>
    public void DismReady()
    {
        WarnUIManager.BringIn("GoPanel");
        Invoke("DismGo", 1.5f);
    }
    public void DismGo()
    {
        WarnUIManager.Dismiss();
        Invoke("CycleLoadMon", 0.7f);
        MusicManager.Instance.PlaySpe("GameStart_ready");

    }
    public void CycleLoadMon()
    {
        // Monster indices continue two past the last one spawned. For example, with
        // Game_CurrentMonsterNum 5 and a batch of 3, indices 7, 8 and 9 spawn, and
        // Game_CurrentMonsterNum ends at 9.
        int start = GameInfor.GetGameInfor().Game_CurrentMonsterNum + 2;
        int end = start + GameInfor.GetGameInfor().Game_Monster[GameInfor.GetGameInfor().Game_LevelID][GameInfor.GetGameInfor().Game_CurrentBatchNum];
        int[] bpoint;
        // Draws one birth-point index per monster in the batch, out of easy2d.BirthPoint.Length
        // points. bpoint[i - start] maps the loop index back to 0.
        bpoint = GameInfor.GetNotRepeatedInt(GameInfor.GetGameInfor().Game_Monster[GameInfor.GetGameInfor().Game_LevelID][GameInfor.GetGameInfor().Game_CurrentBatchNum], easy2d.BirthPoint.Length);
        for (int i = start; i < end; i++)
        {
            GameInfor.GetGameInfor().Game_CurrentMonsterNum = i;
            easy2d.InstantiateNpc0(i, bpoint[i - start], GameInfor.GetGameInfor().Game_Difficulty);
        }
        // Advances once per batch. The game state compares this counter with the number of batches
        // in the level to decide when the level is finished.
        GameInfor.GetGameInfor().Game_CurrentBatchNum++;
        // With a delay of 0, the global state moves the machine to the game state.
        MessageDispatcher.Instance().DispatchMessage(0, ID(), ID(), (int)G_ACTORSTATE.G_ACTORSTATE_GAME, this, null);
        //---消息发送

        isWaitLoadMon = false;
    }
    /// <summary>
    /// Builds the end-of-level results. Integral and AllIntegral come from kills and difficulty,
    /// stars come from the Role integral measured against grade, and the remaining consumables are
    /// saved back to Player.
    /// </summary>
    public void DismWin()
    {
        WarnUIManager.Dismiss();
        Player.GetPlayer().SetAllKillMon(AllKillMon);
        int Integral = 0;
        int AllIntegral = 0;
        int KillMonAllIntegral = 100;
        Debug.Log("KillNum" + KillNum);

        switch (GlobeLoadData.Difficulty)
        {
            case 0:
                // Difficulty 0, second factor: 10 kills and 4 headshots give 10*100 + 4*20 = 1080,
                // which is then scaled by the level factor. AllIntegral uses the same formula with
                // every monster of the level counted as both a kill and a headshot.
                Integral = (int)((1 + 5 * GlobeLoadData.LevelID / 100) * (KillNum * 1 * KillMonAllIntegral + HeadshotNum * 0.2f * KillMonAllIntegral));
                AllIntegral = (int)((1 + 5 * GlobeLoadData.LevelID / 100) * (GameInfor.GetGameInfor().Game_AllMonster * 1 * KillMonAllIntegral + GameInfor.GetGameInfor().Game_AllMonster * 0.2f * KillMonAllIntegral));
                break;
            case 1:
                Integral = (int)((1.5f + 10 * GlobeLoadData.LevelID / 100) * (KillNum * 1.5f * KillMonAllIntegral + HeadshotNum * 0.3f * KillMonAllIntegral));
                AllIntegral = (int)((1.5f + 10 * GlobeLoadData.LevelID / 100) * (GameInfor.GetGameInfor().Game_AllMonster * 1.5f * KillMonAllIntegral + GameInfor.GetGameInfor().Game_AllMonster * 0.3f * KillMonAllIntegral));
                break;
            case 2:
                Integral = (int)((2 + 15 * GlobeLoadData.LevelID / 100) * (KillNum * 2 * KillMonAllIntegral + HeadshotNum * 0.4f * KillMonAllIntegral));
                AllIntegral = (int)((2 + 15 * GlobeLoadData.LevelID / 100) * (GameInfor.GetGameInfor().Game_AllMonster * 2 * KillMonAllIntegral + GameInfor.GetGameInfor().Game_AllMonster * 0.4f * KillMonAllIntegral));
                break;
        }

        int KillMonInter = 300;
        int AllGrade = 0;
        int grade = 1;

        int StarNum = 0;

        // Takes 1% off per minute played and 0.1 per missing HP point below 100. Example: integral
        // 1000, 180 s played and HP 80 give 1000*0.97 = 970, then 970 - 2 = 968.
        Role.GetRole().Integral = (int)((1 - (Time.time - GameTime) / 60 * 0.01f) * Role.GetRole().Integral);
        Role.GetRole().Integral = (int)(Role.GetRole().Integral - (100 - Role.GetRole().RoleHP) * 0.1f);

        // Example: 10 monsters and HP 80 give 3000 - 20*0.1*300 = 2400, and three minutes of play
        // bring it to 2400*0.97 = 2328. A Role integral of 968 is 0.42 of 2328, which earns one
        // star.
        grade = (int)(GameInfor.GetGameInfor().Game_AllMonster * KillMonInter - (100 - Role.GetRole().RoleHP) * 0.1f * KillMonInter);
        grade = (int)(grade * (1 - (Time.time - GameTime) / 60 * 0.01f));
        // Ten monsters give 3000 + 600 = 3600.
        AllGrade = (int)(GameInfor.GetGameInfor().Game_AllMonster * KillMonInter + GameInfor.GetGameInfor().Game_AllMonster * 0.2f * KillMonInter);
        // On a win, a ratio below 0.5 earns one star, below 0.8 two stars, and anything higher
        // three. A loss always earns zero.
        if (isWin)
        {
            if ((float)Role.GetRole().Integral / grade < 0.5f)
            {
                StarNum = 1;
            }
            else if ((float)Role.GetRole().Integral / grade < 0.8f)
            {
                StarNum = 2;
            }
            else
            {
                StarNum = 3;
            }
        }
        else
        {
            StarNum = 0;
        }

        // Writes the remaining bullets, drugs and grenades back to the player record. Only grenade
        // slots whose SelectedGrenadeID entry is 1 are saved.
        Player.GetPlayer().SetGunBullet();
        Player.GetPlayer().SetDrugNum(Role.GetRole().Drug);
        //拿到使用过的手雷种类
        for (int i = 0; i < Role.role.Grenade.Length; i++)
        {
            if (Player.GetPlayer().SelectedGrenadeID[i] == 1)
            {
                Player.GetPlayer().SetGrenadeNum(i, Role.role.Grenade[i]);
            }
        }
        // Maps the selected armor name to its slot index. Any other name leaves the armor value
        // unsaved.
        switch (Player.GetPlayer().SelectedArmorID)
        {
            case "Armor0":
                Player.GetPlayer().SetArmorCurV(0, Role.role.RoleArmor);
                break;
            case "Armor1":
                Player.GetPlayer().SetArmorCurV(1, Role.role.RoleArmor);
                break;
            case "Armor2":
                Player.GetPlayer().SetArmorCurV(2, Role.role.RoleArmor);
                break;
            case "Armor3":
                Player.GetPlayer().SetArmorCurV(3, Role.role.RoleArmor);
                break;
            case "Armor4":
                Player.GetPlayer().SetArmorCurV(4, Role.role.RoleArmor);
                break;
        }
        // A loss halves the integral with integer division, so 1080 becomes 540.
        if (Integral != 0)
        {
            if (!isWin)
            {
                Integral = Integral / 2;
            }
        }

        // Negative values are raised to 0 before they reach the checkout. AllIntegral is passed as
        // it is.
        CheckOut.GetCheckOut().BrCheckOut((int)(Time.time - GameTime),
            (KillNum <= 0 ? 0 : KillNum),
            (HeadshotNum <= 0 ? 0 : HeadshotNum),
            (Role.GetRole().Integral <= 0 ? 0 : Role.GetRole().Integral),
            (AllGrade <= 0 ? 0 : AllGrade),
            (StarNum <= 0 ? 0 : StarNum),
            (Integral <= 0 ? 0 : Integral),
            AllIntegral,
            isWin);

    }
    /// <summary>
    /// Calls Died on every active ActorMonsters found under MonsterFather.
    /// </summary>
    public void ClearAllMon()
    {
        ActorMonsters[] mon = MonsterFather.GetComponentsInChildren<ActorMonsters>();
        for (int i = 0; i < mon.Length; i++)
        {
            mon[i].Died();
        }
    }
    public void AllMonToTeaching()
    {
        ActorMonsters[] mon = MonsterFather.GetComponentsInChildren<ActorMonsters>();
        for (int i = 0; i < mon.Length; i++)
        {
            // MSG_MONSTER_TEACHING goes to every live monster; AllMonContinue sends MSG_TEACHING_HIT to
            // undo it.
            MessageDispatcher.Instance().DispatchMessage(0, ID(), mon[i].ID, (int)MESSAGE_TYPE.MSG_MONSTER_TEACHING, this, null);
        }
    }
    public void AllMonContinue()
    {
        ActorMonsters[] mon = MonsterFather.GetComponentsInChildren<ActorMonsters>();
        for (int i = 0; i < mon.Length; i++)
        {
            MessageDispatcher.Instance().DispatchMessage(0, ID(), mon[i].ID, (int)MESSAGE_TYPE.MSG_TEACHING_HIT, this, null);
        }
    }

}
