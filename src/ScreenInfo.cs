/// <summary>
/// Screen size in points (dp), as FacebookMobileAds measures it.
/// </summary>
public class ScreenInfo
{
    public int width;
    public int height;

    public ScreenInfo(int width, int height)
    {
        this.width = width;
        this.height = height;
    }

    public override string ToString()
    {
        return width + " x " + height;
    }
}
