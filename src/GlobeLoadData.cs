/*
 * Static values shared across scenes: level, difficulty, mode, billing flags and panel names.
 * LoadToMenu leaves a battle. It clears all entities, and copies bullets, first-aid kits, selected
 * grenades and worn armor from Role back into Player. It then clears isGame, sets LoadName to
 * "Menu", and loads the "Loading" scene, which opens whatever scene LoadName names.
 */
using UnityEngine;

/// <summary>
/// 游戏进度读取类
/// </summary>
public class GlobeLoadData
{
	//载入调度界面的名称
	public static string LoadName;
	//是否以进入游戏
	public static bool isGame;
	//是否开启计费
	public static bool isBilling = true;
	//游戏关卡序号
	public static int LevelID;
	//游戏难度
	public static int Difficulty;
	//游戏模式
	public static MODE GameMode;
	//游戏第一次加载战斗场景
	public static bool isFirstBrGame = true;
	//主角选择的枪支类型
	public static int PistolID;
	//主角选择的枪支类型
	public static int SMGID;
	//主角选择的枪支类型
	public static int SnipeID;
	//载入战斗场景时弹出的Panel
	public static string BrPanelName;
	//战斗场景结算时的星级
	public static int StarLevel;
	//战斗场景结算时的是否胜利
	public static bool isLifeWin;
	//是否退出游戏
	public static bool isGameExit;
	//计费模式
	public static bool isCurrentBilling;

	//游戏读取到菜单
	public static void LoadToMenu()
	{	
		//清空实体管理器里面的所有 回去时为了切换摄像机的时候看不到旧的界面
		EntityManager.Instance().RemoveAllEntity();
		//角色从战斗返回时对状态及信息的存储
		Player.GetPlayer().SetGunBullet();
		// Role's first-aid count becomes the stored Player value.
		Player.GetPlayer().SetDrugNum(Role.GetRole().Drug);
		//根据角色装备的手雷类型,相应的存储手雷或者没有值情况下的值(已经出现故障情形的检验)
		for (int i = 0; i < Role.role.Grenade.Length; i++)
		{
			// Only grenade slots marked 1 are stored. The loop runs over Role's grenade array, so
			// SelectedGrenadeID needs at least as many entries.
			if (Player.GetPlayer().SelectedGrenadeID[i] == 1)
			{
				Player.GetPlayer().SetGrenadeNum(i, Role.role.Grenade[i]);
			}
		}
		//根据角色装备的衣服类型,相应的存储当前护甲值或者没有值情况下的值(已经出现故障情形的检验)Armor0/Armor1/Armor2/Armor3
		switch (Player.GetPlayer().SelectedArmorID)
		{
			// The armor ID string picks the slot whose current value is saved; an unknown ID saves
			// nothing.
			case "Armor0":
				Player.GetPlayer().SetArmorCurV(0, Role.role.RoleArmor);
				break;
			case "Armor1":
				Player.GetPlayer().SetArmorCurV(1, Role.role.RoleArmor);
				break;
			case "Armor2":
				Player.GetPlayer().SetArmorCurV(2, Role.role.RoleArmor);
				break;
			case "Armor3":
				Player.GetPlayer().SetArmorCurV(3, Role.role.RoleArmor);
				break;
			case "Armor4":
				Player.GetPlayer().SetArmorCurV(4, Role.role.RoleArmor);
				break;
			default:
				break;
		}
        //退出战斗场景
		isGame = false;
        //返回菜单场景
		LoadName = "Menu";
        // The Loading scene reads LoadName, so LoadName has to be set before this call.
        Application.LoadLevel("Loading");
	}
}
