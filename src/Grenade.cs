using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A thrown grenade: flies to (toX, toY) and acts there. Type 0 high explosive hurts the monsters
/// around it, 1 smoke stops monster fire for a while, 2 flash stuns the monsters around it.
/// </summary>
public class Grenade : MonoBehaviour
{
    public int GrenadeType;
    public GameObject SpeciallyFather;
    public GameObject MonsterFather;
    public float toX;
    public float toY;
    public float FlyTime = 0.5f;
    public float Radius = 120;
    public int Damage = 200;
    public float StunTime = 3;
    public float SmokeTime = 8;

    Vector3 speed;
    float landTime;
    bool isFly;
    List<int> stunned = new List<int>();

    /// <summary>
    /// Called once the thrower has set the type, the parents and the target.
    /// </summary>
    public void Calculate()
    {
        Vector3 pos = transform.position;
        speed = new Vector3((toX - pos.x) / FlyTime, (toY - pos.y) / FlyTime, 0);
        landTime = Time.time + FlyTime;
        isFly = true;
    }

    void Update()
    {
        if (!isFly)
        {
            return;
        }
        if (Time.time < landTime)
        {
            transform.position += speed * Time.deltaTime;
            return;
        }
        isFly = false;
        Blast();
        if (stunned.Count == 0)
        {
            Destroy(gameObject);
            return;
        }
        Invoke("EndStun", StunTime);
    }

    // A stun that ends during a pause leaves its monsters to Continue, which releases them all.
    void EndStun()
    {
        if (!ActorRole.acRole.isStop)
        {
            foreach (int id in stunned)
            {
                MessageDispatcher.Instance().DispatchMessage(0.0f, (int)EActorRole.EActorRole_Role, id, (int)MESSAGE_TYPE.MSG_TEACHING_HIT, this, null);
            }
        }
        Destroy(gameObject);
    }

    void Blast()
    {
        MusicManager.Instance.PlaySpe("Grenade_" + GrenadeType);
        if (GrenadeType == 1)
        {
            // The cloud fades like a drop; the goggles thin every Drop named "Smoke".
            GameObject smoke = new GameObject("Smoke");
            smoke.AddComponent<MeshRenderer>();
            smoke.AddComponent<Drop>().LostTime = SmokeTime - 3;
            smoke.transform.position = new Vector3(toX, toY, transform.position.z);
            smoke.transform.parent = SpeciallyFather.transform;

            GameObject control = new GameObject("SmokeControl");
            control.AddComponent<SmokeControl>().LastTime = SmokeTime;
            control.transform.parent = GunControl.GetGunControl().SpeF.transform;
            return;
        }
        ActorMonsters[] mons = MonsterFather.GetComponentsInChildren<ActorMonsters>();
        for (int i = 0; i < mons.Length; i++)
        {
            Vector3 p = mons[i].transform.position;
            if (mons[i].isDying || Vector2.Distance(new Vector2(p.x, p.y), new Vector2(toX, toY)) > Radius)
            {
                continue;
            }
            if (GrenadeType == 0)
            {
                MessageDispatcher.Instance().DispatchMessage(0.0f, (int)EActorRole.EActorRole_Role, mons[i].ID, (int)MESSAGE_TYPE.MSG_MONSTER_ATTACK, this, Damage);
            }
            else
            {
                // Stunned: paused now, resumed by MSG_TEACHING_HIT when the stun ends.
                MessageDispatcher.Instance().DispatchMessage(0.0f, (int)EActorRole.EActorRole_Role, mons[i].ID, (int)MESSAGE_TYPE.MSG_ACTOR_STOP, this, null);
                stunned.Add(mons[i].ID);
            }
        }
    }
}
