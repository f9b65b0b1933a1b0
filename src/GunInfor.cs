/// <summary>
/// One record of the gun table (Resources/GunInfor.json), filled by LoadGunInfor in this field order.
/// </summary>
public class GunInfor
{
    public int ID;
    // 0 pistol, 1 rifle, 2 sniper.
    public int Type;
    public string Name;
    // Magazine size, spare bullets of a new gun, spare bullet cap.
    public int MC_up;
    public int MC_spare;
    public int MC_spare_up;
    public float ReplaceSpeed;
    public int Recoil;
    // Seconds between shots.
    public float RateOfFire;
    public int Damage;
    // 1: double gun, two sights.
    public int SightType;
    public float MoveSpeed;
    public float FireRange;
    public int ImgWidth;
    public int ImgHeight;
    public float SightY;
    public int Level;
    // -1: owned from the start.
    public int Money;
    // Drop tier 1..4, -1 never dropped.
    public int DropLv;
    public float PassDamage;
    public string MusicName;
    public int isHave;
}
