// UI plug-in stand-in: one named animation of a PackedSprite.
public class PackedSpriteAnim
{
    public string name;
    public int frameCount;

    public int GetFrameCount()
    {
        return frameCount;
    }
}
