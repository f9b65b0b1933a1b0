/*
 * Controls the in-game HUD. Start wires the button callbacks, caches the gun list and fills every
 * label once. Each frame, Update recomputes the HP and armor targets and moves each bar 0.005
 * toward its target. It also steps the score label toward Role.Integral, refreshes the monster
 * count when it changes and fades the bleed overlay. The gun and grenade buttons cycle types 0 to
 * 2 and redraw the sight. During the tutorial, a gun switch also ends the replace-gun lesson. The
 * score and monster labels also serve as state, since their text is parsed back each frame.
 */
using UnityEngine;

public class GameUIControl : MonoBehaviour {
	Gun[] gun;                         //枪
	//UI控制
	public Transform GunSight;
	public Transform DoubleGunSight_Left; 
	public Transform DoubleGunSight_Right;
	Texture2D gunSightImage;
	public Material matGunImage;	
	public Transform GunSightY;	
	public Transform GunSight0;	
	public Transform GunSight1;	
	Texture2D gunImage;
	
	UIButton[] buts;
	public SpriteText Drug;
	public SpriteText[] Grenades;
	public SpriteText Sparebullets;
	public SpriteText UiIntegral;
	public SpriteText LookHp;
	public SpriteText LookArmor;
	Vector3 AirVector3;
	public UIStateToggleBtn BulletsType;
	public UIStateToggleBtn GrenadeType;
	public UIButton TSI;
	public UIButton Goggle;
	public SpriteText MonsterNum;
	public UIProgressBar uiHP;
	public float UiHpV;
	public UIProgressBar uiArmor;
	public float UiArmorV;
	public GameObject UiBut;
	public SimpleSprite bleedSpe;
	
	public static bool isLoop;
	
	// Use this for initialization
	void Start () {
		AirVector3 = new Vector3();
		
		// Every UIButton under UiBut reports to Listeners, which dispatches on the object's name.
		buts = UiBut.GetComponentsInChildren<UIButton>();
		for(int i=0; i<buts.Length; i++){
			buts[i].SetValueChangedDelegate(Listeners);
		}
		BulletsType.controlIsEnabled = false;
		
		gun = Gun.GetGun();
		ReMonsterNum();
		ReGunImage();
		ReGrenadeImage();
		ReGrenadeNum();
		ReSparebullets();
		ReDrugNum();
		
		// The HP bar starts full whatever the current HP. ReHP then sets the target on the first
		// frame, and Update moves the bar toward it.
		uiHP.Value = 1;
		UiHpV = uiHP.Value;
		LookHp.Text = Role.GetRole().RoleHP+"/"+Role.GetRole().RoleHP_up;
		LookArmor.Text = Role.GetRole().RoleArmor+"/"+Role.GetRole().RoleArmor_up;
		// Armor is shown as 0 when the maximum is 0, which avoids dividing by zero.
		if(Role.GetRole().RoleArmor_up==0){
			uiArmor.Value=0;
			UiArmorV = uiArmor.Value;				
		}else{
			uiArmor.Value = (float)Role.GetRole().RoleArmor/Role.GetRole().RoleArmor_up;
			UiArmorV = uiArmor.Value;
		}
		isLoop = true;
	}
	
	// Update is called once per frame
	void Update () {
		ReHP();
		ReIntegral();
		// The 0.004 threshold is below the 0.005 step, so movement stops near the target. Bar
		// 0.800 and target 0.792: one step gives 0.795, the gap is now 0.003, and the bar stops.
		if(Mathf.Abs(uiHP.Value-UiHpV)>0.004f){
			ReHPImage();
		}
		if(Mathf.Abs(uiArmor.Value-UiArmorV)>0.004f){
			ReArmorImage();
		}
		// Substring(1) skips the leading "X" that ReMonsterNum writes.
		if(int.Parse(MonsterNum.Text.Substring(1))!=GameInfor.GetGameInfor().Game_MonsterNum){
			ReMonsterNum();
		}
		// AnimBleedSpe lowers alpha by 0.008 per frame until it is 0.01 or less.
		if(bleedSpe.transform.renderer.material.color.a>0.01f){
			AnimBleedSpe();
		}
	}
	

	void Listeners(IUIObject obj){
		ActorRole actorRole= (ActorRole)EntityManager.Instance().GetEntityFromID((int)EActorRole.EActorRole_Role);
		switch(obj.name){
		case "ReplaceGunLeftBut":
			// Gun switching is ignored while the role is reloading.
			if(actorRole.ActorState != ACTORROLE_STATE.ACTORROLE_RELOADINGSTATE){
				//教程替换枪
				if(Player.GetPlayer().isTeachingReplaceGun){
					Player.GetPlayer().SetTeachingReplaceGun(false);
					if(ActorRole.acRole.actorT.TeachingState == T_ACTORSTATE.T_ACTORSTATE_REPLACEGUN){
						ActorRole.acRole.actorT.DisHighlight();
						ActorRole.acRole.actorT.arrow.End();
						MessageDispatcher.Instance().DispatchMessage(0, (int)EActorRole.EActorRole_Role, (int)EActorRole.EActorRole_Teaching, (int)T_ACTORSTATE.T_ACTORSTATE_IDLESTATE, ActorRole.acRole, null);
						MessageDispatcher.Instance().DispatchMessage(0, (int)EActorRole.EActorRole_Role, (int)EActorRole.EActorRole_Game, (int)E_ACTORTEACHING_MSG.E_ACTORTEACHING_ARROW, ActorRole.acRole, null);
					}
				}
				
				// Left cycles 2, 1, 0, 2. Any value of 0 or below wraps to 2.
				Role.GetRole().CurrentGunType = Role.GetRole().CurrentGunType<=0?2:Role.GetRole().CurrentGunType-1;
				Debug.Log(Role.GetRole().CurrentGunType);
				ReGunImage();
				
			}
			break;
		case "ReplaceGunRightBut":
			if(actorRole.ActorState != ACTORROLE_STATE.ACTORROLE_RELOADINGSTATE){
				//教程替换枪
				if(Player.GetPlayer().isTeachingReplaceGun){
					Player.GetPlayer().SetTeachingReplaceGun(false);
					if(ActorRole.acRole.actorT.TeachingState == T_ACTORSTATE.T_ACTORSTATE_REPLACEGUN){
						ActorRole.acRole.actorT.DisHighlight();
						ActorRole.acRole.actorT.arrow.End();
						MessageDispatcher.Instance().DispatchMessage(0, (int)EActorRole.EActorRole_Role, (int)EActorRole.EActorRole_Teaching, (int)T_ACTORSTATE.T_ACTORSTATE_IDLESTATE, ActorRole.acRole, null);
						MessageDispatcher.Instance().DispatchMessage(0, (int)EActorRole.EActorRole_Role, (int)EActorRole.EActorRole_Game, (int)E_ACTORTEACHING_MSG.E_ACTORTEACHING_ARROW, ActorRole.acRole, null);
					}
				}
				
				// Right cycles 0, 1, 2, 0. Any value of 2 or above wraps to 0.
				Role.GetRole().CurrentGunType = Role.GetRole().CurrentGunType>=2? 0:Role.GetRole().CurrentGunType+1;
				Debug.Log(Role.GetRole().CurrentGunType);
				ReGunImage();
			}
			break;
		case "ReplaceGrenadeLeftBut":
			
			// Grenade types cycle in the same way with no reload check.
			Role.GetRole().CurrentGrenadeType = Role.GetRole().CurrentGrenadeType<=0?2:Role.GetRole().CurrentGrenadeType-1;
			ReGrenadeImage();
			break;
		case "ReplaceGrenadeRightBut":
			
			Role.GetRole().CurrentGrenadeType = Role.GetRole().CurrentGrenadeType>=2? 0:Role.GetRole().CurrentGrenadeType+1;
			ReGrenadeImage();
			break;
		case "Goggle_But":
			break;
		case "TSI_But":
			break;
		}
	}
	
	public void ReGunImage(){
		//当前枪支类型图片切换
		BulletsType.SetState(Role.GetRole().CurrentGunType);
		//当前枪支ID
		Role.GetRole().CurrentGunID = gun[Role.GetRole().CurrentGunType].GetGunID();
		//Y准心
		AirVector3.Set(GunSightY.localPosition.x ,gun[Role.GetRole().CurrentGunType].GetSightY()/ (gun[Role.GetRole().CurrentGunType].GetGunImgHeight()/GunSight.GetComponent<SimpleSprite>().height), GunSightY.localPosition.z);
		GunSightY.localPosition = AirVector3;
		//双枪
		if(gun[Role.GetRole().CurrentGunType].GetIsDoubleGun()){
			
			AirVector3.Set(1,1,1);
			GunSight.transform.localScale = AirVector3;
			gunSightImage = Resources.Load("GunImage/枪准心/"+gun[Role.GetRole().CurrentGunType].GetGunName()+"-Left") as Texture2D;
			AirVector3.Set(gun[Role.GetRole().CurrentGunType].GetGunImgWidth()/DoubleGunSight_Left.GetComponent<SimpleSprite>().width, gun[Role.GetRole().CurrentGunType].GetGunImgHeight()/DoubleGunSight_Left.GetComponent<SimpleSprite>().height, DoubleGunSight_Left.transform.localScale.z);
			DoubleGunSight_Left.transform.localScale = AirVector3;
			AirVector3.Set(GunSight.position.x-gun[Role.GetRole().CurrentGunType].GetGunImgWidth()/2, GunSight.position.y, GunSight.position.z);
			DoubleGunSight_Left.transform.position = AirVector3;
			
			DoubleGunSight_Left.renderer.material.mainTexture = gunSightImage;
			gunSightImage = Resources.Load("GunImage/枪准心/"+gun[Role.GetRole().CurrentGunType].GetGunName()+"-Right") as Texture2D;
			AirVector3.Set(gun[Role.GetRole().CurrentGunType].GetGunImgWidth()/DoubleGunSight_Right.GetComponent<SimpleSprite>().width, gun[Role.GetRole().CurrentGunType].GetGunImgHeight()/DoubleGunSight_Right.GetComponent<SimpleSprite>().height, DoubleGunSight_Right.transform.localScale.z);
			DoubleGunSight_Right.transform.localScale = AirVector3;
			AirVector3.Set(GunSight.position.x+gun[Role.GetRole().CurrentGunType].GetGunImgWidth()/2, GunSight.position.y, GunSight.position.z);
			DoubleGunSight_Right.transform.position = AirVector3;
			DoubleGunSight_Right.renderer.material.mainTexture = gunSightImage;
			
			GunSight.gameObject.active = false;
			
			DoubleGunSight_Left.gameObject.active = true;
			DoubleGunSight_Right.gameObject.active = true;
			GunSightY.gameObject.active = true;
			GunSight0.gameObject.active = true;
			GunSight0.GetComponent<Whirl>().isWhirl = true;
			GunSight1.gameObject.active = true;
			GunSight1.GetComponent<Whirl>().isWhirl = true;
		}else{
			
			// For one gun, the single sight shows the texture named after the gun, and the
			// double-gun parts and markers are hidden with their spinning stopped.
			gunSightImage = Resources.Load("GunImage/枪准心/"+gun[Role.GetRole().CurrentGunType].GetGunName()) as Texture2D;
			AirVector3.Set(gun[Role.GetRole().CurrentGunType].GetGunImgWidth()/GunSight.GetComponent<SimpleSprite>().width, gun[Role.GetRole().CurrentGunType].GetGunImgHeight()/GunSight.GetComponent<SimpleSprite>().height, GunSight.transform.localScale.z);
			GunSight.transform.localScale = AirVector3;
			GunSight.renderer.material.mainTexture = gunSightImage;
			
			GunSight.gameObject.active = true;	
			
			DoubleGunSight_Left.gameObject.active = false;
			DoubleGunSight_Right.gameObject.active = false;
			GunSightY.gameObject.active = false;
			GunSight0.gameObject.active = false;
			GunSight0.GetComponent<Whirl>().isWhirl = false;
			GunSight1.gameObject.active = false;
			GunSight1.GetComponent<Whirl>().isWhirl = false;
		}
		
		// The bullet label depends on the gun type, so it is refreshed after every switch.
		ReSparebullets();
	}
	
	void ReGrenadeImage(){
		GrenadeType.SetState(Role.GetRole().CurrentGrenadeType);
	}
	
	
	
	/// <summary>
	/// 角色受击处理
	/// </summary>
	public void ReHP(){
		float hp = (float)Role.GetRole().RoleHP/Role.GetRole().RoleHP_up;
		// HP is mapped onto the bar's range. For example, with UiHP 0.8 and UiHP_down 0.1, half HP
		// gives 0.5 × 0.8 + 0.1 = 0.5.
		UiHpV = hp*(GameGlobalInfor.UiHP)+GameGlobalInfor.UiHP_down;
		float armor = (float)Role.GetRole().RoleArmor/Role.GetRole().RoleArmor_up;
		UiArmorV = armor;
	}
	
	//角色HP调整
	void ReHPImage(){
		LookHp.Text = Role.GetRole().RoleHP+"/"+Role.GetRole().RoleHP_up;
		if(uiHP.Value-UiHpV>0){
			// While the HP bar moves, it stays between UiHP_down and UiHP_up. The armor bar below
			// has no such limits.
			if(uiHP.Value>GameGlobalInfor.UiHP_down){
				uiHP.Value -= 0.005f;		
			}
		}else{
			if(uiHP.Value<GameGlobalInfor.UiHP_up){
				uiHP.Value += 0.005f;		
			}		
		}
	}
	
	void ReArmorImage(){
		LookArmor.Text = Role.GetRole().RoleArmor+"/"+Role.GetRole().RoleArmor_up;
		if(uiArmor.Value-UiArmorV>0){
			uiArmor.Value -= 0.005f;
		}else{
			if(uiArmor.Value-UiArmorV<1){
				uiArmor.Value += 0.005f;
			}
		}
	}
	
	//手雷数量
	public void ReGrenadeNum(){
		// Labels match Role.Grenade by index, so that array needs at least as many entries as
		// Grenades.
		for(int i=0; i<Grenades.Length;i++){
			Grenades[i].Text = Role.GetRole().Grenade[i].ToString();		
		}
	}
	
	//剩余子弹数
	public void ReSparebullets(){
		int gunCBullet=0;
		int gunBullet=0;
		// Only types 0, 1 and 2 have bullet fields. Any other value shows "0/0".
		switch(Role.GetRole().CurrentGunType){
			case 0: 
					gunCBullet = Role.GetRole().PistolCurrentBullet;
					gunBullet = Role.GetRole().PistolBullet;
			break;
			case 1:
			gunCBullet = Role.GetRole().RifleCurrentBullet;
			gunBullet = Role.GetRole().RifleBullet;
			break;
			case 2:
			gunCBullet = Role.GetRole().SnipeCurrentBullet;
			gunBullet = Role.GetRole().SnipeBullet;
			break;
		}
		Sparebullets.Text = gunCBullet.ToString()+"/"+gunBullet.ToString();	
	}	
	//剩余小药数量
	public void ReDrugNum(){
		Drug.Text = Role.GetRole().Drug.ToString();		
	}
	//积分数值改变
	public void ReIntegral(){
		// The label moves 8% of the gap each frame, truncated, and at least 1. From 0 toward 1000
		// it goes to 80, then 153, and the last steps are ±1.
		int n = (int)((Role.GetRole().Integral-int.Parse(UiIntegral.Text))*0.08);
		if(n==0){
			if(Role.GetRole().Integral>int.Parse(UiIntegral.Text)){
				n=1;
			}else if(Role.GetRole().Integral<int.Parse(UiIntegral.Text)){
				n=-1;
			}else{
				n=0;	
			}
		}
		int s = int.Parse(UiIntegral.Text) +n;
		UiIntegral.Text = s.ToString();
	}
	//怪余数改变
	public void ReMonsterNum(){
		MonsterNum.Text = "X"+GameInfor.GetGameInfor().Game_MonsterNum;
	}
	
	//角色受击特效方法
	public void AnimBleedSpe(){
		// Only alpha changes. The colour channels are kept.
		Color newColor = new Color(bleedSpe.transform.renderer.material.color.r, bleedSpe.transform.renderer.material.color.g, bleedSpe.transform.renderer.material.color.b, bleedSpe.transform.renderer.material.color.a-0.008f);
		bleedSpe.transform.renderer.material.color = newColor;
	}
	/// <summary>
	/// Adds AddV to alpha without a limit and vibrates when Site.isShock is set. It then plays a
	/// pain sound chosen by the selected armor ID, and unknown IDs fall back to Pain_01.
	/// </summary>
	public void SetBleedA(float AddV){
		Color newColor = new Color(bleedSpe.transform.renderer.material.color.r, bleedSpe.transform.renderer.material.color.g, bleedSpe.transform.renderer.material.color.b, bleedSpe.transform.renderer.material.color.a+AddV);	
		bleedSpe.transform.renderer.material.color = newColor;
		if(Site.isShock)Handheld.Vibrate();
		
		switch(Player.GetPlayer().SelectedArmorID){
		case "Armor0":
			MonoSingletonDontDestroy< MusicManager>.Instance.PlaySpe("Pain_01");
			break;
		case "Armor1":
			MonoSingletonDontDestroy< MusicManager>.Instance.PlaySpe("Pain_02");
			break;
		case "Armor2":
			MonoSingletonDontDestroy< MusicManager>.Instance.PlaySpe("Pain_02");
			break;
		case "Armor3":
			MonoSingletonDontDestroy< MusicManager>.Instance.PlaySpe("Pain_03");
			break;
		case "Armor4":
			MonoSingletonDontDestroy< MusicManager>.Instance.PlaySpe("Pain_03");
			break;
		default:
			MonoSingletonDontDestroy< MusicManager>.Instance.PlaySpe("Pain_01");
			break;
		}
		
		
	}
	public void SetBleedZero(){
		// Setting alpha to zero stops the fade in Update at once.
		Color newColor = new Color(bleedSpe.transform.renderer.material.color.r, bleedSpe.transform.renderer.material.color.g, bleedSpe.transform.renderer.material.color.b, 0);	
		bleedSpe.transform.renderer.material.color = newColor;
	}	

}
