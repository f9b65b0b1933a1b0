/*
 * Drives level 2 from the loading screen through Ready, Go and its monster batches to the win,
 * using the Play, Until and Monsters helpers over the engine's frame loop. ClearField zeroes every
 * monster's HP and waits for the field to empty, so the tests can move on batch by batch. One test
 * checks that the enhanced mode moves on to the next level instead of winning, and one checks that
 * a delayed message arrives when it is due.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The loading screen and a level's flow from Ready to the win.
/// </summary>
public class LevelTests : GameTest
{
    // Kills the monsters on the field and waits for the next batch (or the end).
    static void ClearField()
    {
        foreach (ActorMonsters m in Monsters())
        {
            // Only the HP is zeroed: the following wait relies on the game itself removing the
            // monster.
            m.mon.M_HP = 0;
        }
        Until(() => Monsters().Length == 0);
    }

    [Fact]
    public void LoadingSetsUpGunsBulletsAndRoleThenLoadsTheBattle()
    {
        // Scenes.Start is called directly instead of Play, so the loading screen can be inspected
        // before the battle scene loads.
        Scenes.Start(2, 0, default(MODE), Scenes.DefaultGun(0), Scenes.DefaultGun(1), Scenes.DefaultGun(2));
        Loading loading = Object.FindObjectsOfType<Loading>().Single();
        Engine.Step();
        Assert.Equal(0, loading.LoadingKuai[0].StateNum);
        // The battle loads behind the loading screen while its blocks cycle.
        Engine.Run(0.5f);
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.Single(loading.LoadingKuai, k => k.StateNum == 0);
        // At the first frame block 0 was in state 0. Half a second later exactly one block is, and
        // it is block 1, so the state 0 has moved on one block.
        Assert.Equal(0, loading.LoadingKuai[1].StateNum);
        Assert.NotNull(loading.RoleImage.renderer.material.mainTexture);
        // The role already has its gun and rounds while the scene is still "Loading", so the
        // loading screen does this setup before the battle exists.
        Assert.Equal(Scenes.DefaultGun(1), Gun.GetGun()[1].GetGunID());
        Assert.Equal(Player.GetPlayer().CurBullet[1], Role.GetRole().RifleCurrentBullet);
        Loads(Scenes.Battle);
        Assert.True(Shown("ReadyPanel"));
    }

    [Fact]
    public void ReadyGoThenBatchesAtDistinctBirthPointsUntilTheWin()
    {
        Veteran();
        Play(2);
        Engine.Run(1);
        Assert.True(Shown("ReadyPanel"));
        Engine.Run(1.5f);
        Assert.True(Shown("GoPanel"));
        // Level 2 is {1, 2, 1, 4}.
        Until(() => Monsters().Length == 1);
        // 1 + 2 + 1 + 4 = 8 monsters in the level, so the counter shows the level's total once the
        // first monster is in.
        Assert.Equal("X8", Text("MonsterNum"));
        // Birth points sit at the depth of their layer.
        Assert.All(Easy2DControl.GetEasyC().BirthPoint, b => Assert.Equal(2 * b.Layer + 0.2f, b.transform.position.z, 3));
        ClearField();
        Until(() => Monsters().Length == 2);
        Assert.Equal(2, Monsters().Select(m => m.mon.birthPoint).Distinct().Count());
        // Each monster fires only from points with its own birth point's id.
        Assert.All(Monsters(), m => Assert.All(m.mon.firePoint, p => Assert.Equal(m.mon.birthPoint.id, p.id)));
        ClearField();
        Until(() => Monsters().Length == 1);
        ClearField();
        // The final batch waits 5 s behind a flashing alarm.
        Engine.Step();
        // The frame after the third batch is cleared, the alarm has begun and the monster group is
        // at y = 0.
        Assert.True(Game().GroupDikuan.isBegin);
        Assert.Equal(0, Game().GroupMonster.transform.position.y);
        Engine.Run(0.6f);
        // An alpha of 0 at 0.6 s shows that the warning is flashing.
        Assert.Equal(0, Game().GroupDikuan.renderer.material.color.a);
        Engine.Run(3.9f);
        // 0.6 + 3.9 = 4.5 s have passed, which is still inside the 5 s wait. The four monsters
        // must then arrive within 1 s more.
        Assert.Empty(Monsters());
        Until(() => Monsters().Length == 4, 1);
        Assert.Equal(4, Monsters().Select(m => m.mon.birthPoint).Distinct().Count());
        ClearField();
        Until(() => Shown("WinPanel"), 1);
        Assert.True(Game().isWin);
    }

    [Fact]
    public void EnhancedModeMovesOnToTheNextLevelInsteadOfWinning()
    {
        Veteran();
        Play(2, MODE.MODE_BEING);
        Until(() => Monsters().Length == 1);
        for (int batch = 0; batch < 4; batch++)
        {
            Until(() => Monsters().Length > 0, 10);
            ClearField();
        }
        Until(() => Monsters().Length > 0, 1);
        // In MODE_BEING, clearing all four batches loads level 3's monsters instead of showing the
        // win.
        Assert.Equal(3, GameInfor.GetGameInfor().Game_LevelID);
        Assert.False(Game().isWin);
        Assert.False(Shown("WinPanel"));
    }

    [Fact]
    public void DelayedMessageArrivesWhenDueAndNotBefore()
    {
        Veteran();
        Play(2);
        Engine.Step();
        int step = Game().TeachingNum;
        // TeachingNum is read from the entity with ID 0, which is the game. The message due at 0.1
        // s carries 99 in place of the first message's 0.
        MessageDispatcher.Instance().DispatchMessage(0.5f, 0, 0, (int)G_ACTORSTATE.G_ACTORSTATE_NEXT, null, null);
        MessageDispatcher.Instance().DispatchMessage(0.1f, 0, 99, (int)G_ACTORSTATE.G_ACTORSTATE_NEXT, null, null);
        Engine.Run(0.4f);
        // At 0.4 s, the message due at 0.1 s has not moved TeachingNum, and the one due at 0.5 s
        // is not yet delivered.
        Assert.Equal(step, Game().TeachingNum);
        Engine.Run(0.2f);
        Assert.Equal(step + 1, Game().TeachingNum);
    }
}
