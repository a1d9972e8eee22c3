// Stand-in for NGUI's UISprite, an atlas sprite chosen by name (NGUI is not here).
public class UISprite : UIBasicSprite
{
    public string spriteName;

    // The atlas entry for spriteName: here only its name; null when no name is set.
    public UISpriteData GetAtlasSprite()
    {
        if (string.IsNullOrEmpty(spriteName)) return null;
        return new UISpriteData { name = spriteName };
    }
}

public class UISpriteData
{
    public string name;
}
