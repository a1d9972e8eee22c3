// Stand-in for NGUI's TweenColor (NGUI is not here).
using UnityEngine;

public class TweenColor : UITweener
{
    public Color from = new Color(1f, 1f, 1f, 1f);
    public Color to = new Color(1f, 1f, 1f, 1f);

    // The colour of the widget on this object, else of its SpriteRenderer.
    public Color value
    {
        get
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) return w.color;
            SpriteRenderer sr = GetComponent<SpriteRenderer>();
            return sr != null ? sr.color : new Color(1f, 1f, 1f, 1f);
        }
        set
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) { w.color = value; return; }
            SpriteRenderer sr = GetComponent<SpriteRenderer>();
            if (sr != null) sr.color = value;
        }
    }

    protected override void Apply(float factor) { value = Lerp(from, to, factor); }
}
