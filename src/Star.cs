using UnityEngine;

/// <summary>
/// The results screen's stars: state 0 lit, 1 unlit.
/// </summary>
public class Star : MonoBehaviour
{
    public UIStateToggleBtn[] Stars;
    public float Interval = 0.4f;

    int target;
    int lit;

    public void SetStarNum(int n)
    {
        for (int i = 0; i < Stars.Length; i++)
        {
            Stars[i].SetState(i < n ? 0 : 1);
        }
    }

    // Lights n stars one by one, each with a sound.
    public void JustPlayStar(int n)
    {
        CancelInvoke("NextStar");
        target = n;
        lit = 0;
        SetStarNum(0);
        InvokeRepeating("NextStar", Interval, Interval);
    }

    void NextStar()
    {
        lit++;
        SetStarNum(lit);
        MusicManager.Instance.PlaySpe("Star");
        if (lit >= target)
        {
            CancelInvoke("NextStar");
        }
    }
}
