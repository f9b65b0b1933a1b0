/*
 * Holds the player's in-level stats: health, armor, score, ammo per gun, grenades, bandages and
 * equipment flags, copied from Player and Gun when the object is built. There is a single instance
 * in the static role field. NewRole replaces it, GetRole returns it, and SetRoleNull clears it, so
 * GetRole returns null before NewRole and after SetRoleNull. The constructor reads
 * Player.GetPlayer() and Gun.GetGun(), which must be ready before NewRole is called.
 */
using UnityEngine;

public class Role
{


    //设置角色信息
    public int RoleHP_up;
    /// <summary>
    /// Each stat has a current value and, where present, a cap in the matching _up field; health
    /// starts at 100 of 100.
    /// </summary>
    public int RoleHP;

    public int RoleArmor_up;
    public int RoleArmor;

    public int Integral;
    public int Integral_up;

    public int Money_up;
    public int Money;

    //枪
    public int PistolID;
    public int PistolBullet;
    public int PistolCurrentBullet;

    public int RifleID;
    public int RifleBullet_up;
    public int RifleBullet;
    public int RifleCurrentBullet;

    public int SnipeID;
    public int SnipeBullet_up;
    public int SnipeBullet;
    public int SnipeCurrentBullet;

    public int CurrentGunID;
    public int CurrentGunType;

    //道具
    public int[] Grenade;
    public int CurrentGrenadeType;

    public int Drug;
    public int Drug_up;

    //装备
    public bool isTSI;

    public bool isLens;

    public bool isGoggle;
    public bool isUseGoggle;

    public float HarmAnim;

    public int DrugV;

    public int FireNum;
    public int HitNum;

    public int FirstGunType;

    public bool isOnceGun;

    
    public Role()
    {

        RoleHP_up = 100;
        RoleHP = 100;

        Debug.Log("SelectedArmorID" + Player.GetPlayer().SelectedArmorID);

        // Armor0 to Armor4 read slots 0 to 4; an unknown ID gives no armor.
        switch (Player.GetPlayer().SelectedArmorID)
        {
            case "Armor0":
                RoleArmor_up = Player.GetPlayer().ArmorV_Up[0];
                RoleArmor = Player.GetPlayer().ArmorCurV[0];
                break;
            case "Armor1":
                RoleArmor_up = Player.GetPlayer().ArmorV_Up[1];
                RoleArmor = Player.GetPlayer().ArmorCurV[1];
                break;
            case "Armor2":
                RoleArmor_up = Player.GetPlayer().ArmorV_Up[2];
                RoleArmor = Player.GetPlayer().ArmorCurV[2];
                break;
            case "Armor3":
                RoleArmor_up = Player.GetPlayer().ArmorV_Up[3];
                RoleArmor = Player.GetPlayer().ArmorCurV[3];
                break;
            case "Armor4":
                RoleArmor_up = Player.GetPlayer().ArmorV_Up[4];
                RoleArmor = Player.GetPlayer().ArmorCurV[4];
                break;
            default:
                RoleArmor_up = 0;
                RoleArmor = 0;
                break;
        }
        
        Integral = 0;
        // The score starts at 0, with a cap of 999999.
        Integral_up = 999999;

        // Pistol spare ammo is a fixed 999, not read from Player. Index 0 of Player's arrays is
        // the pistol, 1 the rifle and 2 the sniper rifle.
        PistolBullet = 999;
        PistolCurrentBullet = Player.GetPlayer().CurBullet[0];

        //枪数据
        RifleBullet_up = Gun.GetGun()[1].GetGunMC_spare_up();
        RifleBullet = Player.GetPlayer().BackUpBullet[1];
        RifleCurrentBullet = Player.GetPlayer().CurBullet[1];


        SnipeBullet_up = Gun.GetGun()[2].GetGunMC_spare_up();
        SnipeBullet = Player.GetPlayer().BackUpBullet[2];
        SnipeCurrentBullet = Player.GetPlayer().CurBullet[2];

        // The rifle (type 1) is the gun in hand at the start.
        CurrentGunType = 1;

        //手雷数据
        Grenade = new int[3];
        for (int i = 0; i < Player.GetPlayer().SelectedGrenadeID.Length; i++)
        {
            if(Player.GetPlayer().SelectedGrenadeID[i] == 1)
                Grenade[i] = Player.GetPlayer().GrenadeNum[i];
            else
                Grenade[i] = 0;
        }
        CurrentGrenadeType = 0;


        //绷带数据
        Drug = Player.GetPlayer().DrugNum;
        Drug_up = 9;


        //装备
        isTSI = false;

        // Player stores these flags as ints, and any nonzero value counts as owned.
        isLens = Player.player.isLens==0?false:true;
        isGoggle = Player.player.isGoggle==0?false:true;
        isUseGoggle = false;

        DrugV = 40;

        FireNum = 0;
        HitNum = 0;

        isOnceGun = false;
    }

    public static Role GetRole()
    {
        return role;
    }

    public static void NewRole()
    {
        role = new Role();
    }

    public static void SetRoleNull()
    {
        role = null;
    }

    public int GetRoleHP()
    {
        return RoleHP;
    }

    public int GetRoleArmor()
    {
        return RoleArmor;
    }

    public int GetIntegral()
    {
        return Integral;
    }

    public int GetMoney()
    {
        return Money;
    }


    public int GetPistolID()
    {
        return PistolID;
    }

    public int GetPistolBullet()
    {
        return PistolBullet;
    }


    public int GetRifleID()
    {
        return RifleID;
    }

    public int GetRifleBullet()
    {
        return RifleBullet;
    }


    public int GetSnipeID()
    {
        return SnipeID;
    }

    public int GetSnipeBullet()
    {
        return SnipeBullet;
    }

    public int GetCurrentGunID()
    {
        return CurrentGunID;
    }


    public int[] GetGrenade()
    {
        return Grenade;
    }
    public int GetCurrentGrenadeType()
    {
        return CurrentGrenadeType;
    }



    public int GetDrug()
    {
        return Drug;
    }



    public bool GetIsTSI()
    {
        return isTSI;
    }



    public bool GetIsLens()
    {
        return isLens;
    }


    public bool GetIsGoggle()
    {
        return isGoggle;
    }




    /// <summary>
    /// The single shared instance behind GetRole, NewRole and SetRoleNull.
    /// </summary>
    public static Role role;
}
