/*
 * Drives the about/help screen. Start registers this object as the shared instance, routes every
 * child button to one listener, fills the about and help list items with fixed markup text, and
 * may hide the object. BrA_and_H is the entry point from outside: it picks a random role picture,
 * sets the title toggle to state 0 (about) or 1 (help), and makes the matching item the only entry
 * in the scroll list. It then swaps the menu panel for "About&HelpPanel". The back button returns
 * to the main menu through MainMenu.
 */
using UnityEngine;

/// <summary>
/// 关于平台和游戏帮助界面
/// </summary>
public class About_and_Help : MonoBehaviour
{
	
	//游戏关于文本内容
    public const string AboutText = "[#ffff00]公司名称:[#]星河示例游戏工作室" +
                                    "\n[#ffff00]客服电话:[#]000-00000000\n\u0008\u0008星河示例游戏工作室\n为魅军团游戏的软件著作权人." +
                                    "\n星河示例游戏工作室授权示例运\n营服务公司在中国大陆从事本游\n戏的商业运营.星河示例游戏工作\n" +
                                    "室同时负责处理本游戏运营的相关\n客户服务及技术支持.";
	//游戏帮助文本内容
    public static string HelpText = "[#ffff00]1.[#]瞄准敌方目标时,可将准星位置移\n至其行进路径的下一步位置,进行预\n判射击.\n[#ffff00]2.[#]不同的枪支类型,在射击时所造成\n的射击后坐力也不相同,手枪的后坐\n力较小;冲锋步枪的后坐力较大;狙击\n步枪则无法进行快速的连续射击.\n[#ffff00]3.[#]适时的使用闪光弹及烟雾弹,可干\n扰敌方部队的进攻.\n[#ffff00]4.[#]枪支的星级越高,就代表其性能越\n好.相对的,它的价格方面可能也就\n越贵.\n[#ffff00]5.[#]装备防弹衣可增加护甲值,极大的\n提升了在战场上的生存能力.\n[#ffff00]6.[#]防雾面罩-装备后,便不会受到烟\n雾弹的干扰.\n[#ffff00]7.[#]护目镜-装备后,便不会受到闪光\n弹的干扰.\n[#ffff00]8.[#]战斗中,可购买急救箱进行生命恢\n复.当生命危机时,就不要吝惜你的\n金钱啦!\n[#ffff00]9.[#]战场上,敌方目标可能会随即性掉\n落稀缺装备.这些装备可是商店中买\n不到的哦!\n[#ffff00]10.[#]做为一名优秀的战斗人员,你需\n要的不是最好的装备!带着烂枪去战\n斗吧!组织相信你!!";
    public static About_and_Help about_and_help;
	//菜单UIPanelManager脚本
    public UIPanelManager MenuUIManager;
	//主角图片
    public SimpleSprite RoleImg;
	//切换行切换后的标题
    public UIStateToggleBtn Title;
	//关于页面UIPanel
    public UIListItemContainer AboutItem;
	//帮助页面UIPanel
    public UIListItemContainer HelpItem;
	//滚动面板
    public UIScrollList List;
	//切换行前后的具体说明
    public bool isType;
    //外带的GameObject父节点
    public GameObject unLoad;
	//临时存放并为RoleImg.transform.Scale赋值的Vector3向量
	public Vector3 airV3;
	
	
	//1.0版本的Singleton类的调用方式
    public static About_and_Help getA_and_H()
    {
        // Before Start has run the field is still null, and this branch builds an object with new
        // instead of returning the scene instance.
        if (about_and_help == null)
        {
            about_and_help = new About_and_Help();
        }
        return about_and_help;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    void Start()
    {
        // Assigned first, so getA_and_H returns this scene object once Start has run.
        about_and_help = this;
        airV3 = new Vector3();
        UIButton[] btns = GetComponentsInChildren<UIButton>();
        // The title toggle is not clickable; only BrA_and_H changes its state.
        Title.controlIsEnabled = false;

		//按键无线监听Listener(IUIObject obj)
        for (int i = 0; i < btns.Length; i++)
        {
            // Every UIButton found under this object, at any depth, reports to Listener, which
            // tells them apart by GameObject name.
            btns[i].SetValueChangedDelegate(Listener);
        }
		//关于更新文本信息
        AboutItem.GetComponentInChildren<SpriteText>().Text = AboutText;

		//帮助更新文本信息
        HelpItem.GetComponentInChildren<SpriteText>().Text = HelpText;

		//面板隐藏时停用时则先停用自身
        if ( GetComponent<UIPanel>().deactivateAllOnDismiss )
        {
            // This hiding step comes last, after the listeners and texts are set, so the hidden
            // screen is already complete when it is shown again.
            gameObject.active = false;
        }

    }
    void Update()
    {
    }

    /// <summary>
    /// 无限监听
    /// </summary>
    /// <param name="obj"></param>
    void Listener(IUIObject obj)
    {
        // The click sound plays for any button; only "BackBut" has an action, and other names fall
        // through the switch.
        MonoSingletonDontDestroy<MusicManager>.Instance.PlaySpe("按键_响应声效");
        switch (obj.name)
        {
			//退回到主菜单
            case "BackBut":
                MainMenu.getMainMenu().BrMainMenu();
                break;
        }
    }
    // 初始化时交换主角的图片
    void RandomRoleImage()
    {
        // The int overload's upper bound is exclusive, so this gives 0 to 3, matching the four
        // rows of RoleImageX_Y and the RoleImage_0 to RoleImage_3 resources.
        int RandomRole = UnityEngine.Random.Range(0, 4);
        Texture2D texture = Resources.Load("GameMenu/RoleImage_" + RandomRole) as Texture2D;
        RoleImg.transform.renderer.material.mainTexture = texture;
        texture = null;
        Resources.UnloadAsset(texture);
        // The scale is the target size divided by the sprite's size; for index 3 this gives
        // 400/width by 460/height, with z kept at 1.
        airV3.Set(GameGlobalInfor.RoleImageX_Y[RandomRole, 0] / RoleImg.width, GameGlobalInfor.RoleImageX_Y[RandomRole, 1] / RoleImg.height, 1);
        RoleImg.transform.localScale = airV3;
    }

    public void BrA_and_H(bool Type)
    {
        //主角图片为随机图片
        RandomRoleImage();

		//标题设置为一个显示,一个隐藏
        if (Type)
        {
            Title.SetState(0);
            // The list is emptied before adding, so exactly one of the two items is shown.
            List.ClearList(false);
            List.AddItem(AboutItem);
        }
        else
        {
            Title.SetState(1);
            List.ClearList(false);
            List.AddItem(HelpItem);
        }
        
        // The current menu panel is dismissed before the about/help panel is brought in.
        MenuUIManager.Dismiss();
        MenuUIManager.BringIn("About&HelpPanel");
    }
}
