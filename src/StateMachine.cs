using UnityEngine;

/// <summary>
/// A global state that always runs and hears messages first, and a current state that changes.
/// </summary>
public class StateMachine<T>
{
    T owner;
    State<T> globalState;
    State<T> currentState;

    public StateMachine(T owner)
    {
        this.owner = owner;
    }

    public void SetGlobalStateState(State<T> state)
    {
        globalState = state;
    }

    public void SetCurrentState(State<T> state)
    {
        currentState = state;
        currentState.Enter(owner);
    }

    public void ChangeState(State<T> state)
    {
        if (currentState != null)
        {
            currentState.Exit(owner);
        }
        // Set before Enter, so a change made inside Enter (an immediate message) is the one that stays.
        currentState = state;
        currentState.Enter(owner);
    }

    public void SMUpdate()
    {
        if (globalState != null)
        {
            globalState.Execute(owner);
        }
        if (currentState != null)
        {
            currentState.Execute(owner);
        }
    }

    public bool HandleMessage(Telegram telegram)
    {
        if (globalState != null && globalState.OnMessage(owner, telegram))
        {
            return true;
        }
        return currentState != null && currentState.OnMessage(owner, telegram);
    }
}
