/// <summary>
/// Each frame, while isWhirl is set, turns the object Speed degrees per second about Vector3.back
/// when Direction is true and about Vector3.forward otherwise; for example, Speed 90 gives a
/// quarter turn per second.
/// </summary>
public class Whirl : UnityEngine.MonoBehaviour {
    public bool Direction;
    public bool isWhirl;
    public int Speed;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        thisWhirl();
    }

    void thisWhirl()
    {
        if (isWhirl)
        {
            if (Direction)
            {
                transform.Rotate(UnityEngine.Vector3.back, UnityEngine.Time.deltaTime * Speed);
            }
            else
            {
                transform.Rotate(UnityEngine.Vector3.forward, UnityEngine.Time.deltaTime * Speed);
            }
        }
    }
}
