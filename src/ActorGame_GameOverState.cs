/*
 * Game-over state for the ActorGame state machine, created lazily as one shared instance. Enter
 * may turn a win into a loss on the two tutorial levels by checking the kill count. If billing is
 * on, the player lost and HP is 0, it asks Billing for a paid revive; otherwise it goes straight
 * to GameOver. GameOver updates achievements or the loss counter, shows the win or lose panel, and
 * schedules DismWin. RebirthBilling restores HP and messages the entity back into the game state.
 */
using UnityEngine;

public class ActorGame_GameOverState : State<ActorGame>
{
    private static ActorGame_GameOverState instance;

    public ActorGame_GameOverState() { }

    public static ActorGame_GameOverState Instance()
    {
        if (instance == null)
        {
            instance = new ActorGame_GameOverState();
        }
        return instance;
    }

    public override void Enter(ActorGame entityType)
    {

        // Level 0 needs at least 20 kills. Level 1 needs 60% of Game_AllMonster, truncated; in
        // normal mode that total is 33 (the sum of row 1 of Game_Monster), so the threshold is
        // (int)19.8 = 19. Here isWin is only ever cleared, never set.
        if (GlobeLoadData.LevelID == 0 && entityType.KillNum < 20)
        {
           entityType.isWin = false;
        }
        else if (GlobeLoadData.LevelID == 1 && entityType.KillNum < (int)(GameInfor.GetGameInfor().Game_AllMonster * 0.6))
        {
           entityType.isWin = false;
        }
        // When the revive charge is offered, GameOver is not called here.
        if (GlobeLoadData.isBilling && !entityType.isWin && Role.GetRole().RoleHP <= 0)
        {
            Billing.GetBilling().checkFee(Billing.Billing_TYPE.FUHUO);
        }
        else
        {
            GameOver(entityType);
        }               
        base.Enter(entityType);
    }

    public override void Execute(ActorGame entityType)
    {
        base.Execute(entityType);
    }

    public override void Exit(ActorGame entityType)
    {
        base.Exit(entityType);
    }

    public override bool OnMessage(ActorGame entityType, Telegram telegram)
    {
        return base.OnMessage(entityType, telegram);
    }
	
	//游戏结束
	public void GameOver(ActorGame entityType)
    {
        if (entityType.isWin)
        {
            MonoSingletonDontDestroy<MusicManager>.Instance.PlaySpe("战斗_胜利声效");

            Achievement.JudgeHit(Role.role.FireNum, Role.role.HitNum);
            if (Role.role.isOnceGun)
            {
                Achievement.JudgeOnceGun(Role.role.FirstGunType);
                // This achievement needs gun type 2 as the only gun used and every kill a
                // headshot.
                if (Role.role.FirstGunType == 2 && entityType.KillNum == entityType.HeadshotNum)
                {
                    Achievement.JudgeAch(11);
                }
            }
            entityType.WarnUIManager.BringIn("WinPanel");
        }
        else
        {
            MonoSingletonDontDestroy<MusicManager>.Instance.PlaySpe("战斗_失败声效");
            // LostNum stops rising at 15, and achievement 13 fires only on the loss that brings
            // the count to exactly 10.
            if (Player.GetPlayer().LostNum < 15)
            {
                Player.GetPlayer().SetLostNum(Player.GetPlayer().LostNum + 1);
            }
            if (Player.GetPlayer().LostNum == 10)
            {
                Achievement.JudgeAch(13);
            }
            entityType.WarnUIManager.BringIn("LosePanel");
        }

        // DismWin is called by name on the entity after 1.5 seconds, leaving the win or lose panel
        // visible until then.
        entityType.Invoke("DismWin", 1.5f);
    }

    //计费复活后的处理
    public void RebirthBilling(ActorGame entityType)
    {
        ActorRole.acRole.GuiC.AnimBleedSpe();
        Role.GetRole().RoleHP = 100;
        // The message is sent with no delay, from the entity to itself, and carries
        // G_ACTORSTATE_GAME so the entity can return to the game state.
        MessageDispatcher.Instance().DispatchMessage(0, entityType.ID(), entityType.ID(), (int)G_ACTORSTATE.G_ACTORSTATE_GAME, entityType, null);
    }
}
