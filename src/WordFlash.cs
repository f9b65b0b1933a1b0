using UnityEngine;

/// <summary>
/// Makes its object flash for FlashTime seconds: its renderer's alpha, or else its children, go
/// off and on; then it is left shown as before and isBegin is false.
/// </summary>
public class WordFlash : MonoBehaviour
{
    public bool isBegin;
    // Must stay below the final wave's 5 s alarm, which waits for the flashing to end.
    public float FlashTime = 3;
    public float Interval = 0.25f;

    float endTime;
    float alpha;
    bool isOn;

    public void begin()
    {
        if (!isBegin && renderer != null)
        {
            alpha = renderer.material.color.a;
        }
        isBegin = true;
        endTime = Time.time + FlashTime;
        CancelInvoke("Flash");
        InvokeRepeating("Flash", Interval, Interval);
    }

    void Flash()
    {
        if (Time.time >= endTime)
        {
            CancelInvoke("Flash");
            Show(true);
            isBegin = false;
            return;
        }
        Show(!isOn);
    }

    void Show(bool on)
    {
        isOn = on;
        if (renderer != null)
        {
            Color c = renderer.material.color;
            renderer.material.color = new Color(c.r, c.g, c.b, on ? alpha : 0);
            return;
        }
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.active = on;
        }
    }
}
