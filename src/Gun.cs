/*
 * Builds and caches the player's three guns, one per type, from the gun table and the ids chosen
 * in GlobeLoadData, then hands out the picked record's fields through getters. GetGun builds the
 * array on its first call and returns the same array after that, so new chosen ids take effect
 * only once NewGun runs again.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The three guns the player carries into battle, index = gun type (0 pistol, 1 rifle, 2 sniper).
/// </summary>
public class Gun
{
    /// <summary>
    /// Static, so every caller shares the same three guns until NewGun replaces the array.
    /// </summary>
    static Gun[] guns;
    GunInfor infor;

    /// <summary>
    /// Takes the guns chosen in GlobeLoadData; an id that is not a gun of that type gives the type's
    /// default-owned gun (Money -1).
    /// </summary>
    public static void NewGun()
    {
        int[] ids = { GlobeLoadData.PistolID, GlobeLoadData.SMGID, GlobeLoadData.SnipeID };
        ArrayList all = LoadGunInfor.GetAllGun();
        guns = new Gun[3];
        for (int t = 0; t < 3; t++)
        {
            guns[t] = new Gun();
            foreach (GunInfor g in all)
            {
                // The chosen id wins wherever it sits in the table, since it may overwrite. A
                // default-owned record is taken only while nothing is set yet, so the first such
                // record holds unless the chosen id turns up.
                if (g.Type == t && (g.ID == ids[t] || (guns[t].infor == null && g.Money == -1)))
                {
                    guns[t].infor = g;
                }
            }
        }
    }

    public static Gun[] GetGun()
    {
        if (guns == null)
        {
            NewGun();
        }
        return guns;
    }

    public int GetGunID()
    {
        return infor.ID;
    }

    public int GetGunType()
    {
        return infor.Type;
    }

    public string GetGunName()
    {
        return infor.Name;
    }

    public int GetGunMC()
    {
        return infor.MC_up;
    }

    public int GetGunMC_spare_up()
    {
        return infor.MC_spare_up;
    }

    public float GetGunReplaceSpeed()
    {
        return infor.ReplaceSpeed;
    }

    public float GetGunRateOfFire()
    {
        return infor.RateOfFire;
    }

    public int GetGunDamage()
    {
        return infor.Damage;
    }

    public int GetGunRecoil()
    {
        return infor.Recoil;
    }

    public float GetGunMoveSpeed()
    {
        return infor.MoveSpeed;
    }

    public string GetGunMusicName()
    {
        return infor.MusicName;
    }

    public int GetGunImgWidth()
    {
        return infor.ImgWidth;
    }

    public int GetGunImgHeight()
    {
        return infor.ImgHeight;
    }

    public float GetSightY()
    {
        return infor.SightY;
    }

    public bool GetIsDoubleGun()
    {
        // Only SightType 1 counts as a double gun; any other value gives false.
        return infor.SightType == 1;
    }
}
