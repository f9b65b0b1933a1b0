// UI plug-in stand-in: a plain image of a given size.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class SimpleSprite : MonoBehaviour
{
    public float width = 100f;
    public float height = 100f;
    public Vector2 pixelDimensions = new Vector2(100f, 100f);
}
