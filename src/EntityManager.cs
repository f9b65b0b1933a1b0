using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Finds the registered entities by id.
/// </summary>
public class EntityManager
{
    static EntityManager instance;
    Dictionary<int, BaseGameEntity> entities = new Dictionary<int, BaseGameEntity>();

    public static EntityManager Instance()
    {
        if (instance == null)
        {
            instance = new EntityManager();
        }
        return instance;
    }

    // An entity with the same id is replaced.
    public void RegisterEntity(BaseGameEntity entity)
    {
        entities[entity.ID()] = entity;
    }

    public BaseGameEntity GetEntityFromID(int id)
    {
        BaseGameEntity entity;
        entities.TryGetValue(id, out entity);
        return entity;
    }

    public void RemoveAllEntity()
    {
        entities.Clear();
    }
}
