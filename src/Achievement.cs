using UnityEngine;

/// <summary>
/// Achievements by id, each unlocked once and kept in PlayerPrefs ("Ach" + id). The callers' own ids:
/// 11 sniper win all headshots, 13 ten losses, 14 medkit under 40 HP, 15 ten reloads, 23 fifty
/// grenades. The ids judged here: 1..3 hit rate, 4..6 a win with one gun type, 7..9 kill totals.
/// </summary>
public class Achievement
{
    // A won level's hit rate, counted from 10 shots.
    public static void JudgeHit(int fire, int hit)
    {
        if (fire < 10)
        {
            return;
        }
        float rate = (float)hit / fire;
        if (rate >= 0.6f)
        {
            JudgeAch(1);
        }
        if (rate >= 0.8f)
        {
            JudgeAch(2);
        }
        if (hit >= fire)
        {
            JudgeAch(3);
        }
    }

    // A level won with only the gun of this type (0 pistol, 1 rifle, 2 sniper).
    public static void JudgeOnceGun(int gunType)
    {
        JudgeAch(4 + gunType);
    }

    public static void JudgeAchKillMon(int kills)
    {
        if (kills >= 100)
        {
            JudgeAch(7);
        }
        if (kills >= 500)
        {
            JudgeAch(8);
        }
        if (kills >= 1000)
        {
            JudgeAch(9);
        }
    }

    public static void JudgeAch(int id)
    {
        if (PlayerPrefs.GetInt("Ach" + id, 0) == 1)
        {
            return;
        }
        PlayerPrefs.SetInt("Ach" + id, 1);
        PlayerPrefs.Save();
        Debug.Log("Achievement " + id + " unlocked");
    }
}
