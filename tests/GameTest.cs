using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh scene, a fresh profile and the game's statics cleared, then drives the
/// game through the start's scenes, frame loop and typed commands.
/// </summary>
public abstract class GameTest : System.IDisposable
{
    // The engine prints what a script throws as "Error: ..." and goes on; a test fails on it.
    readonly System.IO.StringWriter log = new System.IO.StringWriter();
    readonly System.IO.TextWriter console = System.Console.Out;

    protected GameTest()
    {
        System.Console.SetOut(log);
        Engine.Reset();
        Player.player = null;
        Role.role = null;
        GameInfor.SetNull();
        GameMenu.Menu = null;
        CheckOut.checkOut = null;
        ActorRole.acRole = null;
        Easy2DControl.EasyC = null;
        About_and_Help.about_and_help = null;
        EntityManager.Instance().RemoveAllEntity();
        LoadGunInfor.listArrays.Clear();
        GlobeLoadData.isBilling = true;
        Billing.GetBilling().AnswerPaidForTest(false);
        UnityEngine.Random.seed = 7;
        Scenes.Register();
    }

    public void Dispose()
    {
        System.Console.SetOut(console);
        Assert.DoesNotContain("Error:", log.ToString());
    }

    /// <summary>
    /// Enters a level as the start does, with the default guns: the loading screen, then the battle's
    /// first frame.
    /// </summary>
    protected static void Play(int level, MODE mode = default(MODE))
    {
        Scenes.Start(level, 0, mode, Scenes.DefaultGun(0), Scenes.DefaultGun(1), Scenes.DefaultGun(2));
        Loads(Scenes.Battle);
    }

    /// <summary>
    /// Runs frames past Ready and Go until the first wave is in: the game can be paused from then on.
    /// </summary>
    protected static void UntilPlaying()
    {
        Until(() => Game().GameState == G_ACTORSTATE.G_ACTORSTATE_GAME, 5);
    }

    /// <summary>
    /// Waits out the loading screen until the scene is loaded, then runs its first frame.
    /// </summary>
    protected static void Loads(string scene)
    {
        Until(() => Application.loadedLevelName == scene, 3);
        Engine.Step();
    }

    /// <summary>
    /// A profile that has been through every lesson, so battles run without them.
    /// </summary>
    protected static void Veteran()
    {
        Player p = Player.GetPlayer();
        p.SetTeachingReLoading(false);
        p.SetTeachingHp(false);
        p.SetTeachingDrug(false);
        p.SetTeachingFire(false);
        p.SetTeachingGrenade(false);
        p.SetTeachingReplaceGun(false);
    }

    protected static string Do(string command)
    {
        string output = Program.Command(command);
        Assert.Equal("", output);
        return output;
    }

    protected static ActorGame Game()
    {
        return (ActorGame)EntityManager.Instance().GetEntityFromID(0);
    }

    protected static ActorMonsters[] Monsters()
    {
        return Game().MonsterFather.GetComponentsInChildren<ActorMonsters>();
    }

    protected static T Find<T>(string name) where T : Component
    {
        return Object.FindObjectsOfType<T>().First(c => c.name == name);
    }

    protected static string Text(string name)
    {
        return Find<SpriteText>(name).Text;
    }

    protected static bool Shown(string panel)
    {
        return Program.Screen().Split('\n')[0].Split(' ').Contains(panel);
    }

    /// <summary>
    /// Runs frames until the condition holds, failing after the given game time.
    /// </summary>
    protected static void Until(System.Func<bool> condition, float seconds = 30)
    {
        float end = Time.time + seconds;
        while (!condition())
        {
            Assert.True(Time.time < end, "timed out");
            Engine.Step();
        }
    }

    /// <summary>
    /// Drags the crosshair centre onto a world point with the finger, as a player aims.
    /// </summary>
    protected static void AimAt(Vector3 target)
    {
        Do("touch 200 150");
        for (int i = 0; i < 40; i++)
        {
            Vector3 sight = GunControl.GetGunControl().gunSight.transform.position;
            float dx = target.x - sight.x;
            float dy = target.y - sight.y;
            if (Mathf.Abs(dx) < 1 && Mathf.Abs(dy) < 1)
            {
                break;
            }
            Do("drag " + Mathf.Clamp(dx, -40, 40).ToString(System.Globalization.CultureInfo.InvariantCulture) + " "
                + Mathf.Clamp(dy, -40, 40).ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
        Do("lift");
    }
}
