/*
 * Covers leaving a battle for the menu, the About and Help pages, the gun table, the saved
 * profile, the asset bundle load and the double gun's HUD. The first test sets up two armour slots
 * and a battle's stocks, then leaves through the pause menu's Back and the warning's Yes. It then
 * rebuilds the player to read those values back. The other tests read the static gun tables or a
 * PlayerPrefs file directly, or redirect the console to catch what the game prints.
 */
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Back to the menu and its pages, the data, the asset bundle and the small effects.
/// </summary>
public class MenuAndDataTests : GameTest
{
    [Fact]
    public void BackToTheMenuSavesTheBattleAndTheMenuShowsAboutAndHelp()
    {
        Veteran();
        // Each armour id reads and saves its own slot.
        Player.GetPlayer().SelectedArmorID = "Armor3";
        Player.GetPlayer().ArmorV_Up[3] = 80;
        Player.GetPlayer().SetArmorCurV(3, 80);
        Player.GetPlayer().ArmorV_Up[4] = 100;
        Player.GetPlayer().SetArmorCurV(4, 100);
        Play(2);
        Assert.Equal(80, Role.GetRole().RoleArmor_up);
        Assert.Equal(80, Role.GetRole().RoleArmor);
        // Each of these battle values must reach the saved profile on the way back to the menu.
        Role.GetRole().Drug = 1;
        Role.GetRole().Grenade[0] = 1;
        Role.GetRole().RoleArmor = 20;
        Role.GetRole().RifleCurrentBullet = 7;
        Role.GetRole().RifleBullet = 33;
        // The pause menu opens only once the first wave is in.
        UntilPlaying();
        Do("tap StopBut");
        Do("tap BackBut");
        Assert.True(Shown("ToMenuWarnPanel"));
        Do("tap YesBut");
        Loads("Menu");
        // Clearing the cached player makes GetPlayer build a new one, so the checks below read the
        // stored profile rather than the object the battle changed.
        Player.player = null;
        Player saved = Player.GetPlayer();
        // LoadGunBullet fills CurBullet and BackUpBullet, which are read for slot 1, the rifle: 7
        // loaded and 33 spare.
        saved.LoadGunBullet();
        Assert.Equal(1, saved.DrugNum);
        Assert.Equal(1, saved.GrenadeNum[0]);
        Assert.Equal(20, saved.ArmorCurV[3]);
        // Slot 4 keeps its 100, so only the selected armour's slot was saved.
        Assert.Equal(100, saved.ArmorCurV[4]);
        Assert.Equal(7, saved.CurBullet[1]);
        Assert.Equal(33, saved.BackUpBullet[1]);

        Assert.True(Shown("MainMenuPanel"));
        Do("tap AboutBut");
        Assert.True(Shown("About&HelpPanel"));
        Assert.False(Shown("MainMenuPanel"));
        UIScrollList list = Find<UIScrollList>("List");
        // The list holds a single item for the page whose button was tapped. The same list object
        // then shows HelpItem, so it is refilled in place.
        Assert.Equal("AboutItem", list.Items.Single().name);
        // Program.Screen lists text fields as "Name: ", so only the About text is on screen.
        Assert.Contains("AboutText: ", Program.Screen());
        Assert.DoesNotContain("HelpText: ", Program.Screen());
        Assert.Equal(About_and_Help.AboutText, Text("AboutText"));
        Do("tap BackBut");
        Assert.True(Shown("MainMenuPanel"));
        Do("tap HelpBut");
        Assert.Equal("HelpItem", list.Items.Single().name);
        Assert.DoesNotContain("AboutText: ", Program.Screen());
        Assert.Equal(About_and_Help.HelpText, Text("HelpText"));
    }

    [Fact]
    public void GunTableLoadsInFileOrderWithOwnershipAndDropTiers()
    {
        // Gun 4 is marked owned in PlayerPrefs before the table loads.
        PlayerPrefs.SetInt("GunIsHave4", 1);
        ArrayList all = LoadGunInfor.GetAllGun();
        GunInfor[] guns = all.Cast<GunInfor>().ToArray();
        Assert.Equal(Enumerable.Range(0, guns.Length), guns.Select(g => g.ID));
        // A gun is owned when its price is -1 or when it is gun 4, through the PlayerPrefs key.
        // Every other gun is unowned.
        Assert.All(guns, g => Assert.Equal(g.Money == -1 || g.ID == 4 ? 1 : 0, g.isHave));
        Assert.All(new[] { LoadGunInfor.DropLV_one, LoadGunInfor.DropLV_two, LoadGunInfor.DropLV_three, LoadGunInfor.DropLV_four },
            tier => Assert.NotEmpty(tier));
        Assert.All(LoadGunInfor.DropLV_four.Cast<GunInfor>(), g => Assert.Equal(4, g.DropLv));
        // Going by these checks, the arguments filter by type, ownership and price, and -1 leaves
        // a field unfiltered.
        Assert.All(LoadGunInfor.GetSelectGunListID(1, 1, -1).Cast<GunInfor>(), g => Assert.True(g.Type == 1 && g.isHave == 1));
        Assert.All(LoadGunInfor.GetSelectGunListID(-1, -1, 0).Cast<GunInfor>(), g => Assert.Equal(0, g.Money));
        // No rifle is bought with a price of 0: the first record stands in.
        Assert.Same(guns[0], LoadGunInfor.GetSelectGunListID(1, -1, 0).Cast<GunInfor>().Single());
    }

    [Fact]
    public void TheProfileSurvivesASaveAndAReload()
    {
        string file = Path.GetTempFileName();
        try
        {
            // The profile is written to a temporary file, which finally deletes.
            PlayerPrefs.FilePath = file;
            Player.GetPlayer().SetMoney(1234);
            Player.GetPlayer().SetGrenadeNum(2, 7);
            Player.GetPlayer().SetTeachingHp(false);
            Engine.Reset();
            Player.player = null;
            // The path is set again after the engine reset, so the new Player reads the file just
            // written.
            PlayerPrefs.FilePath = file;
            Assert.Equal(1234, Player.GetPlayer().Money);
            Assert.Equal(7, Player.GetPlayer().GrenadeNum[2]);
            Assert.False(Player.GetPlayer().isTeachingHp);
            // The drug lesson was never changed, so it still reads as on.
            Assert.True(Player.GetPlayer().isTeachingDrug);
        }
        finally
        {
            File.Delete(file);
        }
    }

    [Fact]
    public void AssetBundleLoadReportsThatNoneIsAvailable()
    {
        Veteran();
        Play(2);
        StringWriter output = new StringWriter();
        TextWriter console = System.Console.Out;
        // The coroutine's output goes to a local writer for the checks below. The finally block
        // puts back the writer that GameTest installed.
        System.Console.SetOut(output);
        try
        {
            GameMenu.GetGameMenu().StartCoroutine(GameMenu.GetGameMenu().LoadAsset("Scenes", "Boss"));
            Engine.Step();
        }
        finally
        {
            System.Console.SetOut(console);
        }
        // The load reports its error and still prints its closing line.
        Assert.Contains("资源包:error", output.ToString());
        Assert.Contains("no asset bundle", output.ToString());
        Assert.Contains("资源包:End", output.ToString());
    }

    [Fact]
    public void TheDoubleGunShowsTwoSightsAndSpinningMarks()
    {
        Veteran();
        // Gun id 2 goes into the left slot in place of the default.
        Scenes.Start(2, 0, default(MODE), 2, Scenes.DefaultGun(1), Scenes.DefaultGun(2));
        Loads(Scenes.Battle);
        // 480 / 854 / 0.6 × 240 ≈ 224.82, checked to 2 decimal places.
        Assert.Equal(480f / 854 / 0.6f * 240, Camera.mainCamera.orthographicSize, 2);
        Do("tap ReplaceGunLeftBut");
        Assert.True(Gun.GetGun()[0].GetIsDoubleGun());
        GameUIControl hud = ActorRole.acRole.GuiC;
        // With the double gun, the single sight is hidden and the left double sight has its
        // texture.
        Assert.False(hud.GunSight.gameObject.active);
        Assert.NotNull(hud.DoubleGunSight_Left.renderer.material.mainTexture);
        Transform mark = hud.GunSight0;
        float angle = mark.eulerAngles.z;
        Engine.Run(0.5f);
        // The mark's z angle changes over half a second, so it spins.
        Assert.NotEqual(angle, mark.eulerAngles.z);
        Do("tap ReplaceGunRightBut");
        // Switching to the right gun stops the spin and hides the mark.
        Assert.False(mark.GetComponent<Whirl>().isWhirl);
        Assert.False(mark.gameObject.active);
    }
}
