/*
 * A shared singleton idle state. Non-teaching monsters play one of three stay animations. Teaching
 * monsters turn back upright, and then the ID 2 monster holds the game twice: once when it is
 * upright and once when the gun sight nears its head. Other teaching monsters, or every teaching
 * monster when skipping, die four seconds after entering. isRotation and isHeadshot are fields of
 * the one instance, so all monsters in this state share them.
 */
using UnityEngine;

public class ActorMonsters_IdleState : State<ActorMonsters> {

    private static ActorMonsters_IdleState instance;

    bool isRotation, isHeadshot;
    public ActorMonsters_IdleState() { }
    public static ActorMonsters_IdleState Instance() {
        if (instance == null) {
            instance = new ActorMonsters_IdleState();
        }

        return instance;
    }

    public override void Enter(ActorMonsters entityType) {
        ActorGame actorGame = (ActorGame)EntityManager.Instance().GetEntityFromID((int)EActorRole.EActorRole_Game);

        if (entityType.mon.M_Type != M_TYPE.M_TYPE_TEACHING)
        {
            // Rerolls IdleType to 0-2, which picks the suffix _Stay1, _Stay2 or _Stay3 after the
            // object's name.
            entityType.M_Random(2);

            switch (entityType.IdleType)
            {
                case 0:
                    entityType.anim.Play(entityType.transform.name + "_Stay1");
                    break;
                case 1:
                    entityType.anim.Play(entityType.transform.name + "_Stay2");
                    break;
                case 2:
                    entityType.anim.Play(entityType.transform.name + "_Stay3");
                    break;
            }
        }
        else
        {
            isRotation = true;


            // InvokTeaching is scheduled for every teaching monster except ID 2, and for ID 2 too
            // when isSkip is set.
            if (entityType.ID - 2 != 0 || actorGame.isSkip)
            {
                entityType.Invoke("InvokTeaching", 4);
            }
        }


        base.Enter(entityType);
    }

    public override void Execute(ActorMonsters entityType) {
        ActorGame actorGame = (ActorGame)EntityManager.Instance().GetEntityFromID((int)EActorRole.EActorRole_Game);
        if (entityType.mon.M_Type == M_TYPE.M_TYPE_TEACHING && isRotation)
        {
            // Each frame rotates 15% of the remaining way toward zero rotation. Turning ends once
            // the Euler angles are within 1 of zero.
            entityType.transform.rotation = Quaternion.Lerp(entityType.transform.rotation, Quaternion.Euler(new Vector3(0, 0, 0)), 0.15f);

            if (Vector3.Distance(new Vector3(0, 0, 0), entityType.transform.eulerAngles) < 1)
            {

                if (entityType.ID - 2 == 0 && !actorGame.isSkip)
                {
                    MessageDispatcher.Instance().DispatchMessage(0.0f, entityType.ID, (int)EActorRole.EActorRole_Game, (int)MESSAGE_TYPE.MSG_ACTOR_STOP, entityType, null);
                    Debug.Log("ccc");
                }

                isRotation = false;
            }
        }

        // The ID 2 teaching monster waits for the gun sight once it is upright, but only if it has
        // not already triggered, the game is not in its teaching state and nothing is being
        // skipped.
        if (entityType.mon.M_Type == M_TYPE.M_TYPE_TEACHING && !isRotation && entityType.ID - 2 == 0 && !isHeadshot && actorGame.GameState != G_ACTORSTATE.G_ACTORSTATE_TEACHING && !actorGame.isSkip)
        {

            // Compares only x and y: the sight must come within 30 units of the Mon_Toubu child's
            // position.
            if (Vector2.Distance(new Vector2(entityType.transform.Find("Mon_Toubu").transform.position.x, entityType.transform.Find("Mon_Toubu").transform.position.y), new Vector2(GunControl.GetGunControl().gunSight.transform.position.x, GunControl.GetGunControl().gunSight.transform.position.y)) < 30)
            {
                MessageDispatcher.Instance().DispatchMessage(0.0f, entityType.ID, (int)EActorRole.EActorRole_Game, (int)MESSAGE_TYPE.MSG_ACTOR_STOP, entityType, null);
                isHeadshot = true;

                Debug.Log("ccc");
            }
        }


        base.Execute(entityType);
    }

    public override void Exit(ActorMonsters entityType) {
        base.Exit(entityType);
    }

    public override bool OnMessage(ActorMonsters entityType, Telegram telegram) {
        return base.OnMessage(entityType, telegram);
    }
}
