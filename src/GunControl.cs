using UnityEngine;

/// <summary>
/// The player's gun: moves the crosshair with the finger and fires the rounds the fire state asks
/// for, hitting the nearest monster under the crosshair.
/// </summary>
public class GunControl : MonoBehaviour
{
    static GunControl gunControl;

    public Gun[] gun;
    // The crosshair root; the scope camera follows it.
    public GameObject gunInstance;
    // The crosshair centre, a child above gunInstance: the point that is hit.
    public GameObject gunSight;
    // Parent of the running special effects (SmokeControl).
    public GameObject SpeF;
    public bool isBatter;
    public int ContinuousHeadShot;

    public static GunControl GetGunControl()
    {
        return gunControl;
    }

    void Awake()
    {
        gunControl = this;
    }

    void Start()
    {
        gun = Gun.GetGun();
    }

    public void MoveSight(Touch t)
    {
        // Only a moving finger aims; Began and Ended also come here.
        if (t.phase != TouchPhase.Moved)
        {
            return;
        }
        float speed = gun[Role.GetRole().CurrentGunType].GetGunMoveSpeed();
        Nudge(t.deltaPosition.x * GameGlobalInfor.unWidthProportion * speed, t.deltaPosition.y * GameGlobalInfor.unHeightProportion * speed);
    }

    /// <summary>
    /// Moves the crosshair, keeping its centre on the screen.
    /// </summary>
    void Nudge(float dx, float dy)
    {
        Vector3 pos = gunInstance.transform.position;
        Vector3 offset = gunSight.transform.position - pos;
        float halfW = GameGlobalInfor.DefaultWidth / 2;
        float halfH = GameGlobalInfor.DefaultHeight / 2;
        pos.x = Mathf.Clamp(pos.x + dx, -halfW - offset.x, halfW - offset.x);
        pos.y = Mathf.Clamp(pos.y + dy, -halfH - offset.y, halfH - offset.y);
        gunInstance.transform.position = pos;
    }

    /// <summary>
    /// Invoked repeatedly by ActorRole_FireState at the gun's rate; one call fires one round.
    /// </summary>
    public void RecoilAnim0()
    {
        Gun g = gun[Role.GetRole().CurrentGunType];
        // Fire() takes the round from the magazine; true means stop (reload, empty, billing).
        if (!isBatter || ActorRole.acRole.Fire(g))
        {
            CancelInvoke("RecoilAnim0");
            return;
        }
        MusicManager.Instance.PlaySpe(g.GetGunMusicName());
        // The level's first round records its gun type; a round from another type clears isOnceGun.
        if (Role.GetRole().FireNum == 0)
        {
            Role.GetRole().FirstGunType = Role.GetRole().CurrentGunType;
            Role.GetRole().isOnceGun = true;
        }
        else if (Role.GetRole().FirstGunType != Role.GetRole().CurrentGunType)
        {
            Role.GetRole().isOnceGun = false;
        }
        Role.GetRole().FireNum++;
        ActorRole.acRole.GuiC.ReSparebullets();
        Hit(g.GetGunDamage());
        // The round goes where the crosshair was; the kick then lifts it, and holding fire climbs.
        Nudge(0, g.GetGunRecoil());
    }

    void Hit(int damage)
    {
        Vector3 sight = gunSight.transform.position;
        // Starts behind the UI (z about -50) so the HUD does not stop the shot.
        RaycastHit[] hits = Physics.RaycastAll(new Ray(new Vector3(sight.x, sight.y, -10), Vector3.forward), 1000);
        ActorMonsters mon = null;
        RaycastHit hit = new RaycastHit();
        for (int i = 0; i < hits.Length; i++)
        {
            ActorMonsters m = hits[i].collider.GetComponent<ActorMonsters>();
            if (m == null && hits[i].collider.transform.parent != null)
            {
                m = hits[i].collider.transform.parent.GetComponent<ActorMonsters>();
            }
            if (m != null && !m.isDying && (mon == null || hits[i].distance < hit.distance))
            {
                mon = m;
                hit = hits[i];
            }
        }
        if (mon == null)
        {
            return;
        }
        Role.GetRole().HitNum++;
        MessageDispatcher.Instance().DispatchMessage(0, (int)EActorRole.EActorRole_Role, mon.ID, (int)MESSAGE_TYPE.MSG_MONSTER_ATTACK, this, damage);
        if (hit.collider.name == "Mon_Toubu")
        {
            ContinuousHeadShot++;
            MessageDispatcher.Instance().DispatchMessage(0, (int)EActorRole.EActorRole_Role, mon.ID, (int)MESSAGE_TYPE.MSG_HEADSHOT, this, null);
        }
        else
        {
            ContinuousHeadShot = 0;
        }
        mon.LoadBulletHole(hit.point, mon.transform);
        mon.LoadBulletSpe(hit.point, ActorRole.acRole.SpeciallyFather.transform);
    }
}
