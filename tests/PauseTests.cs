/*
 * Pauses a battle through StopBut and Escape and checks what the pause holds still: the sight, a
 * pending final wave, walking monsters and a monster in the middle of a shot. The other tests go
 * through the pause menu's settings and its shop. In the shop, GlobeLoadData.isBilling and the
 * test answer from Billing decide whether a purchase is refused, paid in coins or paid for. Every
 * test first reaches the playing state, because the pause is refused before that.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The pause menu, its settings and its shop.
/// </summary>
public class PauseTests : GameTest
{
    [Fact]
    public void StopPausesMonstersThePlayerAndAPendingWaveAndContinueResumesThem()
    {
        Veteran();
        Play(2);
        // No pause on Ready, Go or before the first wave: their timers would run on under it.
        Do("tap StopBut");
        Do("key Escape");
        Assert.False(ActorRole.acRole.isStop);
        Assert.False(Shown("MenuPanel"));
        // Level 2 is {1, 2, 1, 4}: clear three batches, then pause during the final wave's alarm,
        // once the warning has stopped flashing.
        for (int batch = 0; batch < 3; batch++)
        {
            Until(() => Monsters().Length > 0, 10);
            // Zeroing HP and waiting for an empty field clears one batch; level 2 has three
            // batches before the final wave.
            foreach (ActorMonsters m in Monsters())
            {
                m.mon.M_HP = 0;
            }
            Until(() => Monsters().Length == 0);
        }
        Until(() => Game().GroupDikuan.isBegin, 1);
        // The alarm has begun, and the state must be back at G_ACTORSTATE_GAME, where the pause is
        // accepted.
        Until(() => Game().GameState == G_ACTORSTATE.G_ACTORSTATE_GAME, 5);
        Do("tap StopBut");
        Assert.True(Shown("MenuPanel"));
        Transform sight = GunControl.GetGunControl().gunInstance.transform;
        Vector3 at = sight.position;
        Do("touch 200 150");
        Do("drag 30 20");
        Do("lift");
        // A drag while paused leaves the sight where it was.
        Assert.Equal(at, sight.position);
        // Five paused seconds would cover the alarm's 5 s wait, yet no monster arrives.
        Engine.Run(5);
        Assert.Empty(Monsters());

        Do("tap ContinueBut");
        Assert.False(Shown("MenuPanel"));
        // All four monsters of the final wave are in at once after Continue.
        Assert.Equal(4, Monsters().Length);
        Do("touch 200 150");
        Do("drag 30 20");
        // The same drag that failed under the pause now moves the sight.
        Assert.NotEqual(at, sight.position);
        Do("lift");

        // Monsters walking when the game pauses stand still until it goes on.
        Do("key Escape");
        Assert.True(ActorRole.acRole.isStop);
        ActorMonsters mon = Monsters()[0];
        Vector3 pos = mon.transform.position;
        int armour = Role.GetRole().RoleArmor;
        // During eight paused seconds, no monster moves and the armour takes no damage.
        Engine.Run(8);
        Assert.Equal(pos, mon.transform.position);
        Assert.Equal(armour, Role.GetRole().RoleArmor);
        Do("tap ContinueBut");
        // After Continue, the monster either walks or hits within 8 s.
        Until(() => mon.transform.position != pos || Role.GetRole().RoleArmor < armour, 8);

        // A monster paused in its shot moves on after Continue instead of shooting again.
        int health = Role.GetRole().RoleArmor + Role.GetRole().RoleHP;
        // Once a hit lands, the pause comes right after it and the health sum is taken again. A
        // frame after Continue, the sum must be unchanged, so the paused shot was not repeated.
        Until(() => Role.GetRole().RoleArmor + Role.GetRole().RoleHP < health, 10);
        Do("tap StopBut");
        health = Role.GetRole().RoleArmor + Role.GetRole().RoleHP;
        Do("tap ContinueBut");
        Engine.Step();
        Assert.Equal(health, Role.GetRole().RoleArmor + Role.GetRole().RoleHP);
    }

    [Fact]
    public void SettingsTurnOnVibrationOnHits()
    {
        Veteran();
        Play(2);
        UntilPlaying();
        Do("tap StopBut");
        Do("tap SiteBut");
        Assert.True(Shown("SitePanel"));
        Do("tap ShockBut");
        Assert.True(Site.isShock);
        // The setting is also stored in PlayerPrefs as 1.
        Assert.Equal(1, PlayerPrefs.GetInt("isShock"));
        Do("tap SiteBackBut");
        Do("tap ContinueBut");
        StringWriter output = new StringWriter();
        TextWriter console = System.Console.Out;
        System.Console.SetOut(output);
        try
        {
            // The hit message is sent with no delay. With vibration on, it prints a line
            // containing "Vibrate" to the console.
            MessageDispatcher.Instance().DispatchMessage(0, 3, 2, (int)G_TELEGRAMTYPE.G_TELEGRAMTYPE_HP_DESS, null, 5);
        }
        finally
        {
            System.Console.SetOut(console);
        }
        Assert.Contains("Vibrate", output.ToString());
    }

    [Fact]
    public void ResettingTheSaveKeepsTheActivation()
    {
        Veteran();
        // The activation flag is set to 1 before the reset.
        Player.GetPlayer().SetIsUPBilling(1);
        Play(2);
        UntilPlaying();
        Do("tap StopBut");
        Do("tap SiteBut");
        Do("tap ResetBut");
        Assert.True(Shown("YesOrNoPanel"));
        // Yes on the confirmation wipes the Money key and shows the warning, while isUPBilling
        // stays at 1.
        Do("tap YONYesBut");
        Assert.False(Shown("YesOrNoPanel"));
        Assert.True(Shown("WarnPanel"));
        Assert.False(PlayerPrefs.HasKey("Money"));
        Assert.Equal(1, PlayerPrefs.GetInt("isUPBilling"));
    }

    [Fact]
    public void ShopWithBillingOnSaysNotBought()
    {
        Veteran();
        Play(2);
        UntilPlaying();
        Do("tap StopBut");
        // Billing is on and GameTest answers unpaid, so the warning text appears and the drugs
        // stay at 3.
        Do("tap ShopDrugBut");
        Assert.False(Shown("MenuPanel"));
        Assert.True(Shown("WarnPanel"));
        Assert.Contains("未成功", Text("WarnInfor"));
        Assert.Equal(3, Role.GetRole().Drug);
        Do("tap WarnYesBut");
        Assert.True(Shown("MenuPanel"));
    }

    [Fact]
    public void ShopWithBillingOffSellsForCoins()
    {
        Veteran();
        GlobeLoadData.isBilling = false;
        Play(2);
        UntilPlaying();
        int money = Player.GetPlayer().Money;
        Do("tap StopBut");
        Do("tap ShopDrugBut");
        // With billing off, coins pay: the drug costs 1500.
        Assert.Equal(4, Role.GetRole().Drug);
        Assert.Equal("4", Text("DrugNum"));
        Assert.Equal(money - 1500, Player.GetPlayer().Money);
        Assert.False(Shown("MenuPanel"));
        Do("tap WarnYesBut");
        // The rifle's spares are emptied first, so the refill to RifleBullet_up shows.
        Role.GetRole().RifleBullet = 0;
        Do("tap ShopAmmunitionBut");
        Assert.Equal(Role.GetRole().RifleBullet_up, Role.GetRole().RifleBullet);
        // The ammunition costs 2500 − 1500 = 1000 coins.
        Assert.Equal(money - 2500, Player.GetPlayer().Money);
        Do("tap WarnYesBut");
        Role.GetRole().Grenade[0] = 1;
        // The role and the profile both hold 1 grenade, so one more makes 2.
        Player.GetPlayer().SetGrenadeNum(0, 1);
        Do("tap ShopGrenadeBut");
        Assert.Equal(2, Role.GetRole().Grenade[0]);
        Assert.Equal("2", Text("GrenadeNum0"));
    }

    [Fact]
    public void AShopPackPaidForInATestIsAdded()
    {
        Veteran();
        Play(2);
        UntilPlaying();
        // Billing now answers paid, and the grenade pack sets every grenade count to 9.
        Billing.GetBilling().AnswerPaidForTest(true);
        Do("tap StopBut");
        Do("tap ShopGrenadeBut");
        Assert.All(Role.GetRole().Grenade, n => Assert.Equal(9, n));
        Assert.Equal("9", Text("GrenadeNum2"));
    }
}
