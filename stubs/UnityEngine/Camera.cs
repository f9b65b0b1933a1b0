// Engine stand-in: an orthographic camera looking along +z.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// Unity's default is 5.
        /// </summary>
        public float orthographicSize = 240f;
        public Rect rect = new Rect(0, 0, 1, 1);

        /// <summary>
        /// Unity wants the MainCamera tag; this takes the first enabled camera on an active object,
        /// whatever its tag.
        /// </summary>
        public static Camera mainCamera
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                {
                    if (!go.destroyed && go.activeInHierarchy)
                    {
                        Camera c = go.GetComponent<Camera>();
                        if (c != null && c.enabled)
                        {
                            return c;
                        }
                    }
                }
                return null;
            }
        }

        // World units per screen pixel.
        float Scale()
        {
            return 2f * orthographicSize / Screen.height;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), Vector3.forward);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            float k = Scale();
            return new Vector3(c.x + (position.x - Screen.width / 2f) * k, c.y + (position.y - Screen.height / 2f) * k, c.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            float k = Scale();
            return new Vector3((position.x - c.x) / k + Screen.width / 2f, (position.y - c.y) / k + Screen.height / 2f, position.z - c.z);
        }
    }
}
