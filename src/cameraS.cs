/// <summary>
/// Each frame, puts this camera 46 units above gunGob and 1 unit nearer in z, and shifts its
/// viewport rect so it follows gunGob within a DefaultWidth×DefaultHeight screen, keeping the rect
/// size.
/// </summary>
public class cameraS : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject gunGob;
    void Start()
    {
        this.GetComponent<cameraS>().enabled = true;
    }


    void Update()
    {
        UnityEngine.Rect rec = this.GetComponent<UnityEngine.Camera>().rect;

        // Example: with gunGob at x 0 and a rect width of 0.2, x = (0 + W/2 − 0.1W)/W = 0.4, which
        // centres the viewport horizontally.
        this.GetComponent<UnityEngine.Camera>().rect = new UnityEngine.Rect((gunGob.transform.position.x + (GameGlobalInfor.DefaultWidth / 2.0f) - GameGlobalInfor.DefaultWidth * rec.width / 2.0f) / GameGlobalInfor.DefaultWidth,
                                                         (gunGob.transform.position.y + (GameGlobalInfor.DefaultHeight / 2.0f) - GameGlobalInfor.DefaultHeight * rec.height / 2.0f + 46.0f) / GameGlobalInfor.DefaultHeight, rec.width, rec.height);
        this.transform.position = new UnityEngine.Vector3(gunGob.transform.position.x, gunGob.transform.position.y + 46.0f, gunGob.transform.position.z - 1.0f);
    }
}
