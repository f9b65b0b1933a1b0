/*
 * Runs the in-game pause menu. Start points the buttons of the menu, confirm and warning panels,
 * plus the two yes/no buttons, at one Listener that branches on the pressed object's name. The
 * shop buttons either spend the player's coins or, when GlobeLoadData.isBilling is set, hand the
 * purchase to Billing.checkFee. The confirm panel stores a type in ToMenuWarnType through
 * BrToMenuWarn, and Yes and No act on that type. Resuming clears the role's stop flag, sends a
 * continue message and hides the panels, while BrBG shows the menu with a random role picture.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class GameMenu : MonoBehaviour {

	public static GameMenu Menu = null;
    public  UIPanel MenuPanel;
    public  UIPanel ToMenuWarnPanel;
    public UIPanel WarnPanel;
	public UIPanelManager GameUIManager;
	public UIPanelManager WarnUIM;
	public UIButton YONYesBut;
	public UIButton YONNoBut;
	
    public GameUIControl GuiC;
    public  GameObject BirthPointF;
    public  GameObject FiringPointF;
    public  SimpleSprite RoleImage;
	public SpriteText ToMenuWarnTitle;
	public SpriteText ToMenuWarnInfor;
	public SpriteText WarnTitle;
	public SpriteText WarnInfor;
	public GameObject Yuan;
	public SpriteText DrugText;
	public SpriteText GrenadeText;
	public SpriteText AmmunitionText;
    public Vector3 airV3;
	/// <summary>
	/// Set by BrToMenuWarn and read when YesBut or NoBut is pressed. 0 means a return to the main
	/// menu, and 1 and 2 mean billing offers.
	/// </summary>
	private int ToMenuWarnType;
	public int DrugMoney = 1500;
	public int GrenadMoney = 350;
	public int AmmunitionMoney = 1000;

	
	
    public static GameMenu GetGameMenu()
    {
        if (Menu == null)
        {
            Menu = new GameMenu();
        }
        return Menu;
    }
	
	// Use this for initialization
	void Start () 
	{
        // Listener must be registered for every button, because all menu input arrives through it.
        Menu = this;
		UIButton[] menuButs = MenuPanel.GetComponentsInChildren<UIButton>();
		for (int i = 0; i < menuButs.Length; i++) {
			menuButs[i].SetValueChangedDelegate(Listener);
		}
		UIButton[] toMenuWarnButs = ToMenuWarnPanel.GetComponentsInChildren<UIButton>();
		for (int i = 0; i < toMenuWarnButs.Length; i++) {
			toMenuWarnButs[i].SetValueChangedDelegate(Listener);
		}
		UIButton[] warnButs = WarnPanel.GetComponentsInChildren<UIButton>();
		for (int i = 0; i < warnButs.Length; i++) 
		{
			warnButs[i].SetValueChangedDelegate(Listener);
		}
		YONNoBut.SetValueChangedDelegate(Listener);
		YONYesBut.SetValueChangedDelegate(Listener);
		airV3 = new Vector3();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void Listener(IUIObject obj) 
	{

		// Dispatch relies on the pressed object's name, so renaming a button in the scene silently
		// stops its handling.
		switch (obj.name)
        {
			case "ContinueBut":
				MonoSingletonDontDestroy<MusicManager>.Instance.PlaySpe("按键_响应声效");
				ContinueGame();
				break;
			case "BackBut":
				MonoSingletonDontDestroy<MusicManager>.Instance.PlaySpe("按键_错误声效");
				BrToMenuWarn("提示","\b\b是否回到主菜单？",0);
				break;
			case "SiteBut":
				MonoSingletonDontDestroy<MusicManager>.Instance.PlaySpe("按键_响应声效");
				GameUIManager.BringIn("SitePanel");
				break;
			case "ShopAmmunitionBut":
				// The coin check is strictly greater than, so exactly 1000 coins against a price
				// of 1000 counts as not enough. In billing mode the coin check is skipped.
				if(Player.GetPlayer().Money>AmmunitionMoney||GlobeLoadData.isBilling)
				{
					// Buying is refused only when both rifle and sniper reserves already equal
					// their caps.
					if(Role.GetRole().RifleBullet == Role.GetRole().RifleBullet_up&&Role.GetRole().SnipeBullet== Role.GetRole().SnipeBullet_up)
					{
						MenuPanel.Dismiss();
						MonoSingletonDontDestroy<MusicManager>.Instance.PlaySpe("按键_错误声效");
						BrWarn("提示","\b\b备用弹药以满,无需购买.");
					}
					else
					{
						MonoSingletonDontDestroy<MusicManager>.Instance.PlaySpe("按键_响应声效");
						if(GlobeLoadData.isBilling)
						{
							Billing.GetBilling().checkFee(Billing.Billing_TYPE.FILL_BuyAmmunition);
						}
						else
						{
							// Coins are deducted here, before the refill runs.
							Player.GetPlayer().SetMoney(Player.GetPlayer().Money-AmmunitionMoney);
							AmmunitionBilling();
						}
					}
				}
				else
				{
					MonoSingletonDontDestroy<MusicManager>.Instance.PlaySpe("按键_错误声效");
					MenuPanel.Dismiss();
					BrWarn("提示","\b\b金币不足.");
				}
				break;
			case "ShopDrugBut":
				if(Player.GetPlayer().Money>DrugMoney||GlobeLoadData.isBilling)
				{
					// Medical packs are capped below 9, so a count of 9 or more is refused.
					if(Role.GetRole().Drug<9)
					{
						MonoSingletonDontDestroy<MusicManager>.Instance.PlaySpe("按键_响应声效");
						if(GlobeLoadData.isBilling)
						{
							Billing.GetBilling().checkFee(Billing.Billing_TYPE.FILL_BuyDrug);
						}
						else
						{
							Player.GetPlayer().SetMoney(Player.GetPlayer().Money-DrugMoney);
							DrugBilling();
						}
					}
					else
					{
						MonoSingletonDontDestroy<MusicManager>.Instance.PlaySpe("按键_错误声效");
						MenuPanel.Dismiss();
						BrWarn("提示","\b\b医疗包数量达到上限.");
					}
				}
				else
				{
					MonoSingletonDontDestroy<MusicManager>.Instance.PlaySpe("按键_错误声效");
					MenuPanel.Dismiss();
					BrWarn("提示","\b\b金币不足.");
				}
				break;
			case "ShopGrenadeBut":
				int IDNum = 0;
				int GrenadeNum = 0;
				// IDNum counts the selected slots (SelectedGrenadeID 1) whose saved count is below
				// 9, and GrenadeNum sums the role's grenades across all slots. The price scales
				// with IDNum: two eligible slots need more than 700 coins at 350 each.
				for (int i = 0; i < Player.GetPlayer().SelectedGrenadeID.Length; i++) 
				{
					if(Player.GetPlayer().SelectedGrenadeID[i] == 1&&Player.GetPlayer().GrenadeNum[i]<9)
					{
						IDNum++;
					}
					GrenadeNum+=Role.GetRole().Grenade[i];
				}
				if(Player.GetPlayer().Money>IDNum*GrenadMoney||GlobeLoadData.isBilling)
				{
					// Billing is offered only while the total is under 27. When billing is on and
					// the total is 27, the code falls through to the limit warning.
					if(GlobeLoadData.isBilling&&GrenadeNum<27)
					{
						MonoSingletonDontDestroy<MusicManager>.Instance.PlaySpe("按键_响应声效");
						Billing.GetBilling().checkFee(Billing.Billing_TYPE.FILL_BuyGrenade);
					}
					else
					{
						if(IDNum==0||GrenadeNum==27)
						{
							MonoSingletonDontDestroy<MusicManager>.Instance.PlaySpe("按键_错误声效");
							MenuPanel.Dismiss();
							BrWarn("提示","\b\b手雷包数量达到上限或未携带手雷.");
						}
						else
						{
							MonoSingletonDontDestroy<MusicManager>.Instance.PlaySpe("按键_响应声效");
							// Each eligible slot gains one grenade and costs GrenadMoney on its
							// own, and the saved count is written from the role's count plus one.
							for (int i = 0; i < Player.GetPlayer().SelectedGrenadeID.Length; i++) 
							{
								if(Player.GetPlayer().SelectedGrenadeID[i] == 1&&Player.GetPlayer().GrenadeNum[i]<9)
								{
									Player.GetPlayer().SetGrenadeNum(i,Role.GetRole().Grenade[i]+1);
									Role.GetRole().Grenade[i]+=1;
									Player.GetPlayer().SetMoney(Player.GetPlayer().Money-GrenadMoney);
									GuiC.ReGrenadeNum();
								}
							}
							MenuPanel.Dismiss();
							BrWarn("提示","\b\b手雷购买成功.");
						}
					}
				}
				else
				{
					MonoSingletonDontDestroy<MusicManager>.Instance.PlaySpe("按键_错误声效");
					MenuPanel.Dismiss();
					BrWarn("提示","\b\b金币不足.");
				}
				break;
			case "YesBut":
				switch(ToMenuWarnType)
				{
					case 0:
						MonoSingletonDontDestroy<MusicManager>.Instance.PlaySpe("按键_响应声效");
						// Saves the game actor's kill total, sets the section selection panel as
						// the panel to show and clears the star and win flags before loading the
						// menu scene.
						ActorGame actorGame = (ActorGame)EntityManager.Instance().GetEntityFromID((int)EActorRole.EActorRole_Game);
						Player.GetPlayer().SetAllKillMon(actorGame.AllKillMon);
						GlobeLoadData.BrPanelName = "SectionSelectPanel";
						GlobeLoadData.StarLevel = 0;
						GlobeLoadData.isLifeWin = false;
						GlobeLoadData.LoadToMenu();
						break;
					case 1:
						MonoSingletonDontDestroy<MusicManager>.Instance.PlaySpe("按键_响应声效");
						DismToMenuWarn();
						Billing.GetBilling().checkFee(Billing.Billing_TYPE.FILL_BaG_B);
						break;
					case 2:
						MonoSingletonDontDestroy<MusicManager>.Instance.PlaySpe("按键_响应声效");
						DismToMenuWarn();
						Billing.GetBilling().checkFee(Billing.Billing_TYPE.FILL_BaG_G);
						break;
				}
				break;
			case "NoBut":
				switch(ToMenuWarnType)
				{
					case 0:
						MonoSingletonDontDestroy<MusicManager>.Instance.PlaySpe("按键_响应声效");
						DismToMenuWarn();
						MenuPanel.BringIn();
						break;
					case 1:
						MonoSingletonDontDestroy<MusicManager>.Instance.PlaySpe("按键_响应声效");
						DismToMenuWarn();
						// Declining offer type 1 switches the role to the pistol and resumes.
						// Declining type 2 only resumes.
						ActorRole.acRole.ChangePistol();
						ContinueGame();
						break;
					case 2:
						MonoSingletonDontDestroy<MusicManager>.Instance.PlaySpe("按键_响应声效");
						DismToMenuWarn();
						ContinueGame();
						break;
				}	
				break;
			case "WarnYesBut":
				MonoSingletonDontDestroy<MusicManager>.Instance.PlaySpe("按键_响应声效");
				DisWarn();
				MenuPanel.BringIn();
				break;
			case "YONYesBut":
				// isUPBilling is read before DeleteAll and written back afterwards, so it is the
				// one saved value that survives the wipe. Save then commits it.
				int isUP = Player.player.isUPBilling;
				PlayerPrefs.DeleteAll();
				Player.player.SetIsUPBilling(isUP);
				PlayerPrefs.Save();
				WarnUIM.Dismiss();
				BrWarn("提示","请重新开始游戏，以完成重置存档！！");
				break;
			case "YONNoBut":
				WarnUIM.Dismiss();
				break;
		}
	}
	
	public GameObject Clone(UnityEngine.Object obj)
	{
       return Instantiate(obj) as GameObject;
    }

	public IEnumerator LoadAsset(string AssetName,string ObjectName) 
	{
        // Builds a jar:file URL into the assets folder of the package at Application.dataPath,
        // with the ".assets" extension added to the name.
        string assetPath = string.Format("jar:file://{0}{1}{2}{3}", Application.dataPath, "!/assets/" , AssetName, ".assets");
		
		Debug.Log("资源包:start");
        // Version 1 is passed, so a cached copy stored under version 1 is reused instead of loaded
        // again.
        WWW www = WWW.LoadFromCacheOrDownload(assetPath, 1);
        while(!www.isDone) 
		{
			Debug.Log("资源包:isDone");
			// Yields one frame per check until the download finishes.
			yield return 0;
            
        }
		
        if (string.IsNullOrEmpty(www.error)) 
		{
			Debug.Log("资源包:Scenes");
			AssetBundle bundle = www.assetBundle;
			Debug.Log("资源包:BundleNull"+www.assetBundle.mainAsset.name);
			GameObject gob = (GameObject)GameObject.Instantiate(bundle.    Load(ObjectName), Vector3.zero, Quaternion.identity);
			// Unload(false) frees the bundle's data but keeps objects already created from it,
			// including the instance above.
			www.assetBundle.Unload(false);
        } else {
			Debug.Log("资源包:error");
            Debug.Log(www.error);
        }
		Debug.Log("资源包:End");
		
        www.Dispose();
        www = null;
    }



	/// <summary>
	/// Runs after coins have been deducted in Listener. The pistol is set to 999 and the rifle and
	/// sniper reserves are filled to their caps before the HUD is refreshed.
	/// </summary>
	public void AmmunitionBilling()
	{
		Role.GetRole().PistolBullet = 999;
		Role.GetRole().RifleBullet = Role.GetRole().RifleBullet_up;
		Role.GetRole().SnipeBullet = Role.GetRole().SnipeBullet_up;
		GuiC.ReSparebullets();
		MenuPanel.Dismiss();
		BrWarn("提示","\b\b弹药购买成功.");
	}
	
	public void ContinueGame()
	{
		Debug.Log("继续");
		ActorRole.acRole.isStop = false;
		// Resume is sent as a G_ACTORSTATE_CONTINUE message rather than a direct call, after
		// clearing the role's stop flag.
		MessageDispatcher.Instance().DispatchMessage(0,
                                                (int)EActorRole.EActorRole_Role, 
                                                (int)EActorRole.EActorRole_Game,
                                                (int)G_ACTORSTATE.G_ACTORSTATE_CONTINUE,
                                                this,
                                                null);
		// Hides this object's own panel, the one BrBG brought in, and then the menu panel.
		DismBG();
		MenuPanel.Dismiss();

	}
	
	public void DrugBilling()
	{
		Role.GetRole().Drug += 1;
		GuiC.ReDrugNum();
		MenuPanel.Dismiss();
		BrWarn("提示","\b\b医疗包购买成功.");
	}
	
	public void GrenadeBilling()
	{
		// Fills every slot to 9 and marks it selected, both on the role and in Player's saved
		// data, regardless of what was selected before.
		int Num = 9;
		for (int i = 0; i < Role.role.Grenade.Length; i++) 
		{
			Role.role.Grenade[i] = Num;
			Player.player.SetGrenadeNum(i,Num);
			Player.player.SetSelectedGrenadeID(i,1);
		}
		GuiC.ReGrenadeNum();
		MenuPanel.Dismiss();
		BrWarn("提示","\b\b手雷购买成功.");
	}

    public void BrBG()
    {
		// The integer Range excludes its upper bound, so one of four pictures, 0 to 3, is chosen.
		int RoleImageNum = UnityEngine.Random.Range(0, 4);
		Texture2D texture = Resources.Load("GameMenu/RoleImage_"+RoleImageNum) as Texture2D;
		RoleImage.transform.renderer.material.mainTexture = texture;
		// Scales the sprite so its width and height match the size stored for that picture. For
		// example, a table width of 512 on a sprite 256 wide gives an x scale of 2.
		airV3.Set(GameGlobalInfor.RoleImageX_Y[RoleImageNum,0]/RoleImage.width,GameGlobalInfor.RoleImageX_Y[RoleImageNum,1]/RoleImage.height,1);
		RoleImage.transform.localScale = airV3;
		GetComponent<UIPanel>().BringIn();
        GameUIManager.BringIn("GameMenu");
    }
	
	public void DismBG()
	{
		GetComponent<UIPanel>().Dismiss();
	}
	
	public void BrToMenuWarn(string Title,string Infor,int Type)
	{
		// Hides the menu first so that only the confirm panel is shown, and stores Type for the
		// later Yes or No.
		MenuPanel.Dismiss();
		ToMenuWarnType = Type;
		ToMenuWarnTitle.Text = Title;
		ToMenuWarnInfor.Text = Infor;
		ToMenuWarnPanel.BringIn();
	}

	public void DismToMenuWarn()
	{
		ToMenuWarnPanel.Dismiss();
	}
	
	/// <summary>
	/// Does not hide the menu itself, so callers dismiss MenuPanel first. WarnYesBut brings the
	/// menu back afterwards.
	/// </summary>
	public void BrWarn(string Title,string Infor)
	{
		WarnTitle.Text = Title;
		WarnInfor.Text = Infor;
		WarnPanel.BringIn();
	}

	public void DisWarn()
	{
		WarnPanel.Dismiss();
	}
}
