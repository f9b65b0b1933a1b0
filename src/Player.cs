/*
 * Holds the saved profile both in fields and in PlayerPrefs, each key read by Load with its
 * new-profile default. Save flushes after a single key, while SetGunBullet and SetGrenadeNum set
 * several keys and flush once. Bullet counts are indexed by gun type but stored per gun id, so
 * LoadGunBullet and SetGunBullet need Gun.GetGun() and LoadGunInfor.GetAllGun() to be ready.
 */
using UnityEngine;

/// <summary>
/// The saved profile, kept in PlayerPrefs; every Set... writes its key and saves. GetPlayer loads it
/// once into the static player.
/// </summary>
public class Player
{
    public static Player player;

    public int Money;
    public int AllKillMon;
    public int LostNum;
    // Counted up by the grenade button itself; saved with the grenade counts (SetGrenadeNum).
    public int UseGrenadeNum;
    public int ReLoadingNum;
    public int DrugNum;

    // Index = grenade type; SelectedGrenadeID 1 = equipped.
    public int[] GrenadeNum = new int[3];
    public int[] SelectedGrenadeID = new int[3];

    // "Armor0".."Armor4", "" = none; max and current value per armour slot.
    public string SelectedArmorID;
    public int[] ArmorV_Up = new int[5];
    public int[] ArmorCurV = new int[5];

    // Index = gun type, for the three equipped guns (see LoadGunBullet).
    public int[] CurBullet = new int[3];
    public int[] BackUpBullet = new int[3];

    // Lessons still pending.
    public bool isTeachingReLoading;
    public bool isTeachingHp;
    public bool isTeachingDrug;
    public bool isTeachingFire;
    public bool isTeachingGrenade;
    public bool isTeachingReplaceGun;

    public int isUPBilling;
    public int isLens;
    public int isGoggle;

    public static Player GetPlayer()
    {
        // Load runs only on the first call and later calls return the same object, so a field
        // changed directly, without its setter, is not written to PlayerPrefs.
        if (player == null)
        {
            player = new Player();
            player.Load();
        }
        return player;
    }

    // The defaults are the new profile.
    void Load()
    {
        Money = PlayerPrefs.GetInt("Money", 5000);
        AllKillMon = PlayerPrefs.GetInt("AllKillMon", 0);
        LostNum = PlayerPrefs.GetInt("LostNum", 0);
        UseGrenadeNum = PlayerPrefs.GetInt("UseGrenadeNum", 0);
        ReLoadingNum = PlayerPrefs.GetInt("ReLoadingNum", 0);
        // A new profile starts with 5000 money and 3 of the drug.
        DrugNum = PlayerPrefs.GetInt("DrugNum", 3);
        for (int i = 0; i < 3; i++)
        {
            // Every grenade type starts with 3 and is equipped (1).
            GrenadeNum[i] = PlayerPrefs.GetInt("GrenadeNum" + i, 3);
            SelectedGrenadeID[i] = PlayerPrefs.GetInt("SelectedGrenadeID" + i, 1);
        }
        SelectedArmorID = PlayerPrefs.GetString("SelectedArmorID", "Armor0");
        for (int i = 0; i < 5; i++)
        {
            // Only armour slot 0 starts with a maximum, 50; the others start at 0, and each
            // current value defaults to its maximum, so a new profile has slot 0 at 50 of 50.
            ArmorV_Up[i] = PlayerPrefs.GetInt("ArmorV_Up" + i, i == 0 ? 50 : 0);
            ArmorCurV[i] = PlayerPrefs.GetInt("ArmorCurV" + i, ArmorV_Up[i]);
        }
        // Stored as 1 or 0; any other stored number reads as false, so the lesson counts as no
        // longer pending.
        isTeachingReLoading = PlayerPrefs.GetInt("isTeachingReLoading", 1) == 1;
        isTeachingHp = PlayerPrefs.GetInt("isTeachingHp", 1) == 1;
        isTeachingDrug = PlayerPrefs.GetInt("isTeachingDrug", 1) == 1;
        isTeachingFire = PlayerPrefs.GetInt("isTeachingFire", 1) == 1;
        isTeachingGrenade = PlayerPrefs.GetInt("isTeachingGrenade", 1) == 1;
        isTeachingReplaceGun = PlayerPrefs.GetInt("isTeachingReplaceGun", 1) == 1;
        isUPBilling = PlayerPrefs.GetInt("isUPBilling", 0);
        isLens = PlayerPrefs.GetInt("isLens", 0);
        isGoggle = PlayerPrefs.GetInt("isGoggle", 0);
    }

    void Save(string key, int v)
    {
        PlayerPrefs.SetInt(key, v);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Bullets of the three equipped guns, saved per gun id; a gun never used starts with its
    /// record's magazine and spares.
    /// </summary>
    public void LoadGunBullet()
    {
        for (int t = 0; t < 3; t++)
        {
            // t is the gun type; the key uses the id of the gun equipped for that type, so
            // equipping another gun of the type brings in that gun's own counts.
            int id = Gun.GetGun()[t].GetGunID();
            foreach (GunInfor g in LoadGunInfor.GetAllGun())
            {
                // If no record has this id the slot keeps its previous values; if several match,
                // the last one wins.
                if (g.ID == id)
                {
                    CurBullet[t] = PlayerPrefs.GetInt("CurBullet" + id, g.MC_up);
                    BackUpBullet[t] = PlayerPrefs.GetInt("BackUpBullet" + id, g.MC_spare);
                }
            }
        }
    }

    // The pistol's spares start each battle at 999, so only its magazine is kept.
    public void SetGunBullet()
    {
        Role role = Role.GetRole();
        // Both arrays are ordered by gun type, pistol, rifle, sniper, matching t below.
        int[] cur = { role.PistolCurrentBullet, role.RifleCurrentBullet, role.SnipeCurrentBullet };
        // Slot 0 re-saves whatever BackUpBullet[0] already holds.
        int[] spare = { BackUpBullet[0], role.RifleBullet, role.SnipeBullet };
        for (int t = 0; t < 3; t++)
        {
            int id = Gun.GetGun()[t].GetGunID();
            CurBullet[t] = cur[t];
            BackUpBullet[t] = spare[t];
            PlayerPrefs.SetInt("CurBullet" + id, cur[t]);
            PlayerPrefs.SetInt("BackUpBullet" + id, spare[t]);
        }
        PlayerPrefs.Save();
    }

    public void SetMoney(int v)
    {
        Money = v;
        Save("Money", v);
    }

    public void SetAllKillMon(int v)
    {
        AllKillMon = v;
        Save("AllKillMon", v);
    }

    public void SetLostNum(int v)
    {
        LostNum = v;
        Save("LostNum", v);
    }

    public void SetReLoadingNum(int v)
    {
        ReLoadingNum = v;
        Save("ReLoadingNum", v);
    }

    public void SetDrugNum(int v)
    {
        DrugNum = v;
        Save("DrugNum", v);
    }

    public void SetGrenadeNum(int i, int n)
    {
        GrenadeNum[i] = n;
        // SetInt without a flush; the Save call below writes this key to disk together with the
        // count.
        PlayerPrefs.SetInt("UseGrenadeNum", UseGrenadeNum);
        Save("GrenadeNum" + i, n);
    }

    public void SetSelectedGrenadeID(int i, int v)
    {
        SelectedGrenadeID[i] = v;
        Save("SelectedGrenadeID" + i, v);
    }

    public void SetArmorCurV(int i, int v)
    {
        ArmorCurV[i] = v;
        Save("ArmorCurV" + i, v);
    }

    public void SetIsUPBilling(int v)
    {
        isUPBilling = v;
        // Stored as a number, not a bool; this code only writes it and reads it back.
        Save("isUPBilling", v);
    }

    public void SetTeachingReLoading(bool b)
    {
        isTeachingReLoading = b;
        // Each lesson setter stores true as 1 and false as 0, the form Load expects.
        Save("isTeachingReLoading", b ? 1 : 0);
    }

    public void SetTeachingHp(bool b)
    {
        isTeachingHp = b;
        Save("isTeachingHp", b ? 1 : 0);
    }

    public void SetTeachingDrug(bool b)
    {
        isTeachingDrug = b;
        Save("isTeachingDrug", b ? 1 : 0);
    }

    public void SetTeachingFire(bool b)
    {
        isTeachingFire = b;
        Save("isTeachingFire", b ? 1 : 0);
    }

    public void SetTeachingGrenade(bool b)
    {
        isTeachingGrenade = b;
        Save("isTeachingGrenade", b ? 1 : 0);
    }

    public void SetTeachingReplaceGun(bool b)
    {
        isTeachingReplaceGun = b;
        Save("isTeachingReplaceGun", b ? 1 : 0);
    }
}
