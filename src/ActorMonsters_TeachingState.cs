using UnityEngine;

/// <summary>
/// Waits through an in-battle lesson, holding still as in the pause until message 8
/// (MSG_TEACHING_HIT) sends it back to its MonsterState.
/// </summary>
public class ActorMonsters_TeachingState : ActorMonsters_StopState
{
    private static ActorMonsters_TeachingState instance;
    public ActorMonsters_TeachingState() { }
    public static new ActorMonsters_TeachingState Instance()
    {
        if (instance == null)
        {
            instance = new ActorMonsters_TeachingState();
        }

        return instance;
    }
}
