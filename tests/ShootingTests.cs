/*
 * Fires, reloads and aims through the HUD buttons and the finger commands, and reads the results
 * back from Role, Game and the HUD texts. Most tests start level 2 as a veteran and wait in
 * FirstMonsterStanding for its single first monster to reach its firing point. They then use AimAt
 * to bring the sight within one unit of the target. The others empty the magazine or the spares
 * and check what follows. The outcome depends on GlobeLoadData.isBilling and on the answer Billing
 * gives in tests.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Shooting, reloading and aiming, through the HUD's buttons and the finger.
/// </summary>
public class ShootingTests : GameTest
{
    // The first monster of level 2, standing at its firing point.
    static ActorMonsters FirstMonsterStanding()
    {
        // isGetTo marks the monster as arrived at its firing point. The first batch of level 2 has
        // one monster.
        Until(() => Monsters().Length == 1 && Monsters()[0].isGetTo);
        return Monsters()[0];
    }

    [Fact]
    public void HoldingFireOnAMonsterKillsItAndScores()
    {
        Veteran();
        Play(2);
        ActorMonsters mon = FirstMonsterStanding();
        AimAt(mon.transform.position);
        int loaded = Role.GetRole().RifleCurrentBullet;
        // The fire button stays pressed until the kill, for at most 10 s.
        Do("press FireBut");
        Until(() => Game().KillNum == 1, 10);
        Do("release FireBut");
        Assert.Equal(0, Game().HeadshotNum);
        // A kill without a headshot scores 300.
        Assert.Equal(300, Role.GetRole().Integral);
        Assert.True(Role.GetRole().HitNum > 0 && Role.GetRole().FireNum >= Role.GetRole().HitNum);
        // Each shot takes one round from the magazine, so the loaded count drops by FireNum.
        Assert.Equal(loaded - Role.GetRole().FireNum, Role.GetRole().RifleCurrentBullet);
        // The HUD shows rounds as "loaded/spare".
        Assert.Equal(Role.GetRole().RifleCurrentBullet + "/" + Role.GetRole().RifleBullet, Text("Sparebullets"));
        // The score and counter texts lag behind the kill, so they are waited for. X7 is the 8
        // monsters less the one killed.
        Until(() => Text("UiIntegral") == "300", 5);
        Until(() => Text("MonsterNum") == "X7", 2);
    }

    [Fact]
    public void TappingFireFiresNoFasterThanHoldingIt()
    {
        Veteran();
        Play(2);
        float start = Time.time;
        for (int tap = 0; tap < 6; tap++)
        {
            Do("press FireBut");
            Do("release FireBut");
            Engine.Run(0.1f);
        }
        float rate = Gun.GetGun()[1].GetGunRateOfFire() + 0.05f;
        // Taps 0.1 s apart may not beat the fire rate, which is taken with 0.05 s slack. Example:
        // with 0.6 s elapsed and a rate of 0.2 s, the upper bound is 1 + (int)(0.6 / 0.25) = 3.
        Assert.InRange(Role.GetRole().FireNum, 2, 1 + (int)((Time.time - start) / rate));
    }

    [Fact]
    public void AHeadHitCountsAHeadshotWithItsLabel()
    {
        Veteran();
        Play(2);
        // The sniper: its recoil kicks 15 up a shot, so aim a little low on the 30-high head.
        Do("tap ReplaceGunRightBut");
        ActorMonsters mon = FirstMonsterStanding();
        AimAt(mon.transform.Find("Mon_Toubu").position + new Vector3(0, -7, 0));
        Do("press FireBut");
        Until(() => Game().HeadshotNum == 1, 3);
        // The headshot also starts a run of consecutive headshots.
        Assert.True(GunControl.GetGunControl().ContinuousHeadShot > 0);
        HeadshotSpe label = Object.FindObjectsOfType<HeadshotSpe>().Single();
        Engine.Step();
        // One frame after it appears, the single label shows X1.
        Assert.Equal("X1", label.Num.Text);
        // The label rises and fades away.
        float y = label.transform.position.y;
        Engine.Step();
        Assert.True(label.transform.position.y > y);
        Until(() => Game().KillNum == 1, 5);
        Do("release FireBut");
        Assert.Equal(1, Game().HeadshotNum);
        // The kill scores 360 where a body kill scores 300, so the headshot adds 60.
        Assert.Equal(360, Role.GetRole().Integral);
        // Unity's == null becomes true once the label object is destroyed.
        Until(() => label == null, 5);
    }

    [Fact]
    public void ReloadButtonPlaysTheReloadThenRefills()
    {
        Veteran();
        Play(2);
        Role.GetRole().RifleCurrentBullet = 10;
        int spare = Role.GetRole().RifleBullet;
        Do("tap ReloadingBut");
        Assert.True(ActorRole.acRole.ReloadingAnim.IsAnimating());
        // The reload animation runs while the magazine still holds 10, so the refill comes at the
        // end.
        Assert.Equal(10, Role.GetRole().RifleCurrentBullet);
        Until(() => ActorRole.acRole.ActorState == ACTORROLE_STATE.ACTORROLE_IDLESTATE, 5);
        int mc = Gun.GetGun()[1].GetGunMC();
        Assert.Equal(mc, Role.GetRole().RifleCurrentBullet);
        // The magazine is filled up to GetGunMC, and the difference comes out of the spares.
        // Example: with a capacity of 30, the spares drop by 20.
        Assert.Equal(spare - (mc - 10), Role.GetRole().RifleBullet);
        // AudioSource.Played records the names of the clips played.
        Assert.Contains("Rifle_02", AudioSource.Played);
        // The pistol takes its rounds from its spares too.
        Do("tap ReplaceGunLeftBut");
        Role.GetRole().PistolCurrentBullet = 2;
        Do("tap ReloadingBut");
        Until(() => ActorRole.acRole.ActorState == ACTORROLE_STATE.ACTORROLE_IDLESTATE, 5);
        mc = Gun.GetGun()[0].GetGunMC();
        Assert.Equal(mc, Role.GetRole().PistolCurrentBullet);
        // The pistol starts with 999 spares, and the refill comes out of them as well.
        Assert.Equal(999 - (mc - 2), Role.GetRole().PistolBullet);
        Assert.Equal(mc + "/" + (999 - (mc - 2)), Text("Sparebullets"));
    }

    [Fact]
    public void AnEmptyMagazineWithSparesReloadsByItself()
    {
        Veteran();
        Play(2);
        Role.GetRole().RifleCurrentBullet = 1;
        Do("press FireBut");
        // Fire is held with one round left. The empty magazine puts the role into the reload state
        // without the button.
        Until(() => ActorRole.acRole.ActorState == ACTORROLE_STATE.ACTORROLE_RELOADINGSTATE, 3);
        Do("release FireBut");
        Until(() => Role.GetRole().RifleCurrentBullet == Gun.GetGun()[1].GetGunMC(), 5);
    }

    [Fact]
    public void AnEmptyRifleWithBillingOnPausesAndOffersTheBulletPack()
    {
        Veteran();
        Play(2);
        UntilPlaying();
        Role.GetRole().RifleCurrentBullet = 0;
        Role.GetRole().RifleBullet = 0;
        Do("press FireBut");
        // With billing on and no rounds or spares, pressing fire pauses the game and shows the
        // warning panel.
        Assert.True(Shown("ToMenuWarnPanel"));
        Assert.True(ActorRole.acRole.isStop);
        // Yes asks the billing service again, which answers unpaid again.
        Do("tap YesBut");
        Assert.True(Shown("ToMenuWarnPanel"));
        Do("tap NoBut");
        Assert.False(Shown("ToMenuWarnPanel"));
        Assert.False(ActorRole.acRole.isStop);
        // After No, the pause ends and the current gun type is 0.
        Assert.Equal(0, Role.GetRole().CurrentGunType);
    }

    [Fact]
    public void AnEmptySniperWithBillingOffFallsBackToThePistol()
    {
        Veteran();
        GlobeLoadData.isBilling = false;
        Play(2);
        Do("tap ReplaceGunRightBut");
        Role.GetRole().SnipeCurrentBullet = 0;
        Role.GetRole().SnipeBullet = 0;
        Do("press FireBut");
        // With billing off, one frame later the gun type is 0 and no warning is shown.
        Engine.Step();
        Assert.Equal(0, Role.GetRole().CurrentGunType);
        Assert.False(Shown("ToMenuWarnPanel"));
    }

    [Fact]
    public void TheBulletPackPaidForInATestFillsTheSparesAndResumes()
    {
        Veteran();
        Play(2);
        Billing.GetBilling().AnswerPaidForTest(true);
        Role.GetRole().RifleCurrentBullet = 0;
        Role.GetRole().RifleBullet = 0;
        Do("press FireBut");
        // The paid answer fills the rifle spares to RifleBullet_up and every grenade count to 9,
        // and the game is not paused.
        Assert.Equal(Role.GetRole().RifleBullet_up, Role.GetRole().RifleBullet);
        Assert.All(Role.GetRole().Grenade, n => Assert.Equal(9, n));
        Assert.False(ActorRole.acRole.isStop);
    }

    [Fact]
    public void ADragOnTheFreeScreenMovesTheSightAndTheScopeFollows()
    {
        Veteran();
        Play(2);
        Transform gun = GunControl.GetGunControl().gunInstance.transform;
        Vector3 start = gun.position;
        Do("touch 200 150");
        Do("drag 30 20");
        float speed = Gun.GetGun()[1].GetGunMoveSpeed();
        // The sight moves by the drag in pixels times the screen proportion times the gun's move
        // speed. Example: 30 px in x gives 30 × unWidthProportion × speed.
        Assert.Equal(start.x + 30 * GameGlobalInfor.unWidthProportion * speed, gun.position.x, 3);
        Assert.Equal(start.y + 20 * GameGlobalInfor.unHeightProportion * speed, gun.position.y, 3);
        Do("lift");
        Engine.Step();
        // A frame later the scope camera has followed the sight in x.
        Assert.Equal(gun.position.x, Find<Camera>("ScopeCamera").transform.position.x, 3);
        // A finger that lands on a button does not take the sight.
        Vector3 at = gun.position;
        // The touch lands on the fire button's screen point, and a drag starting there leaves the
        // sight where it was.
        Vector3 fire = Camera.mainCamera.WorldToScreenPoint(Find<UIButton>("FireBut").transform.position);
        Do("touch " + (int)fire.x + " " + (int)fire.y);
        Do("drag 30 20");
        Do("lift");
        Assert.Equal(at, gun.position);
    }
}
