using UnityEngine;

/// <summary>
/// An actor that the EntityManager knows by id and that takes messages from the MessageDispatcher.
/// </summary>
public abstract class BaseGameEntity : MonoBehaviour
{
    int id;

    public void SetID(int id)
    {
        this.id = id;
    }

    public int ID()
    {
        return id;
    }

    public abstract bool HandleMessage(Telegram telegram);
}
