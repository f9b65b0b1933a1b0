// UI plug-in stand-in: a sprite that plays named frame animations.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class PackedSprite : MonoBehaviour
{
    public string[] AnimNames;
    // Frame count of each animation in AnimNames.
    public int[] AnimFrames;
    float framerate = 15f;
    PackedSpriteAnim curAnim;
    float startTime;

    public void PlayAnim(int index)
    {
        if (AnimNames == null || AnimFrames == null || index < 0 || index >= AnimNames.Length || index >= AnimFrames.Length)
        {
            Debug.Log("PackedSprite " + name + ": no animation " + index);
            return;
        }
        curAnim = new PackedSpriteAnim();
        curAnim.name = AnimNames[index];
        curAnim.frameCount = AnimFrames[index];
        startTime = Time.time;
    }

    public void PlayAnim(string animName)
    {
        int index = AnimNames == null ? -1 : System.Array.IndexOf(AnimNames, animName);
        if (index < 0)
        {
            Debug.Log("PackedSprite " + name + ": no animation " + animName);
            return;
        }
        PlayAnim(index);
    }

    public void SetFramerate(float fps)
    {
        framerate = fps;
    }

    public PackedSpriteAnim GetCurAnim()
    {
        return curAnim;
    }

    // The length is worked out from the framerate now, so a SetFramerate after PlayAnim counts.
    public bool IsAnimating()
    {
        return curAnim != null && Time.time - startTime < curAnim.frameCount / framerate;
    }
}
