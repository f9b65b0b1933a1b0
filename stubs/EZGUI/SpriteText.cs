// UI plug-in stand-in: a line of text on the screen.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class SpriteText : MonoBehaviour
{
    public string Text = "";
}
