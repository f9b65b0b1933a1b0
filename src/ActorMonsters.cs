/*
 * Drives one enemy as a state-machine entity: ReState builds its state machine, picks the starting
 * state from the monster type and registers the enemy with EntityManager. After that, Update ticks
 * the machine each frame and HandleMessage passes telegrams to it. The public helpers here
 * (moving, firing, rerolling choices, spawning hit effects, dying) are called from the state
 * classes. Most state changes go out as zero-delay messages that this entity sends to its own ID.
 * The state machine exists only once ReState has run, so ReState has to be called before this
 * component's first Update.
 */
using UnityEngine;

public class ActorMonsters : BaseGameEntity {

    private StateMachine<ActorMonsters> actorMonsters;

    public EasyMotion2D.SpriteAnimation anim;
    public EasyMotion2D.SpriteRenderer render;

    public Monster mon;

    public GameInfor gameInfor;
    public bool isGetTo;

    public bool isFireCom;

    public float WaitTime;
    /// <summary>
    /// Set once death handling starts. The global state accepts move, fire, fire-wait and attack
    /// messages only while this is false, and the dying message only once it is true.
    /// </summary>
    public bool isDying;

    /// <summary>
    /// Mirrors the current state. On MSG_TEACHING_HIT the global state sends this value, cast to
    /// int, back to the entity as a message type.
    /// </summary>
    public M_ACTORSTATE MonsterState;

    /// <summary>
    /// FireType, MoveType, IdleType and FirePointIndex are rerolled by M_Random and read by the
    /// states.
    /// </summary>
    public int FireType;
    public int MoveType;
    public int IdleType;
    public int FirePointIndex;

    /// <summary>
    /// Set by the first MSG_HEADSHOT, so the headshot effect and MSG_HEADSHOT_OK happen only once
    /// per enemy.
    /// </summary>
    public bool IsHeadShot;


    /// <summary>
    /// Scratch vector reused by several methods; its contents are only meaningful right after each
    /// Set.
    /// </summary>
    Vector3 AirVector3;
    public int ID;


    void Start()
    {

        AirVector3 = new Vector3();

    }

    void Update()
    {
        actorMonsters.SMUpdate();
    }

    public StateMachine<ActorMonsters> GetFSM()
    {
        return actorMonsters;
    }

    /// <summary>
    /// Teaching monsters never fetch anim or render, so code paths that use those (M_Move, the
    /// non-teaching branch of SetBitInfor) serve only the other types.
    /// </summary>
    public void ReState(int id)
    {
        mon = GetComponent<Monster>();
        
        if (mon.M_Type != M_TYPE.M_TYPE_TEACHING)
        {
            anim = GetComponent<EasyMotion2D.SpriteAnimation>();
            render = GetComponent<EasyMotion2D.SpriteRenderer>();
        }

        gameInfor = GameInfor.GetGameInfor();

        // Runs after the GetComponent calls because the non-teaching branch of SetBitInfor uses
        // render.
        SetBitInfor(mon.M_Type);

        ID = id;
        actorMonsters = new StateMachine<ActorMonsters>(this);
        SetID(id);

        // The global state is installed before the current state, so every type gets it, even a
        // type matched by no case below.
        actorMonsters.SetGlobalStateState(ActorMonsters_GlobalState.Instance());
        // Teaching monsters start idle. Boss, general, barrel and NOMOVE1 start in the move state.
        // Any other type is left with no current state.
        switch (mon.M_Type)
        {
            case M_TYPE.M_TYPE_TEACHING:
                MonsterState = M_ACTORSTATE.M_ACTORSTATE_IDLE;
                actorMonsters.SetCurrentState(ActorMonsters_IdleState.Instance());
                break;
            case M_TYPE.M_TYPE_BOSS:
                MonsterState = M_ACTORSTATE.M_ACTORSTATE_MOVE;
                actorMonsters.SetCurrentState(ActorMonsters_MoveState.Instance());
                break;
            case M_TYPE.M_TYPE_GENERAL:
                MonsterState = M_ACTORSTATE.M_ACTORSTATE_MOVE;
                actorMonsters.SetCurrentState(ActorMonsters_MoveState.Instance());
                break;
            case M_TYPE.M_TYPE_BARREL:
                MonsterState = M_ACTORSTATE.M_ACTORSTATE_MOVE;
                actorMonsters.SetCurrentState(ActorMonsters_MoveState.Instance());
                break;
            case M_TYPE.M_TYPE_NOMOVE1:
                MonsterState = M_ACTORSTATE.M_ACTORSTATE_MOVE;
                actorMonsters.SetCurrentState(ActorMonsters_MoveState.Instance());
                break;
        }
        // Registration comes last, once the ID and state machine are set up.
        EntityManager.Instance().RegisterEntity(this);
    }

    public override bool HandleMessage(Telegram telegram)
    {
        return actorMonsters.HandleMessage(telegram);
    }

    /// <summary>
    /// Non-teaching types scale the sprite renderer. Teaching types scale the transform in x and y
    /// and keep its z.
    /// </summary>
    public void SetBitInfor(M_TYPE type)
    {
        if (type != M_TYPE.M_TYPE_TEACHING)
        {
            render.localScale.Set(mon.scale, mon.scale);
        }
        else
        {
            AirVector3.Set(mon.scale, mon.scale, transform.localScale.z);
            transform.localScale = AirVector3;
        }
    }

    /// <summary>
    /// Each call moves the enemy by one M_MoveSpeed step along x toward obj, and returns true once
    /// the gap is under 2.5 units. Example: at x 0, target at x 10 and speed 1, the enemy moves to
    /// x 1 facing right and the call returns false.
    /// </summary>
    public bool M_Move(Transform obj)
    {
        if (Mathf.Abs(transform.position.x - obj.position.x) < 2.5f)
        {
            return true;
        }
        else
        {
            // The sign of the renderer's x scale makes the sprite face the direction of travel:
            // positive when moving right, negative when moving left.
            bool IsTransLeft = transform.position.x < obj.position.x?true:false;

            if (IsTransLeft)
            {
                render.localScale.x = mon.scale;

                AirVector3.Set(transform.position.x + mon.M_MoveSpeed, transform.position.y, transform.position.z);
                anim.transform.position = AirVector3;
            }
            else
            {
                render.localScale.x = -mon.scale;

                AirVector3.Set(transform.position.x - mon.M_MoveSpeed, transform.position.y, transform.position.z);
                anim.transform.position =AirVector3;
            }

        }
        return false;
    }

    /// <summary>
    /// While a SmokeControl exists under the gun control's SpeF, the shot is put off and retried
    /// every M_FireSpeed seconds through Invoke. Otherwise the fire message goes to this entity at
    /// once.
    /// </summary>
    public void M_Fire()
    {
        if (GunControl.GetGunControl().SpeF.GetComponentInChildren<SmokeControl>() == null)
        {
            MessageDispatcher.Instance().DispatchMessage(0.0f, ID, ID, (int)MESSAGE_TYPE.MSG_MONSTER_FIRE, this, null);
        }
        else
        {
            Invoke("M_Fire", mon.M_FireSpeed);
        }
    }


    public void M_MoveMes() {

        // Sent at once: the fire state's 0.5 s Invoke already gives the wait, and a pause cancels it.
        MessageDispatcher.Instance().DispatchMessage(0.0f, ID, ID, (int)MESSAGE_TYPE.MSG_MONSTER_MOVE, this, null);


    }
    /// <summary>
    /// Called by Invoke; isDying guards against sending the dying message twice.
    /// </summary>
    public void InvokTeaching()
    {
        if (!isDying)
        {
            isDying = true;
            MessageDispatcher.Instance().DispatchMessage(0.0f, ID, ID, (int)MESSAGE_TYPE.MSG_MONSTER_DIEING, this, null);
        }
    }
    /// <summary>
    /// Type chooses which field to reroll, and other values change nothing. Unity's integer
    /// Random.Range excludes the upper bound, so FireType is 0 or 1, IdleType is 0 to 2, MoveType
    /// is 0 to 2 (1 or 2 only for NOMOVE1), and FirePointIndex is an index into firePoint.
    /// </summary>
    public void M_Random(int Type)
    {
        switch (Type)
        {
            case 0:
                FireType = Random.Range(0, 2);
                break;
            case 1:
                if (mon.M_Type == M_TYPE.M_TYPE_NOMOVE1)
                {
                    MoveType = Random.Range(1, 3);
                }
                else
                {
                    MoveType = Random.Range(0, 3);
                }
                break;
            case 2:
                IdleType = Random.Range(0, 3);
                break;
            case 3:
                FirePointIndex = Random.Range(0, mon.firePoint.Length);
                break;
        }
    }

    public void PlayGoMusic()
    {
        // The sound name is the prefix followed by GoMusic. For example, GoMusic 2 gives
        // "Npc_step_02".
        MusicManager.Instance.PlaySpe("Npc_step_0" + mon.GoMusic);
    }

    public void Died()
    {
        // Range(0, 100) < 7 is true for 7 of the 100 values, so there is a 7% chance of a drop,
        // and only when LevelID is above 1.
        if (Random.Range(0, 100) < 7 && GlobeLoadData.LevelID > 1)
            Drop();
        Destroy(gameObject);
    }

    /// <summary>
    /// Spawns the hole at pos moved 0.8 toward negative z, parented under Father.
    /// </summary>
    public void LoadBulletHole(Vector3 pos,Transform Father)
    { 
        GameObject BulletHole = Resources.Load("Prefab/BulletHole") as GameObject;

        AirVector3.Set(pos.x, pos.y, pos.z - 0.8f);
        GameObject BullHo = (GameObject)Instantiate(BulletHole, AirVector3, Quaternion.identity);
        BullHo.transform.parent = Father;
        BullHo.transform.name = "BulletHole";
    }

    public void LoadBulletSpe(Vector3 pos, Transform Father)
    {
        GameObject BulletSpe = Resources.Load("Prefab/TargetSpe") as GameObject;

        AirVector3.Set(pos.x, pos.y, pos.z - 0.8f);
        GameObject BullSpe = (GameObject)Instantiate(BulletSpe, AirVector3, Quaternion.identity);


        // The effect is scaled by the monster's scale in x and y.
        AirVector3.Set(mon.scale, mon.scale, 1);
        BullSpe.transform.localScale = AirVector3;
        BullSpe.transform.parent = Father;
        BullSpe.transform.name = "TargetSpe";
    }

    public void LoadHeadshotSpe(Vector3 pos, Transform Father)
    {
        GameObject BulletSpe = Resources.Load("Prefab/HeadshotSpe") as GameObject;


        // Placed 70 units above pos and 0.8 toward negative z.
        AirVector3.Set(pos.x, pos.y + 70, pos.z - 0.8f);
        GameObject BullSpe = (GameObject)Instantiate(BulletSpe, AirVector3, Quaternion.identity);


        AirVector3.Set(mon.scale, mon.scale, 1);
        BullSpe.transform.localScale = AirVector3;
        BullSpe.transform.parent = Father;
        BullSpe.transform.name = "HeadshotSpe";
    }

    /// <summary>
    /// Spawns a pickup and rolls r from 0 to 99 to pick its tier.
    /// </summary>
    void Drop()
    {
        GameObject Dr = Resources.Load("Prefab/Drop") as GameObject;
        GameObject Drops = (GameObject)Instantiate(Dr, transform.position, Quaternion.identity);

        // When isUPBilling is 1: r 0-2 gives tier four, 3-9 tier three, 10-19 tier two, 20-39 tier
        // one. Otherwise the first two branches are skipped, so r 0-19 all give tier two. Any r of
        // 40 or more gives a non-gun item, with type 1 and its DropString index.
        int r = Random.Range(0, 100);

        string TempDrop = string.Empty;

        if (r < 3 && Player.GetPlayer().isUPBilling == 1)
        {
            GunInfor tempGun = (GunInfor)LoadGunInfor.DropLV_four[Random.Range(0, LoadGunInfor.DropLV_four.Count)];
            TempDrop = tempGun.Name;
            Drops.GetComponent<Drop>().SetType(0, tempGun.ID);

        }
        else if (r < 10 && Player.GetPlayer().isUPBilling == 1)
        {
            GunInfor tempGun = (GunInfor)LoadGunInfor.DropLV_three[Random.Range(0, LoadGunInfor.DropLV_three.Count)];
            TempDrop = tempGun.Name;

            Drops.GetComponent<Drop>().SetType(0, tempGun.ID);
        }
        else if (r < 20)
        {
            GunInfor tempGun = (GunInfor)LoadGunInfor.DropLV_two[Random.Range(0, LoadGunInfor.DropLV_two.Count)];
            TempDrop = tempGun.Name;
            Drops.GetComponent<Drop>().SetType(0, tempGun.ID);
        }
        else if (r < 40)
        {
            GunInfor tempGun = (GunInfor)LoadGunInfor.DropLV_one[Random.Range(0, LoadGunInfor.DropLV_one.Count)];
            TempDrop = tempGun.Name;
            Drops.GetComponent<Drop>().SetType(0, tempGun.ID);
        }
        else
        {
            int ra;
            if (Player.GetPlayer().SelectedGrenadeID.Length == 0)//如果玩家没有携带手雷，但仍抓到手雷就换成绷带
            {
                // With an empty SelectedGrenadeID, the exclusive upper bound of Length - 1 leaves
                // the last DropString entry out of the pick.
                ra = Random.Range(0, gameInfor.DropString.Length - 1);
                TempDrop = gameInfor.DropString[ra];
            }
            else
            {
                ra = Random.Range(0, gameInfor.DropString.Length);
                TempDrop = gameInfor.DropString[ra];
            }

            Drops.GetComponent<Drop>().SetType(1, ra);
        }



        Debug.Log("掉落 : " + TempDrop);
        // The pickup's texture is loaded under Drop/ by the chosen name. Its sprite size and the
        // collider's x and y then follow the texture's pixel size, and the collider keeps its z.
        Texture2D t = Resources.Load("Drop/" + TempDrop) as Texture2D;
        Drops.GetComponent<MeshRenderer>().material.mainTexture = t;

        Drops.GetComponent<SimpleSprite>().width = t.width;
        Drops.GetComponent<SimpleSprite>().height = t.height;
        Drops.GetComponent<SimpleSprite>().pixelDimensions.x = t.width;
        Drops.GetComponent<SimpleSprite>().pixelDimensions.y = t.height;

        AirVector3.Set(t.width, t.height, Drops.GetComponent<BoxCollider>().size.z);
        Drops.GetComponent<BoxCollider>().size = AirVector3;

        AirVector3.Set(mon.scale,mon.scale,1);
        Drops.transform.localScale = AirVector3;

        Drops.name = TempDrop;
        // The pickup is parented under the scene object named "Drop" and renamed to the item name.
        Drops.transform.parent = GameObject.Find("Drop").transform;


        Dr = null;
        Resources.UnloadAsset(Dr);

        t = null;
        Resources.UnloadAsset(t);
    }
}
