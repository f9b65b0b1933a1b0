using UnityEngine;

/// <summary>
/// While one is under GunControl.SpeF, monsters hold their fire (ActorMonsters.M_Fire); it removes
/// itself after LastTime seconds.
/// </summary>
public class SmokeControl : MonoBehaviour
{
    public float LastTime = 8;

    void Start()
    {
        Invoke("Died", LastTime);
    }

    void Died()
    {
        Destroy(gameObject);
    }
}
