// Engine stand-in: one finger on the screen.
namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's Touch, it has no tapCount or deltaTime.
    /// </summary>
    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;

        public Touch(int fingerId, Vector2 position, Vector2 deltaPosition, TouchPhase phase)
        {
            this.fingerId = fingerId;
            this.position = position;
            this.deltaPosition = deltaPosition;
            this.phase = phase;
        }
    }
}
