/*
 * Loading screen between scenes. Start turns off input on the block toggles, shows a random role
 * picture, and cycles the blocks every 0.3 s. It also starts an async load of the scene named by
 * GlobeLoadData.LoadName, and prepares the gun table, the player's bullet data and the role data.
 * Before loading, the coroutine drops the cached GameInfor and unused assets, so the next battle
 * builds fresh data.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour
{
    /// <summary>
    /// Holds the running scene load.
    /// </summary>
    AsyncOperation async;
    // 动态循环快的对象(预制物上不能赋值)
    public UIStateToggleBtn[] LoadingKuai;
    // 主角形象
    public SimpleSprite RoleImage;
    // 等待时,动态循环快对应的索引
    private int LoadingIndex = 0;

	// 主角形象的坐标
	private Vector3 airV3;

    /// <summary>
    /// 调度界面的初始化
    /// </summary>
    void Start()
    {
		airV3 = new Vector3();
        for (int i = 0; i < LoadingKuai.Length; i++)
        {
            LoadingKuai[i].controlIsEnabled = false;
        }

        //调度界面中主角的随机显示
        RandomRoleImage();

		//调度界面中动态循环快每次变化时的出现区域
        InvokeRepeating("LoadingAnim", 0, 0.3f);

		//加载场景
        StartCoroutine(loadScene());

		//获取枪支数据表(枪支初始化类)
        Gun.NewGun();

		//获取角色当前拥有的枪支信息及子弹信息字典
        Player.GetPlayer().LoadGunBullet();

		//获取角色类型初始化类
		Role.NewRole();
    }
	
    IEnumerator loadScene()
    {
		//回归到加载调度界面时,清除原先保存的游戏参数(因为还可以进行下一轮关卡的战斗)
        GameInfor.SetNull();
		//清除原先保存的资源
        Resources.UnloadUnusedAssets();
		//垃圾自回收
        System.GC.Collect();

		//加载场景
        async = Application.LoadLevelAsync(GlobeLoadData.LoadName);
        yield return async;
    }

    void Update()
    {
    }

    void LoadingAnim()
    {
        for (int i = 0; i < LoadingKuai.Length; i++)
        {
            LoadingKuai[i].SetState(1);
        }
        // Every block is set to state 1 except the current one, which gets state 0. The index
        // wraps, so with 3 blocks the highlight goes 0, 1, 2, 0.
        LoadingKuai[LoadingIndex].SetState(0);
        LoadingIndex++;
        if (LoadingIndex >= LoadingKuai.Length)
        {
            LoadingIndex = 0;
        }
    }

    //初始化时交换主角的图片
    void RandomRoleImage()
    {
		int RandomRole = UnityEngine.Random.Range(0,4); 
        Texture2D texture = Resources.Load("GameMenu/RoleImage_" + RandomRole) as Texture2D;
        RoleImage.transform.renderer.material.mainTexture =  texture;
		// This uses the same scaling as the about screen: the table's pixel size divided by the
		// sprite size, with z kept at 1.
		airV3.Set(GameGlobalInfor.RoleImageX_Y[RandomRole,0]/RoleImage.width,GameGlobalInfor.RoleImageX_Y[RandomRole,1]/RoleImage.height,1);
		RoleImage.transform.localScale = airV3;
	}
}
