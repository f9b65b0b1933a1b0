/*
 * Steps through the current level's tutorial script, where TeachingIndex[level] lists the kind of
 * each step. Each time TeachingNum moves past CurTeachingNum, Execute runs exactly one step: show
 * the next text, point an arrow, or run a special step that starts or resumes play. TeachingNum
 * moves forward on NEXT telegrams. TeachingTextNum, ArrowNum and TeachingSpecialNum index the
 * text, arrow and special tables separately.
 */
using UnityEngine;

public class ActorGame_TeachingState : State<ActorGame>
{
    static ActorGame_TeachingState instance = null;
    public static ActorGame_TeachingState Instance()
    {
        if (instance == null)
        {
            instance = new ActorGame_TeachingState();
        }
        return instance;
    }
    public override void Enter(ActorGame entityType)
    {
        // The first entry moves TeachingNum from -1 to 0. A later return to teaching moves it on
        // to the step after the special step.
        entityType.TeachingNum++;
        base.Enter(entityType);
    }
    public override void Execute(ActorGame entityType)
    {

        if (entityType.TeachingNum != entityType.CurTeachingNum)
        {
            switch (GameInfor.GetGameInfor().TeachingIndex[GameInfor.GetGameInfor().Game_LevelID][entityType.TeachingNum])
            {
                case (int)T_TEACHING.T_TALK:
                    // The first argument is false for the last two steps of the script. With 10
                    // steps, steps 8 and 9 pass false.
                    ActorRole.acRole.TC.BrTeaching((entityType.TeachingNum >= GameInfor.GetGameInfor().TeachingIndex[GameInfor.GetGameInfor().Game_LevelID].Length - 2) ? false : true,
                       GameInfor.GetGameInfor().TeachingText[GameInfor.GetGameInfor().Game_LevelID][entityType.TeachingTextNum]);
                    entityType.TeachingTextNum++;
                    break;
                case (int)T_TEACHING.T_ARTOW:

                    // The arrow's position and slide come from per-level tables, and its direction
                    // is always LEFT_UP.
                    entityType.arrow.Star(GameInfor.GetGameInfor().ArrowV3[GameInfor.GetGameInfor().Game_LevelID][entityType.ArrowNum],
                      GameInfor.GetGameInfor().ArrowSlide[GameInfor.GetGameInfor().Game_LevelID][entityType.ArrowNum],
                      ARROW_DIR.LEFT_UP);

                    entityType.ArrowNum++;
                    break;
                case (int)T_TEACHING.T_SPECIAL:
                    // Special step 0 starts the level. On levels other than 0 it stops the player
                    // first, then it sends START. Steps 1 and 2 resume play: on levels other than
                    // 0 they call GameContinue, then they send GAME. Later special steps only
                    // raise the counter.
                    if (entityType.TeachingSpecialNum == 0)
                    {
                        if (GameInfor.GetGameInfor().Game_LevelID == 0)
                        {

                        }
                        else
                        {
                            MessageDispatcher.Instance().DispatchMessage(0, entityType.ID(), (int)EActorRole.EActorRole_Role, (int)G_ACTORSTATE.G_ACTORSTATE_STOP, entityType, null);
                        }
                        MessageDispatcher.Instance().DispatchMessage(0, entityType.ID(), entityType.ID(), (int)G_ACTORSTATE.G_ACTORSTATE_START, entityType, null);
                    }
                    else if (entityType.TeachingSpecialNum == 1 || entityType.TeachingSpecialNum == 2)
                    {

                        if (GameInfor.GetGameInfor().Game_LevelID == 0)
                        {

                        }
                        else
                        {
                            ActorGame_GlobalState.Instance().GameContinue(entityType);
                        }
                        MessageDispatcher.Instance().DispatchMessage(0, entityType.ID(), entityType.ID(), (int)G_ACTORSTATE.G_ACTORSTATE_GAME, entityType, null);
                    }
                    entityType.TeachingSpecialNum++;
                    break;
            }
            // Catches up with TeachingNum, so the same step is not run again on the next frame.
            entityType.CurTeachingNum++;
        }



        base.Execute(entityType);

    }
    public override void Exit(ActorGame entityType)
    {
        base.Exit(entityType);
    }
    public override bool OnMessage(ActorGame entityType, Telegram telegram)
    {
        return base.OnMessage(entityType, telegram);
    }
}
