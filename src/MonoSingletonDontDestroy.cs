using UnityEngine;

/// <summary>
/// One behaviour of type T, found in the scene or made on a new object, kept across scenes.
/// </summary>
public class MonoSingletonDontDestroy<T> : MonoBehaviour where T : MonoSingletonDontDestroy<T>
{
    static T instance;

    public static T Instance
    {
        get
        {
            // A destroyed instance compares equal to null, so a new one is found or made.
            if (instance == null)
            {
                T[] found = Object.FindObjectsOfType<T>();
                instance = found.Length > 0 ? found[0] : new GameObject(typeof(T).Name).AddComponent<T>();
                Object.DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }
}
