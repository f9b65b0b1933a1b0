/*
 * Holds per-battle data for the level chosen in GlobeLoadData. GetGameInfor builds the object
 * lazily. The constructor copies the level and difficulty, starts the battle music, and clones the
 * level's scene, birth-point and firing-point prefabs under the GameMenu parents if they are not
 * there yet. It then totals the monsters and waves from Game_Monster. SetNull drops the instance
 * so the next GetGameInfor rebuilds from the current GlobeLoadData. The jagged tables are indexed
 * by level, and the teaching and arrow tables cover the two tutorial levels. GetNotRepeatedInt is
 * a separate helper that returns distinct random indices.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 游戏管理类
/// </summary>
public class GameInfor
{
    /// <summary>
    /// Null until the first GetGameInfor call and again after SetNull.
    /// </summary>
    public static GameInfor gameInfor;


    /// <summary>
    /// 加强模式,当选择为加强模式,取该值进行循环,显示不同关卡的怪物数据.ModeUp = GlobeLoadData.LevelID + 4;
    /// </summary>
    public int ModeUp;
    //游戏关卡序号
    public int Game_LevelID;
	//当前是否为boss类型的关卡
    public bool Game_isBoss;
    //当前装备的枪支对应的GunTable中的序号
    public int[] GunIDIndex;
    //当前当前BOSS的出现波次
    public int Game_BossMon;
    //当前关卡怪物数
    public int Game_MonsterNum;
    //当前的关卡怪物总数
    public int Game_AllMonster;
    //游戏当前的关卡怪物批次计数
    public int Game_CurrentBatchNum;
    //游戏当前关卡怪物的波次
    public int Game_BatchNum;
    //游戏当前难度
    public int Game_Difficulty;
    //新手引导的靶子命中次数
    public int TeachingHitNum;
    //游戏模式
    public MODE GameMode;
    //关卡怪物对应数据表
    public int[][] Game_Monster = {
        new int[]{ 1, 1, 1, 1, 1, 1, 1, 1, 1, 1,
                   1, 1, 1, 1, 1, 1, 1, 1, 1, 1,
                   1, 1, 1, 1, 1, 1, 1, 1, 1, 1},
        new int[]{ 3, 1, 1, 1, 1, 1, 2, 3, 1, 1,
                   1, 2, 3, 1, 1, 2, 3, 2, 1, 2},
        new int[]{ 1, 2, 1, 4 },
        new int[]{ 2, 3, 2, 1, 2, 5 },
        new int[]{ 3, 2, 1, 3, 2, 2, 3, 2, 1, 2,
                   2, 2, 6},
        new int[]{ 2, 3, 4, 2, 5, 2, 1, 2, 3, 5,
                   1, 3, 2, 7},
        new int[]{ 4, 2, 3, 5, 1, 2, 3, 4, 2, 2,
                   1, 4, 2, 2, 6},
        new int[]{ 2, 3, 4, 2, 2, 3, 5, 4, 2, 2,
                   3, 3, 4, 2, 6},
        new int[]{ 2, 3, 4, 2, 5, 2, 1, 2, 3, 5,
                   2, 4, 2, 3, 1, 7},
        new int[]{ 2, 3, 4, 2, 5, 2, 1, 2, 3, 5,
                   2, 4, 3, 2, 1, 1, 7},
        new int[]{ 1, 2, 4, 2, 1, 2, 1, 3, 5, 2,
                   1, 2, 3, 2, 2, 1, 3, 6},
        new int[]{ 3, 2, 1, 3, 3, 4, 5, 2, 2, 4,
                   3, 3, 2, 3, 4, 1, 2, 2, 6},
        new int[]{ 2, 3, 4, 2, 5, 2, 1, 2, 3, 5,
                   2, 4, 1, 2, 3, 3, 2, 1, 2, 7},
        new int[]{ 2, 3, 2, 4, 2, 5, 2, 1, 2, 3,
                   2, 3, 2, 3, 2, 2, 3, 3, 2, 5},
        new int[]{ 3, 2, 1, 3, 3, 4, 5, 2, 2, 4,
                   3, 3, 2, 3, 4, 1, 2, 2, 2, 6},
        new int[]{ 3, 2, 2, 3, 3, 4, 5, 3, 2, 4,
                   3, 3, 2, 3, 4, 1, 2, 2, 2, 6},
        new int[]{ 3, 3, 1, 3, 3, 4, 5, 2, 2, 4,
                   3, 3, 2, 3, 4, 1, 2, 3, 2, 6},
        new int[]{ 1, 2, 1, 2, 1, 2, 1, 2, 1, 2,
                   1, 2, 1, 2, 1, 2, 2, 1, 3, 6},
        new int[]{ 2, 3, 4, 2, 2, 3, 5, 4, 2, 2,
                   3, 3, 1, 2, 3, 2, 3, 4, 2, 6},
        new int[]{ 1, 1, 2, 1, 2, 2, 1, 1, 3, 2,
                   1, 1, 3, 1, 2, 3, 1, 3, 1, 5},
        new int[]{ 1, 2, 1, 2, 1, 2, 1, 2, 1, 2,
                   1, 2, 1, 2, 1, 2, 2, 1, 3, 6},
        new int[]{ 2, 3, 4, 2, 2, 3, 5, 4, 2, 2,
                   3, 3, 1, 2, 3, 2, 3, 4, 2, 6},
        new int[]{ 1, 1, 2, 1, 2, 2, 1, 1, 3, 2,
                   1, 1, 3, 1, 2, 3, 1, 3, 1, 5},
        new int[]{ 1, 2, 1, 2, 2, 1, 2, 2, 1, 2,
                   2, 2, 3, 2, 2, 3, 2, 2, 3, 2},
        new int[]{ 2, 3, 4, 2, 2, 3, 5, 4, 2, 2,
                   3, 3, 1, 2, 3, 2, 3, 4, 2, 6},
        new int[]{ 4, 2, 3, 5, 1, 2, 3, 4, 2, 2,
                   1, 4, 3, 2, 3, 2, 4, 2, 2, 6},
        new int[]{ 4, 3, 3, 5, 2, 2, 3, 4, 2, 5,
                   3, 4, 3, 2, 3, 2, 5, 2, 3, 6}
    };
    //关卡怪物对应名称表
    public string[][] Game_MonsterName = {
        new string[]{"TeachingNPC_0", "TeachingNPC_1"},
        new string[]{"Npc19"},
        new string[]{"New_Npc01", "New_Npc02", "New_Npc03"},
        new string[]{"New_Npc01", "New_Npc02", "New_Npc03"},
        new string[]{"New_Npc01", "New_Npc02", "New_Npc03"},
        new string[]{"New_Npc02", "New_Npc03", "New_Npc04"},
        new string[]{"New_Npc02", "New_Npc03", "New_Npc04"},
        new string[]{"New_Npc02", "New_Npc03", "New_Npc04"},
        new string[]{"New_Npc02", "New_Npc03", "New_Npc04"},
        new string[]{"New_Npc03", "New_Npc04", "New_Npc05"},
        new string[]{"New_Npc03", "New_Npc04", "New_Npc05"},
        new string[]{"New_Npc03", "New_Npc04", "New_Npc05", "New_Npc01"},
        new string[]{"New_Npc03", "New_Npc04", "New_Npc05", "New_Npc02"},
        new string[]{"New_Npc03", "New_Npc04", "New_Npc05", "New_Npc06"},
        new string[]{"New_Npc04", "New_Npc05", "New_Npc06", "New_Npc07"},
        new string[]{"New_Npc04", "New_Npc05", "New_Npc06", "New_Npc07"},
        new string[]{"New_Npc04", "New_Npc05", "New_Npc06", "New_Npc03"},
        new string[]{"New_Npc04", "New_Npc05", "New_Npc06", "New_Npc02"},
        new string[]{"New_Npc04", "New_Npc05", "New_Npc06", "New_Npc01"},
        new string[]{"New_Npc04", "New_Npc05", "New_Npc06", "New_Npc02"},
        new string[]{"New_Npc05", "New_Npc06", "New_Npc07", "New_Npc03"},
        new string[]{"New_Npc05", "New_Npc06", "New_Npc07", "New_Npc04"},
        new string[]{"New_Npc05", "New_Npc06", "New_Npc07", "New_Npc01"},
        new string[]{"New_Npc05", "New_Npc06", "New_Npc07", "New_Npc02"},
        new string[]{"New_Npc05", "New_Npc06", "New_Npc07", "New_Npc03"},
        new string[]{"New_Npc05", "New_Npc06", "New_Npc07", "New_Npc04"},
        new string[]{"New_Npc05", "New_Npc06", "New_Npc07", "New_Npc03"}
    };
    //当前关卡怪物计数
    public int Game_CurrentMonsterNum = 1;
    //怪物掉落物品名称
    public string[] DropString = { "护甲包", "弹夹", "急救包", "手雷" };
    //新手引导在第几个靶子时出现对应的Text文本
    public int[][] TeachingIndex = {
        new int[]{0, 1, 0, 1, 0, 1, 1, 0, 1, 1, 1, 0, 1, 0, 1, 1, 0, 1, 0, 0, 1, 0, 1, 0, 1, 0, 0, 2, 0, 1, 2, 0, 2, 0, 0},
        new int[]{0, 0, 2, 1, 1, 1, 0, 2, 0}
    };

    //新手引导的Text文本
    public string[][] TeachingText = {
        new string[]{
            "\u0008\u0008在执行任务前,先让我们做个简单的训练.首先,先了解一下界面操作.",
            "\u0008\u0008针头图标对应的红色剂量条显示当前生命值.当血线降低为0时,即判定死亡,任务执行失败;游戏中可通过使用购买或击杀怪物时所掉落的急救箱进行恢复.",
            "\u0008\u0008绿叶图标对应的剂量条为主角的护甲值.根据当前所装备的防弹衣属性提升护甲;游戏中每1点护甲值可抵消1点受到的伤害.",
            "\u0008\u0008徽章图标和骷髅图标对应的底框显示当前剩余怪物数与战斗积分.",
            "\u0008\u0008红色/绿色/黄色手雷图标依次对应高爆手雷、烟雾弹、闪光弹,改面版显示当前各类手雷的剩余数量.",
            "\u0008\u0008点击方向箭头或在此区域按住向左/右单方向进行短距离拖动,即可切换当前使用的手雷.",
            "\u0008\u0008该面版统计子弹与急救箱的剩余数量.当子弹剩余数为0时,即再无法进行射击;当急救箱剩余数为0时,即再无法进行恢复.",
            "\u0008\u0008点击方向箭头或在此区域按住向左/右单方向进行短距离拖动,即可切换当前使用的枪支.",
            "\u0008\u0008悟性不错嘛!下面让我们来进行一次简单的实战模拟演练.在战斗开始前,先让我带你了解一下战斗所涉及到的一些操作按键.",
            "\u0008\u0008弹夹图标按键为装弹键,按下该键即可重新填充弹夹.",
            "\u0008\u0008手雷图标按键为投掷键,按下该键即可对准星点投掷手雷.",
            "\u0008\u0008靶星图标按键为射击键,按住该键即可进行连续射击.考虑到不同的枪支拥有不同的后坐力属性,所以还是要根据实际情况,不要一味的按住不动哦!",
            "\u0008\u0008好了!下面战斗开始!!",
            "\u0008\u0008敌人已经出现!在他进行攻击前,通过对界面左下方空白区域点击移动,来迅速调整准星位置瞄准敌人.",
            "\u0008\u0008现在准星已对准敌人的头部,快按下射击键将其击杀.",
            "\u0008\u0008漂亮的爆头!!在游戏中,除了枪支拥有不同强度的杀伤力之外.针对敌人身体不同位置射击,所造成的伤害也会不同.其中命中头部的伤害最为可观.",
            "\u0008\u0008现在给你一项简单的战斗任务.在接下来出现的30个人型靶中,命中其中20个即可完成任务.那么,准备开始战斗吧!!"},
        new string[]{
            "\u0008\u0008你已熟练的掌握了定位靶的射击要领.但在实际的战斗中,敌人数量会倍增许多,并且其不可能停留在一处被动挨打,那么你就要迅速的调整准镜在其移动的过程中将其击杀.",
            "\u0008\u0008接下来的训练项目即是移动靶的射击.",
            "\u0008\u0008注意传送带上出现的木桶,观察其出现顺序及移动速度,依次进行瞄准射击.",
            "\u0008\u0008不错!现在继续做一个简单的战斗任务.在接下来出现的30个木桶中,达到60%以上的命中率即算任务完成.那么,准备开始战斗吧!!"}
    };

    //Three Arrow的速度,如果为假,则该Three Arrow不支持滑动
    public bool[][] ArrowSlide = {
        new bool[]{false, false, false, true, false, true, true, false, false, true, false, false, false, false, false},
        new bool[]{false, true, true},
    };

   
	//Three Arrow对应的位置
    public Vector3[][] ArrowV3=  {
        new Vector3[]{ new Vector3(-185f, 210f, -64f), new Vector3(-190f, 170f, -64f), new Vector3(-235f, -200f, -64f), new Vector3(-70f, -200f, -64f),
                                   new Vector3(-87f, 220f, -64f), new Vector3(-11f, 220f, -64f), new Vector3(70f, 220f, -64f), new Vector3(10f, 180f, -64f),
                                   new Vector3(200f, 220f, -64f), new Vector3(345f, 220f, -64f), new Vector3(203f, 180f, -64f), new Vector3(390f, -56f, -64f),
                                   new Vector3(390f, -165f, -64f), new Vector3(270f, -165f, -64f), new Vector3(140f, -70f, -64f)},
        new Vector3[]{ new Vector3(-200f, 60f, -64f), new Vector3(220f, 105f, -64f), new Vector3(-85f, 150f, -64f)}
    };
	
    /// <summary>
    /// 初始化
    /// </summary>
    public GameInfor()
    {

        // Level and difficulty are copied once here; later changes in GlobeLoadData reach this
        // object only after SetNull and a rebuild.
        Game_LevelID = GlobeLoadData.LevelID;
        Debug.Log("Game_LevelID"+Game_LevelID);
        Game_Difficulty = GlobeLoadData.Difficulty;
        MonoSingletonDontDestroy<MusicManager>.Instance.PlayBG("战斗_背景音乐");

        // Find matches a direct child named "Scenes". The clone is renamed to that name below, so
        // a rebuilt GameInfor reuses the scene that is already there instead of cloning a second
        // one.
        if (GameMenu.GetGameMenu().GameUIManager.transform.Find("Scenes") == null)
        {
            GameObject obj;
            // Levels 0 and 1 have their own prefab. Levels 2–6 use Level1, 7–11 use Level2, 12–16
            // use Level3, 17–21 use Level4, and 22 and above use Level5; for example, level 9
            // loads GameSence_Level2.
            if (Game_LevelID < 2)
            {
                obj = GameMenu.GetGameMenu().Clone(Resources.Load("Prefab/GameScenes/GameScenes_" + Game_LevelID));
            }
            else if (Game_LevelID < 7)
            {
                obj = GameMenu.GetGameMenu().Clone(Resources.Load("Prefab/GameScenes/GameSence_Level1"));
            }
            else if (Game_LevelID < 12)
            {
                obj = GameMenu.GetGameMenu().Clone(Resources.Load("Prefab/GameScenes/GameSence_Level2"));
            }
            else if (Game_LevelID < 17)
            {
                obj = GameMenu.GetGameMenu().Clone(Resources.Load("Prefab/GameScenes/GameSence_Level3"));
            }
            else if (Game_LevelID < 22)
            {
                obj = GameMenu.GetGameMenu().Clone(Resources.Load("Prefab/GameScenes/GameSence_Level4"));
            }
            else
            {
                obj = GameMenu.GetGameMenu().Clone(Resources.Load("Prefab/GameScenes/GameSence_Level5"));
            }

            // The parent and name must match the Find check above.
            obj.transform.parent = GameMenu.GetGameMenu().GameUIManager.transform;
            obj.transform.name = "Scenes";
        }

        // The same level bands apply: levels 0 and 1 use BirthPoint0 and BirthPoint1, and the
        // later bands use BirthPoint2 to BirthPoint6; for example, level 9 loads BirthPoint3.
        if (GameMenu.GetGameMenu().BirthPointF.transform.Find("BirthPoint") == null)
        {
            GameObject obj;
            if (Game_LevelID < 2)
            {
                obj = GameMenu.GetGameMenu().Clone(Resources.Load("Prefab/BirthPoint/BirthPoint" + Game_LevelID));
            }
            else if (Game_LevelID < 7)
            {
                obj = GameMenu.GetGameMenu().Clone(Resources.Load("Prefab/BirthPoint/BirthPoint2"));
            }
            else if (Game_LevelID < 12)
            {
                obj = GameMenu.GetGameMenu().Clone(Resources.Load("Prefab/BirthPoint/BirthPoint3"));
            }
            else if (Game_LevelID < 17)
            {
                obj = GameMenu.GetGameMenu().Clone(Resources.Load("Prefab/BirthPoint/BirthPoint4"));
            }
            else if (Game_LevelID < 22)
            {
                obj = GameMenu.GetGameMenu().Clone(Resources.Load("Prefab/BirthPoint/BirthPoint5"));
            }
            else
            {
                obj = GameMenu.GetGameMenu().Clone(Resources.Load("Prefab/BirthPoint/BirthPoint6"));
            }

            obj.transform.parent = GameMenu.GetGameMenu().BirthPointF.transform;
            obj.transform.name = "BirthPoint";
        }

        // Firing points use the same bands and numbering as birth points, with the same
        // check-then-rename pattern.
        if (GameMenu.GetGameMenu().FiringPointF.transform.Find("FiringPoint") == null)
        {
            GameObject obj;
            if (Game_LevelID < 2)
            {
                obj = GameMenu.GetGameMenu().Clone(Resources.Load("Prefab/FiringPoint/FiringPoint" + Game_LevelID));
            }
            else if (Game_LevelID < 7)
            {
                obj = GameMenu.GetGameMenu().Clone(Resources.Load("Prefab/FiringPoint/FiringPoint2"));
            }
            else if (Game_LevelID < 12)
            {
                obj = GameMenu.GetGameMenu().Clone(Resources.Load("Prefab/FiringPoint/FiringPoint3"));
            }
            else if (Game_LevelID < 17)
            {
                obj = GameMenu.GetGameMenu().Clone(Resources.Load("Prefab/FiringPoint/FiringPoint4"));
            }
            else if (Game_LevelID < 22)
            {
                obj = GameMenu.GetGameMenu().Clone(Resources.Load("Prefab/FiringPoint/FiringPoint5"));
            }
            else
            {
                obj = GameMenu.GetGameMenu().Clone(Resources.Load("Prefab/FiringPoint/FiringPoint6"));
            }

            obj.transform.parent = GameMenu.GetGameMenu().FiringPointF.transform;
            obj.transform.name = "FiringPoint";
        }

        //获取加强模式的怪物信息
        if (GlobeLoadData.GameMode == MODE.MODE_BEING)
        {
            // This mode sums five rows, from LevelID through LevelID+4 inclusive, so LevelID+4
            // must be a valid row of Game_Monster. For example, LevelID 2 covers rows 2–6 with
            // 4+6+13+14+15 = 52 waves.
            ModeUp = GlobeLoadData.LevelID + 4;
            for (int i = GlobeLoadData.LevelID; i < ModeUp + 1; i++)
            {
                for (int j = 0; j < Game_Monster[i].Length; j++)
                {
                    // Game_MonsterNum starts at 0 on each new instance, so the totals never carry
                    // over between battles.
                    Game_MonsterNum += Game_Monster[i][j];
                    if (Game_Monster[i][j] != 0)
                    {
                        // A wave counts only if its entry is nonzero; every entry in the table is
                        // nonzero, so the wave count equals the row length.
                        Game_BatchNum++;
                    }
                }
            }
            // Game_AllMonster keeps the starting total, which the game-over check uses for its 60%
            // threshold.
            Game_AllMonster = Game_MonsterNum;
        }
        else
        {
            // Normal mode reads only the current level's row; for example, level 2 gives 1+2+1+4 =
            // 8 monsters in 4 waves.
            for (int j = 0; j < Game_Monster[Game_LevelID].Length; j++)
            {
                Game_MonsterNum += Game_Monster[Game_LevelID][j];
				
                if (Game_Monster[Game_LevelID][j] != 0)
                {
                    Game_BatchNum ++;
                }
            }
            Game_AllMonster = Game_MonsterNum;
        }
    }
	
	//游戏管理类初始化
    public static GameInfor GetGameInfor()
    {
        // The first call from anywhere runs the constructor, with its music and prefab cloning, so
        // GameMenu must already exist.
        if (gameInfor == null)
        {
            gameInfor = new GameInfor();
        }
        return gameInfor;
    }

   
    public static void SetNull()
    {
        // Loading calls this before loading a scene, so the next battle rebuilds all counters.
        gameInfor = null;
    }

    /// <summary>
    /// 随机抽取cs不重复random在max中抽取cs个不会重复的数字
    /// </summary>
    /// <param name="Num">获取个数</param>
    /// <param name="Max">最大个数</param>
    /// <returns></returns>
    public static int[] GetNotRepeatedInt(int Num, int Max)
    {
        if (Num > Max)
        {
            Debug.LogError("获取个数不能大于最大个数。。");
        }
        // The method fills a pool with 0 to Max-1 and draws from it without replacement, so the
        // results are distinct; for example, Num 3 and Max 5 might return {4, 0, 2}.
        int[] value = new int[Num];
        ArrayList arrayList = new ArrayList();

        for (int i = 0; i < Max; i++)
        {
            arrayList.Add(i);
        }

        for (int i = 0; i < value.Length; i++)
        {
            // The upper bound is exclusive, so the index is always valid for the shrinking list.
            int index = UnityEngine.Random.Range(0, arrayList.Count);
            // The boxed element is turned back into an int through its string form.
            value[i] = int.Parse(arrayList[index].ToString());
            arrayList.RemoveAt(index);
        }

        return value;
    }
}
