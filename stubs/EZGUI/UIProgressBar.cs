// UI plug-in stand-in: a bar filled from 0 to 1.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class UIProgressBar : MonoBehaviour
{
    float value;

    public float Value
    {
        get { return value; }
        set { this.value = System.Math.Clamp(value, 0f, 1f); }
    }
}
