// The host's scenes: what the engine's scene files would hold, built in code with just the objects and
// references that the game's scripts look up. Objects are made in the order their Starts need.
using UnityEngine;

/// <summary>
/// Each builder only creates objects and wires references; Engine.RegisterScene maps a scene name
/// to it. Register has to run before Start, because Start loads "Loading" by name.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The battle's scene name appears twice: Register files BuildBattle under it, and Start stores
    /// it in GlobeLoadData.LoadName. Both uses read this one constant, so they cannot drift apart.
    /// </summary>
    public const string Battle = "Game";

    public static void Register()
    {
        Engine.RegisterScene("Loading", BuildLoading);
        Engine.RegisterScene(Battle, BuildBattle);
        Engine.RegisterScene("Menu", BuildMenu);
    }

    /// <summary>
    /// Sets the level to play as the menu would, then loads the loading screen, which loads the battle.
    /// </summary>
    public static void Start(int level, int difficulty, MODE mode, int pistolID, int smgID, int snipeID)
    {
        GlobeLoadData.LevelID = level;
        GlobeLoadData.Difficulty = difficulty;
        GlobeLoadData.GameMode = mode;
        GlobeLoadData.PistolID = pistolID;
        GlobeLoadData.SMGID = smgID;
        GlobeLoadData.SnipeID = snipeID;
        GlobeLoadData.LoadName = Battle;
        GlobeLoadData.isGame = true;
        Application.LoadLevel("Loading");
        // Steps the engine once, so the load asked for above is acted on before Program.Main
        // starts reading typed commands.
        Engine.Step();
    }

    /// <summary>
    /// The gun of this type that a new profile owns (Money -1 in the gun table).
    /// </summary>
    public static int DefaultGun(int type)
    {
        // Returns the first gun of the type whose Money is -1. Which gun is first depends on the
        // order the table lookup gives.
        foreach (GunInfor g in LoadGunInfor.GetSelectGunListID(type, -1, -1))
        {
            if (g.Money == -1)
            {
                return g.ID;
            }
        }
        // If no gun of that type has Money -1, the ID falls back to 0.
        return 0;
    }

    static GameObject Obj(string name, GameObject parent, float x, float y, float z)
    {
        GameObject obj = new GameObject(name);
        if (parent != null)
        {
            // The parent is set before localPosition, so the position is relative to the parent.
            // With no parent, the local position is the world position.
            obj.transform.parent = parent.transform;
        }
        obj.transform.localPosition = new Vector3(x, y, z);
        return obj;
    }

    static T Add<T>(string name, GameObject parent, float x, float y) where T : Component
    {
        // Every object made through Add sits at z 0 relative to its parent. Only Obj lets a caller
        // choose depth.
        return Obj(name, parent, x, y, 0).AddComponent<T>();
    }

    static UIButton Button(string name, GameObject parent, float x, float y)
    {
        // Buttons get no collider here. Only the HUD's buttons get one, in BuildBattle.
        return Add<UIButton>(name, parent, x, y);
    }

    static UIPanel Panel(string name, GameObject parent, bool shown)
    {
        UIPanel panel = Add<UIPanel>(name, parent, 0, 0);
        // A panel's visibility is set directly. Program.Shown treats anything under a hidden panel
        // as unseen.
        panel.isShown = shown;
        return panel;
    }

    static SpriteText Text(string name, GameObject parent, string text)
    {
        SpriteText t = Add<SpriteText>(name, parent, 0, 0);
        t.Text = text;
        return t;
    }

    static SimpleSprite Sprite(string name, GameObject parent, float width, float height)
    {
        SimpleSprite s = Add<SimpleSprite>(name, parent, 0, 0);
        s.width = width;
        s.height = height;
        return s;
    }

    static UIProgressBar Bar(string name, GameObject parent)
    {
        return Add<UIProgressBar>(name, parent, 0, 0);
    }

    static Camera MainCamera()
    {
        Camera cam = Add<Camera>("Main Camera", null, 0, 0);
        // Add placed the camera at the origin. This world position puts it at z -100, in front of
        // the UI roots, which sit at z -50.
        cam.transform.position = new Vector3(0, 0, -100);
        cam.gameObject.AddComponent<UpdataCamera2D>();
        return cam;
    }

    static void BuildLoading()
    {
        MainCamera();
        GameObject ui = Obj("LoadingUI", null, 0, 0, -50);
        Loading loading = ui.AddComponent<Loading>();
        loading.LoadingKuai = new UIStateToggleBtn[5];
        for (int i = 0; i < loading.LoadingKuai.Length; i++)
        {
            // Five blocks in a row at y -200, 50 units apart. i = 0 gives x -100 and i = 4 gives x
            // 100.
            loading.LoadingKuai[i] = Add<UIStateToggleBtn>("LoadingKuai" + i, ui, -100 + 50 * i, -200);
        }
        loading.RoleImage = Sprite("RoleImage", ui, 343, 460);
    }

    static void BuildMenu()
    {
        MainCamera();
        UIPanelManager manager = Add<UIPanelManager>("MenuUIManager", null, 0, 0);
        // Set in world space, because the manager has no parent. Its panels inherit the z of -50.
        manager.transform.position = new Vector3(0, 0, -50);
        // Both menu panels start hidden under one manager. MainMenu and About_and_Help each get a
        // reference to that same manager.
        UIPanel mainPanel = Panel("MainMenuPanel", manager.gameObject, false);
        mainPanel.gameObject.AddComponent<MainMenu>().MenuUIManager = manager;
        Button("AboutBut", mainPanel.gameObject, 0, 40);
        Button("HelpBut", mainPanel.gameObject, 0, -40);

        UIPanel page = Panel("About&HelpPanel", manager.gameObject, false);
        About_and_Help aboutHelp = page.gameObject.AddComponent<About_and_Help>();
        aboutHelp.MenuUIManager = manager;
        aboutHelp.RoleImg = Sprite("RoleImage", page.gameObject, 343, 460);
        aboutHelp.Title = Add<UIStateToggleBtn>("Title", page.gameObject, 0, 200);
        aboutHelp.List = Add<UIScrollList>("List", page.gameObject, 0, 0);
        // The two list items are children of the list. Each holds an empty text named for its
        // page.
        aboutHelp.AboutItem = Add<UIListItemContainer>("AboutItem", aboutHelp.List.gameObject, 0, 0);
        Text("AboutText", aboutHelp.AboutItem.gameObject, "");
        aboutHelp.HelpItem = Add<UIListItemContainer>("HelpItem", aboutHelp.List.gameObject, 0, 0);
        Text("HelpText", aboutHelp.HelpItem.gameObject, "");
        Button("BackBut", page.gameObject, -380, 200);
    }

    static void BuildBattle()
    {
        MainCamera();
        // Created after the main camera, so Camera.mainCamera stays the main one.
        Camera scope = Add<Camera>("ScopeCamera", null, 0, 0);
        // The viewport rect runs from 0.4 to 0.6 on both axes. That puts the scope view in the
        // middle fifth of the screen's width and height.
        scope.rect = new Rect(0.4f, 0.4f, 0.2f, 0.2f);
        cameraS scopeFollow = scope.gameObject.AddComponent<cameraS>();

        GameObject ui = Obj("UI", null, 0, 0, -50);

        // The pause menu's GameMenu starts first: the level data it builds next hangs the backdrop,
        // birth and firing points under GameMenu's objects.
        GameObject menuRoot = Obj("GameMenu", ui, 0, 0, -5);
        GameMenu menu = menuRoot.AddComponent<GameMenu>();
        // Program.Covered reads this panel's isShown to decide whether the HUD is covered.
        menuRoot.AddComponent<UIPanel>();
        menu.RoleImage = Sprite("RoleImage", menuRoot, 343, 460);
        // Both roots have no parent. Easy2DControl gets these same two objects further down, so
        // the points the level data hangs here are the ones it reads.
        menu.BirthPointF = Obj("BirthPointF", null, 0, 0, 0);
        menu.FiringPointF = Obj("FiringPointF", null, 0, 0, 0);
        menu.GameUIManager = Add<UIPanelManager>("GameUIManager", ui, 0, 0);
        GameObject gameMenuPanel = Panel("GameMenu", menu.GameUIManager.gameObject, false).gameObject;
        // MenuPanel sits inside the hidden GameMenu panel. Its buttons count as shown only when
        // both panels are shown.
        menu.MenuPanel = Panel("MenuPanel", gameMenuPanel, false);
        GameObject menuPanel = menu.MenuPanel.gameObject;
        // The tutorial panel also has a ContinueBut. Program.Button tries every button with a
        // given name until one accepts the action.
        Button("ContinueBut", menuPanel, 0, 120);
        Button("BackBut", menuPanel, 0, 40);
        Button("SiteBut", menuPanel, 0, -40);
        Button("ShopAmmunitionBut", menuPanel, -200, -120);
        Button("ShopDrugBut", menuPanel, 0, -120);
        Button("ShopGrenadeBut", menuPanel, 200, -120);

        // SitePanel is a second panel of GameUIManager, beside the GameMenu panel.
        GameObject sitePanel = Panel("SitePanel", menu.GameUIManager.gameObject, false).gameObject;
        sitePanel.AddComponent<Site>();
        Add<UIStateToggleBtn>("ShockBut", sitePanel, 0, 80);
        Button("ResetBut", sitePanel, 0, 0);
        Button("SiteBackBut", sitePanel, 0, -80);

        // The two warning panels hang straight off the UI root, not under a manager. The yes/no
        // panel below gets its own manager, WarnUIM.
        menu.ToMenuWarnPanel = Panel("ToMenuWarnPanel", ui, false);
        GameObject toMenuWarn = menu.ToMenuWarnPanel.gameObject;
        menu.ToMenuWarnTitle = Text("ToMenuWarnTitle", toMenuWarn, "");
        menu.ToMenuWarnInfor = Text("ToMenuWarnInfor", toMenuWarn, "");
        Button("YesBut", toMenuWarn, -100, -80);
        Button("NoBut", toMenuWarn, 100, -80);
        menu.WarnPanel = Panel("WarnPanel", ui, false);
        GameObject warn = menu.WarnPanel.gameObject;
        menu.WarnTitle = Text("WarnTitle", warn, "");
        menu.WarnInfor = Text("WarnInfor", warn, "");
        Button("WarnYesBut", warn, 0, -80);
        menu.WarnUIM = Add<UIPanelManager>("WarnUIM", ui, 0, 0);
        GameObject yesOrNo = Panel("YesOrNoPanel", menu.WarnUIM.gameObject, false).gameObject;
        menu.YONYesBut = Button("YONYesBut", yesOrNo, -100, -80);
        menu.YONNoBut = Button("YONNoBut", yesOrNo, 100, -80);

        // The crosshair: the finger moves GunInstance; the sight centre sits 80 units above it.
        GameObject gunInstance = Obj("GunInstance", null, 0, -80, -20);
        // GunInstance starts at y -80, so the sight's world position starts at (0, 0, -20), the
        // screen centre.
        GameObject sight = Obj("SightCentre", gunInstance, 0, 80, 0);
        scopeFollow.gunGob = gunInstance;

        // The HUD.
        GameObject hud = Panel("HUDPanel", ui, true).gameObject;
        GameUIControl gui = Add<GameUIControl>("GameUI", hud, 0, 0);
        menu.GuiC = gui;
        // The sight sprites are children of the sight centre, so they follow the crosshair
        // wherever the finger moves GunInstance.
        gui.GunSight = Sprite("GunSight", sight, 100, 100).transform;
        gui.DoubleGunSight_Left = Sprite("DoubleGunSight_Left", sight, 100, 100).transform;
        gui.DoubleGunSight_Right = Sprite("DoubleGunSight_Right", sight, 100, 100).transform;
        gui.GunSightY = Obj("GunSightY", sight, 0, 0, 0).transform;
        gui.GunSight0 = Add<Whirl>("GunSight0", sight, 0, 0).transform;
        gui.GunSight1 = Add<Whirl>("GunSight1", sight, 0, 0).transform;
        gui.GunSight0.GetComponent<Whirl>().Speed = 90;
        gui.GunSight1.GetComponent<Whirl>().Speed = 90;
        // The two spinning sights share a speed and differ only in Direction.
        gui.GunSight1.GetComponent<Whirl>().Direction = true;
        gui.UiBut = Obj("GunButs", hud, 0, 0, 0);
        Button("ReplaceGunLeftBut", gui.UiBut, 250, -200);
        UIButton gunRight = Button("ReplaceGunRightBut", gui.UiBut, 400, -200);
        Button("ReplaceGrenadeLeftBut", gui.UiBut, 100, 200);
        Button("ReplaceGrenadeRightBut", gui.UiBut, 250, 200);
        gui.BulletsType = Add<UIStateToggleBtn>("BulletsType", hud, 325, -200);
        gui.GrenadeType = Add<UIStateToggleBtn>("GrenadeType", hud, 175, 200);
        gui.Sparebullets = Text("Sparebullets", hud, "");
        gui.Drug = Text("DrugNum", hud, "");
        // Three grenade counters, named GrenadeNum0 to GrenadeNum2.
        gui.Grenades = new SpriteText[3];
        for (int i = 0; i < 3; i++)
        {
            gui.Grenades[i] = Text("GrenadeNum" + i, hud, "");
        }
        // The score text is parsed each frame, so it starts as the scene holds it.
        gui.UiIntegral = Text("UiIntegral", hud, "0");
        gui.MonsterNum = Text("MonsterNum", hud, "X0");
        gui.LookHp = Text("LookHp", hud, "");
        gui.LookArmor = Text("LookArmor", hud, "");
        gui.uiHP = Bar("uiHP", hud);
        gui.uiArmor = Bar("uiArmor", hud);
        gui.bleedSpe = Sprite("BleedSpe", hud, 854, 480);
        // The 854 by 480 overlay starts as fully transparent red.
        gui.bleedSpe.renderer.material.color = new Color(1, 0, 0, 0);

        // Starts once the level data exists, since it reads the birth points.
        GameObject monsterFather = Obj("MonsterFather", null, 0, 0, 0);
        Easy2DControl easy2d = Add<Easy2DControl>("Easy2DControl", null, 0, 0);
        easy2d.father = monsterFather;
        easy2d.BirthPointF = menu.BirthPointF;
        easy2d.FiringPointF = menu.FiringPointF;
        // This object is made only to exist under this name. No reference to it is kept here.
        Obj("Drop", null, 0, 0, 0);

        Arrow arrow = Add<Arrow>("Arrow", ui, 0, 0);
        arrow.Speed = 0.3f;
        arrow.OffsetV = 20;
        arrow.MaxNum = 2;
        // The arrow starts inactive. The same component is handed to ActorTeaching further down.
        arrow.gameObject.active = false;

        ActorGame game = Add<ActorGame>("ActorGame", null, 0, 0);
        game.easy2d = easy2d;
        game.MonsterFather = monsterFather;
        game.arrow = arrow;
        game.WarnUIManager = Add<UIPanelManager>("WarnUIManager", ui, 0, 0);
        foreach (string name in new string[] { "ReadyPanel", "GoPanel", "WinPanel", "LosePanel" })
        {
            // Four hidden panels under the warning manager. Each is looked up only by its name.
            Panel(name, game.WarnUIManager.gameObject, false);
        }
        // The final-wave warning waits off screen until the alarm brings it up.
        game.GroupMonster = Obj("GroupMonster", ui, 0, -500, -80);
        // This sets the world position again, because the line above placed it relative to the UI
        // root at z -50. Without it, the world z would be -130, not -80.
        game.GroupMonster.transform.position = new Vector3(0, -500, -80);
        game.GroupDikuan = Sprite("GroupDikuan", game.GroupMonster, 854, 80).gameObject.AddComponent<WordFlash>();
        Sprite("GroupWord", game.GroupMonster, 400, 60).gameObject.AddComponent<WordFlash>();

        GameObject speF = Obj("SpeF", null, 0, 0, 0);
        GunControl gunControl = Add<GunControl>("GunControl", null, 0, 0);
        gunControl.gunInstance = gunInstance;
        gunControl.gunSight = sight;
        gunControl.SpeF = speF;

        ActorRole role = Add<ActorRole>("ActorRole", null, 0, 0);
        role.GameUI = gui;
        // Both fields get the same GameUIControl.
        role.GuiC = gui;
        role.gunControl = gunControl;
        role.MonsterFather = monsterFather;
        role.GrenageFather = Obj("GrenadeFather", null, 0, 0, 0);
        role.SpeciallyFather = Obj("SpeciallyFather", null, 0, 0, 0);
        role.uiBut = Obj("ActionButs", hud, 0, 0, 0);
        UIButton fire = Button("FireBut", role.uiBut, 380, -80);
        UIButton reload = Button("ReloadingBut", role.uiBut, 380, 40);
        UIButton grenade = Button("FireInTheHoleBut", role.uiBut, 380, 140);
        UIButton drug = Button("Drug", role.uiBut, -380, -200);
        Button("Goggle_But", role.uiBut, -280, -200);
        Button("StopBut", role.uiBut, 380, 200);
        Button("LookHpBut", role.uiBut, -380, 200);
        Button("LookArmorBut", role.uiBut, -280, 200);
        // The HUD's buttons carry colliders, so a touch on them counts as a touch on the UI.
        foreach (UIButton but in hud.GetComponentsInChildren<UIButton>())
        {
            // Each collider is an 80 by 80 box, one unit deep.
            but.gameObject.AddComponent<BoxCollider>().size = new Vector3(80, 80, 1);
        }
        role.Facebut = Obj("FaceButs", hud, 0, 0, 0);
        Add<UIButton>("FaceBut", role.Facebut, 0, 0);
        role.LookHp = gui.LookHp.gameObject.AddComponent<WordFlash>();
        role.LookArmor = gui.LookArmor.gameObject.AddComponent<WordFlash>();
        role.ReloadingAnim = Add<PackedSprite>("ReloadingAnim", hud, 0, 0);
        role.ReloadingAnim.AnimNames = new string[] { "Reloading" };
        // One animation, "Reloading", with 30 frames.
        role.ReloadingAnim.AnimFrames = new int[] { 30 };

        ActorTeaching teaching = Add<ActorTeaching>("ActorTeaching", null, 0, 0);
        // The highlight starts far off to the left, at x -1500.
        teaching.Highlight = Obj("Highlight", ui, -1500, 0, -10);
        teaching.arrow = arrow;
        // These single-item arrays hold the same buttons and bars built above, so the tutorial
        // points at the live HUD objects.
        teaching.ReloadingBut = new GameObject[] { reload.gameObject };
        teaching.Drug = drug.gameObject;
        teaching.Role_HP = new GameObject[] { gui.uiHP.gameObject };
        teaching.Role_Armor = new GameObject[] { gui.uiArmor.gameObject };
        teaching.Grenade = new GameObject[] { grenade.gameObject };
        teaching.FireBut = new GameObject[] { fire.gameObject };
        teaching.RightReplaceGun = new GameObject[] { gunRight.gameObject };
        role.actorT = teaching;

        TeachingControl tc = Add<TeachingControl>("TeachingControl", null, 0, 0);
        tc.GameUIManager = Add<UIPanelManager>("TeachingUIManager", ui, 0, 0);
        GameObject teachingPanel = Panel("TeachingPanel", tc.GameUIManager.gameObject, false).gameObject;
        tc.TeachingText = Text("TeachingText", teachingPanel, "");
        tc.Continuebut = Button("ContinueBut", teachingPanel, 300, -150);
        // Skip and I-know sit on their images, which the prompt shows one at a time.
        tc.SkipImage = Sprite("SkipImage", teachingPanel, 100, 40).gameObject;
        // Sprite placed the image at the panel's origin, so it is moved here. The button is its
        // child, so it moves and hides with the image.
        tc.SkipImage.transform.localPosition = new Vector3(150, -150, 0);
        tc.Skipbut = Button("SkipBut", tc.SkipImage, 0, 0);
        tc.IKonwImage = Sprite("IKnowImage", teachingPanel, 100, 40).gameObject;
        tc.IKonwImage.transform.localPosition = new Vector3(0, -150, 0);
        tc.IKonwbut = Button("IKnowBut", tc.IKonwImage, 0, 0);
        // The next button has the same position as ContinueBut, (300, -150).
        tc.NextBut = Button("TeachingNextBut", teachingPanel, 300, -150);
        // This arrow is a plain sprite on the tutorial panel. It is separate from the Arrow
        // component that ActorTeaching uses.
        tc.arrow = Sprite("TeachingArrow", teachingPanel, 40, 40);
        tc.Speed = 0.3f;
        role.TC = tc;

        // The results screen, a panel of the pause menu's manager.
        GameObject checkoutPanel = Panel("Checkout", menu.GameUIManager.gameObject, false).gameObject;
        CheckOut checkOut = checkoutPanel.AddComponent<CheckOut>();
        checkOut.GameUIManager = menu.GameUIManager;
        checkOut.MoneyText = Text("MoneyText", checkoutPanel, "");
        checkOut.KillNumText = Text("KillNumText", checkoutPanel, "");
        checkOut.KillNumBar = Bar("KillNumBar", checkoutPanel);
        checkOut.GetMoneyText = Text("GetMoneyText", checkoutPanel, "");
        checkOut.GetMoneyBar = Bar("GetMoneyBar", checkoutPanel);
        checkOut.IntegralText = Text("IntegralText", checkoutPanel, "");
        checkOut.IntegralBar = Bar("IntegralBar", checkoutPanel);
        checkOut.TimeText = Text("TimeText", checkoutPanel, "");
        checkOut.TimeBar = Bar("TimeBar", checkoutPanel);
        checkOut.HeadShotNumText = Text("HeadShotNumText", checkoutPanel, "");
        checkOut.HeadShotBar = Bar("HeadShotBar", checkoutPanel);
        checkOut.StarControl = Add<Star>("Star", checkoutPanel, 0, 150);
        checkOut.StarControl.Stars = new UIStateToggleBtn[3];
        for (int i = 0; i < 3; i++)
        {
            // Stars at x -60, 0 and 60. i = 2 gives -60 + 120 = 60.
            checkOut.StarControl.Stars[i] = Add<UIStateToggleBtn>("Star" + i, checkOut.StarControl.gameObject, -60 + 60 * i, 0);
        }
        checkOut.AgainBut = Button("AgainBut", checkoutPanel, -100, -180);
        checkOut.NextBut = Button("NextBut", checkoutPanel, 100, -180);
        checkOut.Seal = Add<UIStateToggleBtn>("Seal", checkoutPanel, 250, 100);
        // The seal and its animation share the position (250, 100). The animation has one clip,
        // "checkout", with 10 frames.
        checkOut.SealAnim = Add<PackedSprite>("SealAnim", checkoutPanel, 250, 100);
        checkOut.SealAnim.AnimNames = new string[] { "checkout" };
        checkOut.SealAnim.AnimFrames = new int[] { 10 };
    }
}
