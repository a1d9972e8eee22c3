// Stand-in for NGUI's UILabel (NGUI is not here).
public class UILabel : UIWidget
{
    public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

    // Line height in pixels, used when the height follows the text.
    public int fontSize = 20;

    string mText = string.Empty;
    Overflow mOverflow = Overflow.ShrinkContent;

    public string text
    {
        get { return mText; }
        set { mText = value ?? string.Empty; Fit(); }
    }

    public Overflow overflowMethod
    {
        get { return mOverflow; }
        set { mOverflow = value; Fit(); }
    }

    // ResizeHeight: the height becomes the number of lines times the line height.
    void Fit()
    {
        if (mOverflow != Overflow.ResizeHeight) return;
        height = (mText.Split('\n').Length) * fontSize;
    }
}
