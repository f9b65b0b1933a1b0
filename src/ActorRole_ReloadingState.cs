/*
 * The player's reloading state. Enter starts the reload animation and sound, with the animation
 * sped up or slowed down to match the current gun's replace speed. Execute waits for the animation
 * to end, then refills ammo, refreshes the GUI, marks the role idle, plays the closing sound and
 * sends MSG_ROLE_FIRE_OK to the role. Touch aiming goes on during the reload, and only one finger
 * at a time steers the sight.
 */
using UnityEngine;

public class ActorRole_ReloadingState : State<ActorRole>
{
    Ray rayMainCamera;
    RaycastHit hit;

    Vector3 AirVector3;

    private static ActorRole_ReloadingState instance;
    public ActorRole_ReloadingState() { }
    public static ActorRole_ReloadingState Instance() {
        if (instance == null) {
            instance = new ActorRole_ReloadingState();
        }
        return instance;
    }
    public override void Enter(ActorRole entityType)
    {
        entityType.ReloadingAnim.PlayAnim(0);
        // Framerate = frame count × replace speed, so the animation lasts 1 / replace speed
        // seconds. Example: 12 frames at speed 0.5 play at 6 fps, which takes 2 seconds.
        entityType.ReloadingAnim.SetFramerate(entityType.ReloadingAnim.GetCurAnim().GetFrameCount() * entityType.gun[Role.GetRole().CurrentGunType].GetGunReplaceSpeed());

        // Gun types 0, 1 and 2 pick the pistol, rifle and sniper sounds. Any other type plays
        // nothing.
        switch (Role.GetRole().CurrentGunType)
        {
            case 0:
                MusicManager.Instance.PlaySpe("Pistol_01");
                break;
            case 1:
                MusicManager.Instance.PlaySpe("Rifle_01");
                break;
            case 2:
                MusicManager.Instance.PlaySpe("SniperRifle_01");
                break;
        }

        base.Enter(entityType);
    }

    public override void Execute(ActorRole entityType)
    {
        // This block runs on every tick after the animation stops, until the FIRE_OK message moves
        // the role out of this state.
        if (!entityType.ReloadingAnim.IsAnimating()) {
            entityType.Reloading();
            entityType.GuiC.ReSparebullets();
            entityType.ActorState = ACTORROLE_STATE.ACTORROLE_IDLESTATE;

            switch (Role.GetRole().CurrentGunType)
            {
                case 0:
                    MusicManager.Instance.PlaySpe("Pistol_02");
                    break;
                case 1:
                    MusicManager.Instance.PlaySpe("Rifle_02");
                    break;
                case 2:
                    MusicManager.Instance.PlaySpe("SniperRifle_02");
                    break;
            }

            MessageDispatcher.Instance().DispatchMessage(0.0f, entityType.ID(), entityType.ID(), (int)MESSAGE_TYPE.MSG_ROLE_FIRE_OK, entityType, null);
            if (GameGlobalInfor.isTest)
            {
                Debug.Log("改变主角状态为空闲");
            }
        }

        // A new touch that hits a collider within CameraToUI is left to the UI. Otherwise it
        // claims TouchNum if no finger holds it and aims the sight. TouchNum of -1 means no finger
        // holds it.
        int touchCount = Input.touchCount;
        for (int i = 0; i < touchCount; i++)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                Touch touch = Input.GetTouch(i);
                AirVector3.Set(touch.position.x, touch.position.y, 0.0f);
                rayMainCamera = Camera.mainCamera.ScreenPointToRay(AirVector3);
                if (Physics.Raycast(rayMainCamera, out hit, entityType.CameraToUI))
                {
                }
                else if (entityType.TouchNum == -1)
                {
                    entityType.TouchNum = Input.GetTouch(i).fingerId;
                    entityType.gunControl.MoveSight(Input.GetTouch(i));
                }
            }
            else if (Input.GetTouch(i).phase == TouchPhase.Ended)
            {
                // Any ending touch moves the sight, but only the claiming finger frees TouchNum.
                entityType.gunControl.MoveSight(Input.GetTouch(i));
                if (entityType.TouchNum == Input.GetTouch(i).fingerId)
                    entityType.TouchNum = -1;
            }
            // The claiming finger steers the sight on every frame, including the frame it begins.
            if (entityType.TouchNum == Input.GetTouch(i).fingerId)
            {
                entityType.gunControl.MoveSight(Input.GetTouch(i));
            }
        }
        base.Execute(entityType);
    }

    public override void Exit(ActorRole entityType)
    {
        base.Exit(entityType);
    }

    public override bool OnMessage(ActorRole entityType, Telegram telegram)
    {
        return base.OnMessage(entityType, telegram);
    }
}
