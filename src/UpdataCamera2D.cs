/// <summary>
/// Sets the main camera's orthographic size once from the screen aspect; for example, 1280×720
/// gives 720/1280/0.6×240 = 225.
/// </summary>
public class UpdataCamera2D : UnityEngine.MonoBehaviour
{
    void Start()
    {
        float height = UnityEngine.Screen.height;
        float width = UnityEngine.Screen.width;
        UnityEngine.Camera.mainCamera.orthographicSize = (float)(height / width / 0.6 * 240.0);
    }


    void Update()
    {

    }
}
