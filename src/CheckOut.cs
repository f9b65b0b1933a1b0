/*
 * Runs the end-of-level results screen. BrCheckOut stores five target fill ratios, zeroes the
 * bars, fills the texts, credits earned money, shows stars and starts the seal. Update then grows
 * each bar toward its target and fades and slides the seal in while isOver is set. Listener
 * handles both buttons: Again rebuilds the role and restarts play, and Next calls NextButEvent to
 * load the menu.
 */
using UnityEngine;

public class CheckOut : MonoBehaviour {
	
	public static CheckOut checkOut;
	
	public static CheckOut GetCheckOut()
	{
		// Start stores the scene instance here, so calls made after Start return it.
		if(checkOut == null)
		{
			checkOut = new CheckOut();
		}
		return checkOut; 
	}
	
	public UIPanelManager GameUIManager;
	public SpriteText MoneyText;
	
	public SpriteText KillNumText;
	public UIProgressBar KillNumBar;
	
	public SpriteText GetMoneyText;
	public UIProgressBar GetMoneyBar;
	
	public SpriteText IntegralText;
	public UIProgressBar IntegralBar;
	
	public SpriteText TimeText;
	public UIProgressBar TimeBar;
	
	public SpriteText HeadShotNumText;
	public UIProgressBar HeadShotBar;
	
	public GameObject SpeFather;

	
	private int starLevel;
	public Star StarControl;
	
	
	
	private bool isOver;
	
	private float KillNumV;
	private float GetMoneyV;
	private float IntegralV;
	private float TimeV;
	private float HeadShotV;
	
	public UIButton AgainBut;
	public UIButton NextBut;
	
	public UIStateToggleBtn Seal;
	public PackedSprite SealAnim;
	private bool isPlaySeal;
	private Vector3 SealOrigin;
	private float ColorSpeed;
	private float ScaleSpeed;
	// Use this for initialization
	void Start () {
		checkOut = this;
		AgainBut.SetValueChangedDelegate(Listener);
		NextBut.SetValueChangedDelegate(Listener);

		StarControl.SetStarNum(0);

		Seal.controlIsEnabled = false;
		// Captured as the resting place the seal slides back to after PlaySeal offsets it.
		SealOrigin = Seal.transform.localPosition;
	}
	
	
	// Update is called once per frame
	void Update () {
		if(isOver)
		{
			// Bars only grow, by 0.015 per frame, until they are within 0.02 of their target; a
			// target of 0.5 stops near 0.48 after roughly 32 frames.
			if(Mathf.Abs(KillNumBar.Value - KillNumV) > 0.02f)
			{
				
				KillNumBar.Value += 0.015f;
				
				
			}
			if(Mathf.Abs(HeadShotBar.Value - HeadShotV) > 0.02f)
			{
				
				HeadShotBar.Value += 0.015f;
				
				
			}
			if(Mathf.Abs(GetMoneyBar.Value - GetMoneyV) > 0.02f)
			{
				
				GetMoneyBar.Value += 0.015f;
				
				
			}
			if(Mathf.Abs(IntegralBar.Value - IntegralV) > 0.02f)
			{
				
				IntegralBar.Value += 0.015f;
				
				
			}
			if(Mathf.Abs(TimeBar.Value - TimeV) > 0.02f)
			{
				
				TimeBar.Value += 0.015f;
				
				
			}	
			
			if(isPlaySeal)
			{
				if(Seal.renderer.material.color.a < 0.95f)
				{
					Seal.renderer.material.color = new Color(Seal.renderer.material.color.r,Seal.renderer.material.color.g,Seal.renderer.material.color.b,Seal.renderer.material.color.a + ColorSpeed);
				}
				// Each frame closes a ScaleSpeed fraction of the remaining gap; once within one
				// unit the slide ends and the checkout animation plays.
				if(Vector3.Distance(SealOrigin,Seal.transform.localPosition) > 1)
				{
					Seal.transform.localPosition = Vector3.Lerp(Seal.transform.localPosition,SealOrigin,ScaleSpeed);
				}
				else
				{
					isPlaySeal = false;
					SealAnim.PlayAnim("checkout");
				}
			}
		}
	}
		
	void Listener(IUIObject obj)
	{
		MusicManager.Instance.PlaySpe("按键_响应声效");
		// Cases match the buttons' object names, so renaming a button breaks its case.
		switch(obj.name)
		{
		case "AgainBut":
			// The gun and grenade types are read before Role.NewRole replaces the role, then
			// copied onto the new one so a replay keeps the loadout.
			int CurrentGun = Role.GetRole().CurrentGunType;
			int CurrentGre = Role.GetRole().CurrentGrenadeType;
			
			GameInfor.SetNull();
			
			Role.NewRole();
			Role.GetRole().CurrentGrenadeType = CurrentGre;
			Role.GetRole().CurrentGunType = CurrentGun;
			GameMenu.GetGameMenu().GuiC.ReSparebullets();
			// The clear-monsters message is dispatched before the start message, both with no
			// delay.
			MessageDispatcher.Instance().DispatchMessage(0,(int)EActorRole.EActorRole_Game,(int)EActorRole.EActorRole_Game,(int)G_ACTORSTATE.G_ACTORSTATE_CLEAR_ALLMON,this,null);  
			MessageDispatcher.Instance().DispatchMessage(0,(int)EActorRole.EActorRole_Game,(int)EActorRole.EActorRole_Game,(int)G_ACTORSTATE.G_ACTORSTATE_START,this,null); 
			GameUIManager.Dismiss();
			GameMenu.GetGameMenu().DismBG();
			ActorRole.acRole.GuiC.SetBleedZero();
			break;
		
		case "NextBut":
			NextButEvent();
			break;
		}
	}
	
	public void NextButEvent()
	{
			// Both modes return to the section select panel; this mode records whether the role
			// survived, and the other records the earned star level.
			if(GlobeLoadData.GameMode == MODE.MODE_BEING)
			{
				
				GlobeLoadData.BrPanelName = "SectionSelectPanel"; 
				if(Role.GetRole().RoleHP <= 0)
				{
					GlobeLoadData.isLifeWin = false;
				
				}
				else
				{
					GlobeLoadData.isLifeWin = true;
				
				}
				
			}
			else
			{
				GlobeLoadData.BrPanelName = "SectionSelectPanel"; 
				GlobeLoadData.StarLevel = starLevel;
				
			}
		GlobeLoadData.LoadToMenu();
	}
	
	public void BrCheckOut(int time,int kill,int head,int integral,int integralMax,int integralStar,int getMoney,int MaxGetMoney,bool isWin)
	{
		//   起用计费
		if(GlobeLoadData.isBilling)
		{
			// The billing check runs only with billing on, from level 3 upward, and while
			// isUPBilling is 0.
			if(GlobeLoadData.LevelID >= 3)
			{
				if(Player.GetPlayer().isUPBilling == 0)
				{
					Billing.GetBilling().checkFee(Billing.Billing_TYPE.JIHUO);
				}
			}
		}
		starLevel = integralStar;
		// Again keeps the scene, so the last result's stars go out first.
		StarControl.SetStarNum(0);
		if(starLevel >= 1)
		{
			StarControl.JustPlayStar(starLevel);
		}
		
		PlaySeal(isWin,0.06f,0.2f);
		
		
		// time / 60 is integer division, so each whole minute takes 0.05 off: 150 seconds gives 1
		// - 2 * 0.05 = 0.9, and 20 minutes or more clamps to 0.
		TimeV = 1 - (time / 60) *0.05f;
		if(TimeV < 0)
		{
			TimeV = 0;
		}
		
		// The integers are cast to float before dividing so the ratios keep their fraction; 12
		// kills of 20 monsters gives 0.6.
		KillNumV = (float)kill / GameInfor.GetGameInfor().Game_AllMonster;
		HeadShotV = (float)head / GameInfor.GetGameInfor().Game_AllMonster;
		GetMoneyV = (float)getMoney / MaxGetMoney;
		IntegralV = (float)integral / integralMax;
		
		isOver = true;
		
		KillNumBar.Value = 0;
		GetMoneyBar.Value = 0;
		TimeBar.Value = 0;
		IntegralBar.Value = 0;
		HeadShotBar.Value = 0;
		
		Player.GetPlayer().SetMoney(Player.GetPlayer().Money + getMoney);
		
		TimeText.Text = IntToTime(time);
		KillNumText.Text = kill.ToString();
		HeadShotNumText.Text = head.ToString();
		IntegralText.Text = integral.ToString();
		GetMoneyText.Text = getMoney.ToString();
		MoneyText.Text = Player.GetPlayer().Money.ToString();
		GameUIManager.BringIn("Checkout");
	}
	
	/// <summary>
	/// Formats seconds as [HH:]MM:SS; 3725 gives "01:02:05" and 60 gives "01:00".
	/// </summary>
	public string IntToTime(int Num)
	{
		string time = string.Empty;  
		if(Num >=3600)
		{
			int hours = Num / 3600;
			if(hours > 9)
			{
				time = hours.ToString() + ":";
			}
			else
			{
				time = "0" + hours.ToString() + ":";
			}
			Num -= 3600 * hours;
		}
		if(Num >= 60)
		{
			int minutes = Num / 60;
			if(minutes > 9)
			{
				time = time + minutes.ToString() + ":";
			}
			else
			{
				time = time + "0" + minutes.ToString() + ":";
			}
			Num -= 60 * minutes;
		}
		else
		{
			// Under a minute still yields a 00: field, so non-negative input always gives at least
			// MM:SS.
			time = time + "00:";
		}
		if(Num > 0)
		{
			int seconds = Num;
			if(seconds > 9)
			{
				time = time +  seconds.ToString();
			}
			else
			{
				time = time +"0"+ seconds.ToString();
			}
			
		}
		else if(Num == 0)
		{
			time = time + "00";
		}
		else
		{
			// Negative input logs an error and returns without a seconds field; -5 gives "00:".
			Debug.LogError("算错了" + Num);
		}
		return time;
	}
	
#region
	public void PlaySeal(bool isWin,float colorSpeed,float scaleSpeed)
	{
		
		MusicManager.Instance.PlaySpe("印章");
		
		if(isWin)
		{
			Seal.SetState(0);
		}
		else
		{
			Seal.SetState(1);
		}
		
		// The seal starts 20 units off on x and y with zero alpha so that Update can slide it back
		// and fade it in.
		Seal.transform.position = new Vector3(Seal.transform.position.x + 20,Seal.transform.position.y + 20,Seal.transform.position.z);
		Seal.renderer.material.color = new Color(Seal.renderer.material.color.r,Seal.renderer.material.color.g,Seal.renderer.material.color.b,0);
		
		ColorSpeed = colorSpeed;
		ScaleSpeed = scaleSpeed;
		isPlaySeal = true;
	}
	
#endregion
}
