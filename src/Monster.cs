using UnityEngine;

/// <summary>
/// A monster's figures, set in its prefab; SetInfor adds where it was born and where it may fire.
/// </summary>
public class Monster : MonoBehaviour
{
    public int M_HP;
    public M_TYPE M_Type;
    public float scale;
    // Units per frame.
    public float M_MoveSpeed;
    // Seconds from reaching a firing point to the shot.
    public float M_FireSpeed;
    // The damage of one shot at the player.
    public int M_Damage;
    // Step sound: "Npc_step_0" + GoMusic.
    public int GoMusic;
    public BirthPointInfor[] firePoint;
    public BirthPointInfor birthPoint;
    public int Layer;
    public int ID;
    // Level 1 loads one batch again and again until a barrel is hit; those repeats are not counted
    // down, since the batch still comes once more.
    public bool isRepeat;

    public void SetInfor(int id, float scale, int layer, BirthPointInfor[] firePoints, int difficulty, BirthPointInfor birthPoint)
    {
        ID = id;
        this.scale = scale;
        Layer = layer;
        firePoint = firePoints;
        this.birthPoint = birthPoint;
        // The first batch is spawned before the batch counter moves, so it is no repeat.
        isRepeat = ((ActorGame)EntityManager.Instance().GetEntityFromID((int)EActorRole.EActorRole_Game)).isloop && GameInfor.GetGameInfor().Game_CurrentBatchNum > 0;
        // Each difficulty step adds half the base HP and damage.
        M_HP = (int)(M_HP * (1 + 0.5f * difficulty));
        M_Damage = (int)(M_Damage * (1 + 0.5f * difficulty));
    }
}
