using UnityEngine;

//游戏参数类
public class GameGlobalInfor
{
	//是否自动测试
	public static bool isTest = false;
    //默认宽度
    public static float DefaultWidth = 854;
    //默认高度
    public static float DefaultHeight = 480;
	//当前分辨率宽度与默认宽度的比值
    public static float WidthProportion = Screen.width / DefaultWidth;
	//当前分辨率高度与默认高度的比值
    public static float HeightProportion = Screen.height / DefaultHeight;
	//默认宽度与当前分辨率宽度的比值
    public static float unWidthProportion = DefaultWidth / Screen.width;
	//默认高度与当前分辨率高度的比值
    public static float unHeightProportion = DefaultHeight / Screen.height;
    //骨骼动画的移动速度
    public static float AnimProportion = 16;
	//瞄准器距离主角血量布局中坐标
	//布局之上
    public static float UiHP_up = 1;
	//布局之下
    public static float UiHP_down = 0;
	//实际的主角血量布局信息坐标
    public static float UiHP = 1;
	//游戏场景选择图片对应的坐标basic
	//主角枪支类型
    public static int[,] RoleImageX_Y = {{343,460},{343,460},{343,460},{400,460}};
	/* RoleImageX_Y
		军士 	343		460		0
		精英 	343		460		1
		天驰 	343		460		2
		御龙舟 400		460		3
		*/
	
}
