/*
 * Drives level 2 to its end, either by setting RoleHP to 0 or, in WinLevel2, by zeroing every
 * monster's HP batch after batch. It then checks the Lose or Win panel, the sounds played, the
 * Checkout results screen, the achievement keys saved in PlayerPrefs and what the Again and Next
 * buttons do. Every test begins with Veteran and Play(2), and WinLevel2 relies on that level's
 * four batches arriving one after another.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Game over, the results screen and its buttons.
/// </summary>
public class GameOverTests : GameTest
{
    // Kills level 2's four batches as they come, up to the Win panel.
    static void WinLevel2()
    {
        for (int batch = 0; batch < 4; batch++)
        {
            // Each batch gets up to 10 seconds to appear, and the field must be empty before the
            // next pass, so batches are never mixed.
            Until(() => Monsters().Length > 0, 10);
            foreach (ActorMonsters m in Monsters())
            {
                m.mon.M_HP = 0;
            }
            Until(() => Monsters().Length == 0);
        }
        // The Win panel must follow the last cleared batch within 1 second.
        Until(() => Shown("WinPanel"), 1);
    }

    [Fact]
    public void DeathOffersTheReviveThenLosesAndFillsTheResults()
    {
        Veteran();
        Play(2);
        int money = Player.GetPlayer().Money;
        Role.GetRole().RoleHP = 0;
        // One frame after HP reaches 0, the loss is already registered.
        Engine.Step();
        Assert.True(Shown("LosePanel"));
        Assert.Equal(1, Player.GetPlayer().LostNum);
        Assert.Contains("战斗_失败声效", AudioSource.Played);
        // The Lose panel gives way to Checkout within 2 seconds.
        Until(() => Shown("Checkout"), 2);
        Assert.False(Shown("LosePanel"));
        // Seal state 1 marks a loss; the win test expects 0.
        Assert.Equal(1, Find<UIStateToggleBtn>("Seal").StateNum);
        Assert.Equal("0", Text("KillNumText"));
        // A loss earns nothing, so the money shown equals the amount held before playing.
        Assert.Equal(money.ToString(), Text("MoneyText"));
        Until(() => Find<UIProgressBar>("TimeBar").Value > 0.9f, 5);
        Assert.Equal(0, Find<UIProgressBar>("KillNumBar").Value);
    }

    [Fact]
    public void ThePaidReviveInATestRestoresHpAndPlayGoesOn()
    {
        Veteran();
        Play(2);
        // With the payment answered as made, death revives to full HP and the game state never
        // leaves GAME.
        Billing.GetBilling().AnswerPaidForTest(true);
        Role.GetRole().RoleHP = 0;
        Engine.Step();
        Assert.Equal(100, Role.GetRole().RoleHP);
        Assert.Equal(G_ACTORSTATE.G_ACTORSTATE_GAME, Game().GameState);
        Assert.False(Shown("LosePanel"));
    }

    [Fact]
    public void TheTenthLossUnlocksItsAchievementOnce()
    {
        Veteran();
        // Starting from 9 losses, this death makes the tenth, which saves the Ach13 key.
        Player.GetPlayer().SetLostNum(9);
        Play(2);
        Role.GetRole().RoleHP = 0;
        Engine.Step();
        Assert.Equal(10, Player.GetPlayer().LostNum);
        Assert.True(PlayerPrefs.HasKey("Ach13"));
    }

    [Fact]
    public void AWinShowsTheStampStarsAndPaysTheMoney()
    {
        Veteran();
        Play(2);
        int money = Player.GetPlayer().Money;
        WinLevel2();
        Assert.Contains("战斗_胜利声效", AudioSource.Played);
        Until(() => Shown("Checkout"), 2);
        Assert.Equal(0, Find<UIStateToggleBtn>("Seal").StateNum);
        // The four batches hold 8 monsters in all, and every one of them counts as a kill.
        Assert.Equal("8", Text("KillNumText"));
        int earned = int.Parse(Text("GetMoneyText"));
        Assert.True(earned > 0);
        // The money earned on the screen is exactly what was added to the player's money.
        Assert.Equal(money + earned, Player.GetPlayer().Money);
        Until(() => Find<UIProgressBar>("KillNumBar").Value > 0.98f, 5);
        Engine.Run(2);
        // After the bars fill, the first star is in state 0; the replay below expects state 1 for
        // all stars, so 1 is the unlit state.
        Assert.Equal(0, Find<UIStateToggleBtn>("Star0").StateNum);

        // Again keeps the scene: a result with no star then shows none of the last one's.
        Do("tap AgainBut");
        Role.GetRole().RoleHP = 0;
        Until(() => Shown("Checkout"), 3);
        Engine.Run(2);
        Assert.All(Find<Star>("Star").Stars, s => Assert.Equal(1, s.StateNum));
    }

    [Fact]
    public void AWinWithThePistolAloneUnlocksItsOneGunAchievement()
    {
        Veteran();
        Play(2);
        // From the starting gun, one left tap selects type 0. The kills in WinLevel2 come from
        // zeroing HP, so this single shot makes gun 0 the only gun fired.
        Do("tap ReplaceGunLeftBut");
        Do("press FireBut");
        Do("release FireBut");
        WinLevel2();
        Assert.True(PlayerPrefs.HasKey("Ach4"));
    }

    [Fact]
    public void AgainRestartsTheLevelWithTheSameGunAndGrenade()
    {
        Veteran();
        Play(2);
        // Gun 2 and grenade 1 are chosen before the death so the restart can show that both
        // choices are kept.
        Do("tap ReplaceGunRightBut");
        Do("tap ReplaceGrenadeRightBut");
        Until(() => Monsters().Length == 1);
        Role.GetRole().RoleHP = 0;
        Until(() => Shown("Checkout"), 3);
        Do("tap AgainBut");
        // Again clears the field at once and returns to the Ready panel; the first monster comes
        // back within 5 seconds.
        Assert.Empty(Monsters());
        Assert.True(Shown("ReadyPanel"));
        Assert.Equal(100, Role.GetRole().RoleHP);
        Assert.Equal(2, Role.GetRole().CurrentGunType);
        Assert.Equal(1, Role.GetRole().CurrentGrenadeType);
        Until(() => Monsters().Length == 1, 5);
    }

    [Fact]
    public void NextReturnsToTheMenuWhileAMonsterWalks()
    {
        Veteran();
        Play(2);
        Until(() => Monsters().Length == 1);
        Role.GetRole().RoleHP = 0;
        Until(() => Shown("Checkout"), 3);
        // The monster is still walking to its firing point when Next is tapped, and the menu must
        // load anyway.
        Assert.False(Monsters()[0].isGetTo);
        Do("tap NextBut");
        Loads("Menu");
        Assert.True(Shown("MainMenuPanel"));
    }
}
