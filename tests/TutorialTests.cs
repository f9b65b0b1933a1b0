using UnityEngine;
using Xunit;

/// <summary>
/// The tutorial levels 0 and 1, and the in-battle lessons of a new profile.
/// </summary>
public class TutorialTests : GameTest
{
    static string[][] Talks()
    {
        return GameInfor.GetGameInfor().TeachingText;
    }

    [Fact]
    public void ContinueAdvancesExactlyOneStep()
    {
        Play(0);
        Assert.True(Shown("TeachingPanel"));
        Assert.Equal(Talks()[0][0], Text("TeachingText"));
        // I-know starts the battle: only the closing talks offer it.
        Assert.Equal("tap IKnowBut: no such button can be pressed now", Program.Command("tap IKnowBut"));
        Do("tap ContinueBut");
        Assert.False(Shown("TeachingPanel"));
        Assert.Equal(1, Game().TeachingTextNum);
        Assert.Equal(1, Game().ArrowNum);
        Assert.True(Game().arrow.gameObject.active);
        // The arrow bounces, hides and moves the tutorial on to the next talk.
        Until(() => Shown("TeachingPanel"), 10);
        Assert.False(Game().arrow.gameObject.active);
        Assert.Equal(Talks()[0][1], Text("TeachingText"));
        Assert.Equal(2, Game().TeachingTextNum);
        Assert.Equal(1, Game().ArrowNum);
    }

    [Fact]
    public void SkipStartsTheLevelAndItsTargetsTimeOut()
    {
        Play(0);
        Do("tap SkipBut");
        Assert.True(Game().isSkip);
        Assert.True(Shown("ReadyPanel"));
        Until(() => Monsters().Length == 1, 5);
        ActorMonsters target = Monsters()[0];
        Until(() => target == null, 6);
        Assert.Equal(0, Game().KillNum);
    }

    // Hits the monsters one at a time, from the given game time on, until that many are hit, then lets
    // the level run out.
    static void HitUntilGameOver(int hits, float from = 0)
    {
        float end = Time.time + 600;
        while (Game().GameState != G_ACTORSTATE.G_ACTORSTATE_GAMEOVER)
        {
            ActorMonsters target = System.Array.Find(Monsters(), m => !m.isDying);
            if (Game().KillNum < hits && target != null && Time.time >= from)
            {
                target.mon.M_HP = 0;
            }
            Engine.Step();
            Assert.True(Time.time < end);
        }
    }

    // Level 0 is won with 20 of its 30 timed targets hit.
    [Theory]
    [InlineData(20, true)]
    [InlineData(19, false)]
    public void TimedTargetsWinWithTwentyHits(int hits, bool win)
    {
        Play(0);
        Do("tap SkipBut");
        HitUntilGameOver(hits);
        Assert.Equal(hits, Game().KillNum);
        Assert.True(Shown(win ? "WinPanel" : "LosePanel"));
    }

    // Level 1 is won with 60% of its 33 barrels hit (19, truncated); the others ride off. Until the
    // first hit it repeats a batch, whose barrels are not counted down.
    [Theory]
    [InlineData(19, true, 0)]
    [InlineData(18, false, 30)]
    public void ConveyorBarrelsWinWithSixtyPercent(int hits, bool win, float firstHitAfter)
    {
        Play(1);
        Do("tap SkipBut");
        HitUntilGameOver(hits, Time.time + firstHitAfter);
        Assert.Equal(hits, Game().KillNum);
        Assert.Equal(0, GameInfor.GetGameInfor().Game_MonsterNum);
        Assert.True(Shown(win ? "WinPanel" : "LosePanel"));
    }

    // The first hit barrel stops the level for the tutorial's arrows and a talk; Continue (through
    // the special step) or Skip then resumes it.
    [Theory]
    [InlineData("ContinueBut")]
    [InlineData("SkipBut")]
    public void SpecialStepsStartAndResumeTheConveyor(string button)
    {
        Play(1);
        Do("tap ContinueBut");
        Do("tap ContinueBut");
        Until(() => Monsters().Length > 0, 6);
        ActorMonsters first = Monsters()[0];
        first.mon.M_HP = 0;
        Until(() => Shown("TeachingPanel"), 20);
        Assert.Equal(Talks()[1][2], Text("TeachingText"));
        Assert.Equal(3, Game().ArrowNum);
        ActorMonsters other = System.Array.Find(Monsters(), m => m != first && !m.isDying);
        Vector3 pos = other.transform.position;
        Engine.Run(1);
        Assert.Equal(pos, other.transform.position);
        Do("tap " + button);
        Assert.Equal(G_ACTORSTATE.G_ACTORSTATE_GAME, Game().GameState);
        Engine.Run(0.5f);
        Assert.NotEqual(pos, other.transform.position);
        Assert.Equal(ACTORROLE_STATE.ACTORROLE_IDLESTATE, ActorRole.acRole.ActorState);
    }

    [Fact]
    public void TheFireAndHpLessonsHoldTheMonstersUntilTheyEnd()
    {
        Play(2);
        // The fire lesson opens as the first monster stands; neither of its prompts lets it walk or shoot.
        Until(() => Shown("TeachingPanel"), 15);
        Assert.Equal(T_ACTORSTATE.T_ACTORSTATE_FIRE, ActorRole.acRole.actorT.TeachingState);
        ActorMonsters mon = Monsters()[0];
        Vector3 pos = mon.transform.position;
        int armour = Role.GetRole().RoleArmor;
        for (int prompt = 0; prompt < 2; prompt++)
        {
            Until(() => Shown("TeachingPanel"), 10);
            Engine.Run(5);
            Assert.Equal(pos, mon.transform.position);
            Assert.Equal(armour, Role.GetRole().RoleArmor);
            Do("tap TeachingNextBut");
        }
        // Its first shot after the lesson opens the HP lesson, which holds it too.
        Until(() => Shown("TeachingPanel"), 15);
        Assert.Equal(T_ACTORSTATE.T_ACTORSTATE_HP, ActorRole.acRole.actorT.TeachingState);
        Assert.False(Player.GetPlayer().isTeachingHp);
        pos = mon.transform.position;
        armour = Role.GetRole().RoleArmor;
        Engine.Run(6);
        Assert.Equal(pos, mon.transform.position);
        Assert.Equal(armour, Role.GetRole().RoleArmor);
        // HP, then armour: each prompt's Next shows its bar with the arrow.
        Do("tap TeachingNextBut");
        Until(() => Shown("TeachingPanel"), 10);
        Do("tap TeachingNextBut");
        Until(() => ActorRole.acRole.actorT.TeachingState == T_ACTORSTATE.T_ACTORSTATE_IDLESTATE, 10);
        Until(() => mon.transform.position != pos || Role.GetRole().RoleArmor < armour, 5);
    }

    [Fact]
    public void TheReloadLessonEndsWithTheReload()
    {
        Player.GetPlayer().SetTeachingFire(false);
        Player.GetPlayer().SetTeachingHp(false);
        Play(2);
        Role.GetRole().RifleCurrentBullet = 2;
        Do("press FireBut");
        Until(() => Shown("TeachingPanel"), 3);
        Do("release FireBut");
        Assert.Equal(T_ACTORSTATE.T_ACTORSTATE_RELOADING, ActorRole.acRole.actorT.TeachingState);
        Do("tap TeachingNextBut");
        Assert.True(ActorRole.acRole.actorT.arrow.gameObject.active);
        Do("tap ReloadingBut");
        Assert.Equal(T_ACTORSTATE.T_ACTORSTATE_IDLESTATE, ActorRole.acRole.actorT.TeachingState);
        Assert.False(ActorRole.acRole.actorT.arrow.gameObject.active);
        Until(() => Role.GetRole().RifleCurrentBullet == Gun.GetGun()[1].GetGunMC(), 5);
        Assert.False(Player.GetPlayer().isTeachingReLoading);
    }
}
