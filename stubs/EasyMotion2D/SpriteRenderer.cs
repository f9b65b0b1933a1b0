// Sprite-animation plug-in stand-in: draws the animated sprite at a 2D scale.
using UnityEngine;

namespace EasyMotion2D
{
    public class SpriteRenderer : MonoBehaviour
    {
        public Vector2 localScale = new Vector2(1f, 1f);
    }
}
