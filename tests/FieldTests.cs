/*
 * Exercises level 2's field play. After Veteran and Play(2), each test taps HUD buttons by name,
 * injects damage through an HP_DESS telegram, or edits role and monster fields directly. It then
 * advances game time and checks role stats, HUD texts and monster states. Hit and TwoStanding are
 * shared setup: TwoStanding must run after Play(2), since it waits on the level's first monster
 * and removes it to bring in the second batch. The grenade tests move monsters along x to decide
 * which of them falls inside a blast.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The HUD, grenades, the medkit and goggles, and the monsters.
/// </summary>
public class FieldTests : GameTest
{
    static void Hit(int damage)
    {
        // The damage travels as the telegram's last argument, and the tests read its effect from
        // RoleArmor first, then RoleHP.
        MessageDispatcher.Instance().DispatchMessage(0, 3, 2, (int)G_TELEGRAMTYPE.G_TELEGRAMTYPE_HP_DESS, null, damage);
    }

    // Two monsters of level 2's second batch, standing at their firing points.
    static ActorMonsters[] TwoStanding()
    {
        Until(() => Monsters().Length == 1);
        // Zeroing the lone first-batch monster's HP is what lets the second batch appear; without
        // it, the next wait would never see two monsters.
        Monsters()[0].mon.M_HP = 0;
        Until(() => Monsters().Length == 2 && Monsters().All(m => m.isGetTo));
        return Monsters();
    }

    [Fact]
    public void HudSwitchesGunsAndGrenadesAndEasesItsBars()
    {
        Veteran();
        Play(2);
        Do("tap ReplaceGunRightBut");
        Assert.Equal(2, Role.GetRole().CurrentGunType);
        Assert.Equal(2, Find<UIStateToggleBtn>("BulletsType").StateNum);
        // Gun type 2 shows the sniper counts as current/total in Sparebullets.
        Assert.Equal(Role.GetRole().SnipeCurrentBullet + "/" + Role.GetRole().SnipeBullet, Text("Sparebullets"));
        // One left tap per step brings the gun back from 2 to 0 (2 → 1 → 0).
        Do("tap ReplaceGunLeftBut");
        Do("tap ReplaceGunLeftBut");
        Assert.Equal(0, Role.GetRole().CurrentGunType);
        // One left tap lands on grenade type 2, while the restart test shows a right tap lands on
        // 1, so the left button wraps backwards.
        Do("tap ReplaceGrenadeLeftBut");
        Assert.Equal(2, Role.GetRole().CurrentGrenadeType);
        Assert.Equal(2, Find<UIStateToggleBtn>("GrenadeType").StateNum);

        // A hit takes the armour first, flashes the overlay, and the bar eases down to it.
        Hit(20);
        // Worked numbers: 50 armour minus 20 damage leaves 30, HP stays at 100, and the armour bar
        // settles at 30/50 = 0.6.
        Assert.Equal(30, Role.GetRole().RoleArmor);
        Assert.Equal(100, Role.GetRole().RoleHP);
        Assert.True(Find<SimpleSprite>("BleedSpe").renderer.material.color.a > 0.4f);
        Until(() => Mathf.Abs(Find<UIProgressBar>("uiArmor").Value - 0.6f) < 0.01f, 5);
        Assert.Equal("30/50", Text("LookArmor"));
        // The bleed overlay must fade almost fully (alpha at most 0.01) within 5 seconds.
        Until(() => Find<SimpleSprite>("BleedSpe").renderer.material.color.a <= 0.01f, 5);

        Do("tap LookHpBut");
        // The HP look animation starts on the tap and must end by itself within 5 seconds.
        Assert.True(ActorRole.acRole.LookHp.isBegin);
        Until(() => !ActorRole.acRole.LookHp.isBegin, 5);
    }

    [Fact]
    public void DamagePastTheArmourGoesToHp()
    {
        Veteran();
        Play(2);
        Hit(60);
        // 60 damage against 50 armour: the armour absorbs 50, and the remaining 10 take HP from
        // 100 to 90.
        Assert.Equal(0, Role.GetRole().RoleArmor);
        Assert.Equal(90, Role.GetRole().RoleHP);
        Hit(200);
        // 200 damage against 90 HP stops at 0 rather than going negative.
        Assert.Equal(0, Role.GetRole().RoleHP);
        // The pain sound follows the armour worn.
        Assert.Equal("Pain_01", AudioSource.Played.Last());
        // Changing SelectedArmorID mid-level changes the very next hit's sound, so the armour is
        // read on each hit.
        Player.GetPlayer().SelectedArmorID = "Armor3";
        Hit(1);
        Assert.Equal("Pain_03", AudioSource.Played.Last());
    }

    [Fact]
    public void HighExplosiveKillsTheMonstersInRangeAndSparesTheRest()
    {
        Veteran();
        Play(2);
        ActorMonsters[] two = TwoStanding();
        // The two monsters end up 350 apart on x so that only the first lies inside the blast; z
        // is kept so each stays at its own depth.
        two[0].transform.position = new Vector3(0, 0, two[0].transform.position.z);
        two[1].transform.position = new Vector3(350, 0, two[1].transform.position.z);
        Do("tap FireInTheHoleBut");
        // One throw leaves 2 high-explosive grenades, and the HUD counter follows at once.
        Assert.Equal(2, Role.GetRole().Grenade[0]);
        Assert.Equal("2", Text("GrenadeNum0"));
        // The dying state is checked one frame after the last Grenade object has gone.
        Until(() => Object.FindObjectsOfType<Grenade>().Length == 0, 5);
        Engine.Step();
        Assert.True(two[0].isDying);
        Assert.False(two[1].isDying);
    }

    [Fact]
    public void SmokeStopsMonsterFireWhileItLastsAndGogglesThinIt()
    {
        Veteran();
        Play(2);
        TwoStanding();
        // A right tap selects grenade type 1, the smoke.
        Do("tap ReplaceGrenadeRightBut");
        Do("tap FireInTheHoleBut");
        // The smoke counts as active while a SmokeControl exists under SpeF.
        Until(() => GunControl.GetGunControl().SpeF.GetComponentInChildren<SmokeControl>() != null, 5);
        int armour = Role.GetRole().RoleArmor;
        // Two monsters stand at their firing points, yet 5 seconds pass with the armour unchanged.
        Engine.Run(5);
        Assert.Equal(armour, Role.GetRole().RoleArmor);
        Drop smoke = ActorRole.acRole.SpeciallyFather.GetComponentsInChildren<Drop>().First(d => d.name == "Smoke");
        Do("tap Goggle_But");
        // The goggles halve the smoke drop's alpha to 0.5.
        Assert.Equal(0.5f, smoke.GetComponent<MeshRenderer>().material.color.a);
        // Once the SmokeControl is gone, the monsters must hit again within 20 seconds.
        Until(() => GunControl.GetGunControl().SpeF.GetComponentInChildren<SmokeControl>() == null, 20);
        Until(() => Role.GetRole().RoleArmor < armour, 20);
    }

    [Fact]
    public void FlashStunsTheMonstersInRangeForAWhile()
    {
        Veteran();
        Play(2);
        ActorMonsters mon = TwoStanding()[0];
        // Moving the monster to x 0 puts it inside the flash's reach.
        mon.transform.position = new Vector3(0, 0, mon.transform.position.z);
        Do("tap ReplaceGrenadeLeftBut");
        Do("tap FireInTheHoleBut");
        // Timing traced: nothing is pending at 0.6 s, the monster is still in place at 3.1 s, and
        // it must act again by 5.1 s, so the stun ends in that window.
        Engine.Run(0.6f);
        Assert.False(mon.IsInvoking("M_Fire") || mon.IsInvoking("M_MoveMes"));
        Vector3 pos = mon.transform.position;
        Engine.Run(2.5f);
        Assert.Equal(pos, mon.transform.position);
        Until(() => mon.IsInvoking("M_Fire") || mon.IsInvoking("M_MoveMes") || mon.transform.position != pos, 2);

        // A stun that ends during a pause leaves the monster held until Continue.
        mon.transform.position = new Vector3(0, 0, mon.transform.position.z);
        Do("tap FireInTheHoleBut");
        // Pausing at 1.2 s and then waiting 4 s reaches 5.2 s, past the 5.1 s bound found above,
        // so the stun runs out during the pause.
        Engine.Run(1.2f);
        Do("tap StopBut");
        pos = mon.transform.position;
        Engine.Run(4);
        Assert.Equal(pos, mon.transform.position);
        Assert.False(mon.IsInvoking("M_Fire") || mon.IsInvoking("M_MoveMes"));
        Do("tap ContinueBut");
        Until(() => mon.IsInvoking("M_Fire") || mon.IsInvoking("M_MoveMes") || mon.transform.position != pos, 2);
    }

    [Fact]
    public void WithNoGrenadeLeftAndBillingOnTheGrenadePackIsOffered()
    {
        Veteran();
        Play(2);
        // Emptying the high-explosive stock is what makes the fire tap open the offer instead of
        // throwing.
        Role.GetRole().Grenade[0] = 0;
        // Offered and declined on the Ready panel: the level's start is not run again, so level 2's
        // first batch, one monster, stays alone on the field.
        Assert.True(Shown("ReadyPanel"));
        Do("tap FireInTheHoleBut");
        Assert.True(Shown("ToMenuWarnPanel"));
        Do("tap NoBut");
        // Declining the offer leaves the game unpaused and the stock still at 0.
        Assert.False(ActorRole.acRole.isStop);
        Assert.Equal(0, Role.GetRole().Grenade[0]);
        UntilPlaying();
        // Every frame across 12 seconds of game time is checked, not only the last one.
        for (float end = Time.time + 12; Time.time < end; Engine.Step())
        {
            Assert.Single(Monsters());
        }
    }

    [Fact]
    public void MedkitHealsUpToTheCapAndItsCountDrops()
    {
        Veteran();
        Play(2);
        // Worked numbers: one medkit takes 50 HP to 90 (+40) and the count from 3 to 2; the second
        // tap caps HP at 100 rather than 130 and leaves 1.
        Role.GetRole().RoleHP = 50;
        Do("tap Drug");
        Assert.Equal(90, Role.GetRole().RoleHP);
        Assert.Equal(2, Role.GetRole().Drug);
        Assert.Equal("2", Text("DrugNum"));
        Do("tap Drug");
        Assert.Equal(100, Role.GetRole().RoleHP);
        // At full health the medkit is kept.
        Do("tap Drug");
        Assert.Equal(1, Role.GetRole().Drug);
    }

    [Fact]
    public void MonsterWalksToItsFiringPointWaitsFiresAndMovesOn()
    {
        Veteran();
        Play(2);
        Until(() => Monsters().Length == 1);
        ActorMonsters mon = Monsters()[0];
        // A precision of 0 compares the spawn x with the birth point's x rounded to whole units.
        Assert.Equal(mon.mon.birthPoint.transform.position.x, mon.transform.position.x, 0);
        Until(() => mon.isGetTo);
        Transform point = mon.mon.firePoint[mon.FirePointIndex].transform;
        // Arrival counts as being within 2.5 units of the chosen fire point on x.
        Assert.True(Mathf.Abs(mon.transform.position.x - point.position.x) < 2.5f);
        Assert.Equal(M_ACTORSTATE.M_ACTORSTATE_FIREWAIT, mon.MonsterState);
        // The first shot must land within M_FireSpeed + 1 seconds and cost exactly M_Damage from
        // the 50 armour.
        Until(() => Role.GetRole().RoleArmor < 50, mon.mon.M_FireSpeed + 1);
        Assert.Equal(50 - mon.mon.M_Damage, Role.GetRole().RoleArmor);
        // After firing, the monster must return to moving within 1 second.
        Until(() => mon.MonsterState == M_ACTORSTATE.M_ACTORSTATE_MOVE, 1);
    }

    [Fact]
    public void AKilledMonsterAfterLevelOneMayDropAnItemThatFades()
    {
        Veteran();
        Play(2);
        Until(() => Monsters().Length == 1);
        GameObject drops = GameObject.Find("Drop");
        // Seeds until the 7% drop chance comes up for this death.
        for (int seed = 0; drops.transform.childCount == 0; seed++)
        {
            // The first draw after seeding is tested, and the seed is set again before Died, so
            // the first value Died draws is the one just checked to be under 7.
            UnityEngine.Random.seed = seed;
            if (UnityEngine.Random.Range(0, 100) < 7)
            {
                UnityEngine.Random.seed = seed;
                Monsters()[0].Died();
            }
        }
        Drop drop = drops.GetComponentInChildren<Drop>();
        // A dropped item shows a texture and removes itself within LostTime plus 5 seconds.
        Assert.NotNull(drop.GetComponent<MeshRenderer>().material.mainTexture);
        Until(() => drop == null, drop.LostTime + 5);
    }
}
