// 第一次教学；
public class TeachingControl : UnityEngine.MonoBehaviour
{
    public UIPanelManager GameUIManager;
    public UIButton Continuebut;
    public UnityEngine.GameObject ContinueImage;
    public UIButton Skipbut;
    public UnityEngine.GameObject SkipImage;
    public UIButton IKonwbut;
    public UnityEngine.GameObject IKonwImage;
    public SpriteText TeachingText;
    /// <summary>
    /// Button the ActorTeaching states hook and unhook their own listeners on; Start does not wire
    /// it here.
    /// </summary>
    public UIButton NextBut;
    public SimpleSprite arrow;
    /// <summary>
    /// True while a prompt is shown: BrTeaching sets it and DisTeaching clears it. It drives the
    /// bob in Update, and the HP tutorial step waits for it to be false.
    /// </summary>
    public bool isArrow;

    /// <summary>
    /// Bob direction: true moves down toward the low point, false moves back up to rest.
    /// </summary>
    private bool isType;
    private int OffsetV;
    /// <summary>
    /// Rest position of the arrow, read once in Start; the bob runs between this point and OffsetV
    /// units below it.
    /// </summary>
    private UnityEngine.Vector3 arrowPos;
    public float Speed;
    private UnityEngine.Vector3 airV3;
    void Start()
    {
        isArrow = false;
        isType = true;
        OffsetV = 5;
        airV3=new UnityEngine.Vector3();
        arrowPos = arrow.transform.localPosition;
        // All three buttons share one handler, which tells them apart by GameObject name.
        Continuebut.SetValueChangedDelegate(Listener);
        Skipbut.SetValueChangedDelegate(Listener);
        IKonwbut.SetValueChangedDelegate(Listener);
    }


    void Update()
    {
        if (isArrow)
        {
            if (isType)
            {
                airV3.Set(arrowPos.x, arrowPos.y - OffsetV, arrowPos.z);
                // Lerp with Speed as a per-frame fraction: at Speed 0.2 the 5-unit gap shrinks 5,
                // 4, 3.2 and so on, dropping under 0.5 after 11 frames, when the direction flips.
                // At Speed 0 the arrow never moves and never flips.
                arrow.transform.localPosition = UnityEngine.Vector3.Lerp(arrow.transform.localPosition, airV3, this.Speed);
                if (UnityEngine.Vector3.Distance(airV3, arrow.transform.localPosition) < 0.5f)
                {
                    isType = false;
                }
            }
            else
            {
                arrow.transform.localPosition = UnityEngine.Vector3.Lerp(arrow.transform.localPosition, arrowPos, this.Speed);
                if (UnityEngine.Vector3.Distance(arrowPos, arrow.transform.localPosition) < 0.5f)
                {
                    isType = true;
                }
            }
        }
    }

    private void Listener(IUIObject obj)
    {
        // Only the names ContinueBut, SkipBut and IKnowBut act; any other name does nothing.
        switch (obj.name)
        {
            case "ContinueBut":
                DisTeaching();
                MessageDispatcher.Instance().DispatchMessage(
                    0.0f,
                    (int)EActorRole.EActorRole_Game,  // sender
                    (int)EActorRole.EActorRole_Game,   // receiver
                    (int)G_ACTORSTATE.G_ACTORSTATE_NEXT,
                    this,
                    null);
                break;
            case "SkipBut":
                DisTeaching();
                 MessageDispatcher.Instance().DispatchMessage(
                    0.0f,
                    (int)EActorRole.EActorRole_Game,  // sender
                    (int)EActorRole.EActorRole_Game,   // receiver
                    (int)G_ACTORSTATE.TALK_SKIP,
                    this,
                    null);
				// With no NPCs present, the start message is sent instead of the game message.
				if (Easy2DControl.GetEasyC().Npc.Length == 0)
				{
					MessageDispatcher.Instance().DispatchMessage(
						0.0f,
						(int)EActorRole.EActorRole_Game,  // sender
						(int)EActorRole.EActorRole_Game,   // receiver
						(int)G_ACTORSTATE.G_ACTORSTATE_START,
						this,
						null);
				}
				else
				{
					MessageDispatcher.Instance().DispatchMessage(
						0.0f,
						(int)EActorRole.EActorRole_Game,  // sender
						(int)EActorRole.EActorRole_Game,   // receiver
						(int)G_ACTORSTATE.G_ACTORSTATE_GAME,
						this,
						null);

					// On level 1, the game entity is also fetched by its ID, cast to ActorGame and
					// continued directly after the GAME message.
					if (GameInfor.GetGameInfor().Game_LevelID == 1)
					{
						ActorGame actorGame = (ActorGame)EntityManager.Instance().GetEntityFromID((int)EActorRole.EActorRole_Game);
						ActorGame_GlobalState.Instance().GameContinue(actorGame);
					}
				}
                break;
            case "IKnowBut":
                DisTeaching();
				MessageDispatcher.Instance().DispatchMessage(
						0.0f,
						(int)EActorRole.EActorRole_Game,  // sender
						(int)EActorRole.EActorRole_Game,   // receiver
						(int)G_ACTORSTATE.G_ACTORSTATE_GAME,
						this,
						null);
				// Same level-1 continuation as the NPC branch of SkipBut.
				if (GameInfor.GetGameInfor().Game_LevelID == 1)
				{
					ActorGame actorGame = (ActorGame)EntityManager.Instance().GetEntityFromID((int)EActorRole.EActorRole_Game);
					ActorGame_GlobalState.Instance().GameContinue(actorGame);
				}
                break;

        }
    }

    /// <summary>
    /// Type true offers Skip, false I Know (the closing talks, whose handler starts the battle);
    /// showing a prompt also starts the arrow bobbing through isArrow.
    /// </summary>
    public void BrTeaching(bool Type, string txt)
    {
        GameUIManager.BringIn("TeachingPanel");
        SkipImage.active = Type;
        IKonwImage.active = !Type;
        isArrow = true;
        TeachingText.Text = txt;
    }

    public void DisTeaching()
    {
        GameUIManager.Dismiss();
        // Clearing isArrow stops the bob wherever the arrow happens to be; it is not moved back to
        // arrowPos.
        isArrow = false;
    }
}
