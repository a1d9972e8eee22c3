// Stand-in for NGUI's TweenAlpha (NGUI is not here).
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    // The alpha of the widget on this object, else of its SpriteRenderer's colour.
    public float value
    {
        get
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) return w.color.a;
            SpriteRenderer sr = GetComponent<SpriteRenderer>();
            return sr != null ? sr.color.a : 1f;
        }
        set
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) { Color c = w.color; w.color = new Color(c.r, c.g, c.b, value); return; }
            SpriteRenderer sr = GetComponent<SpriteRenderer>();
            if (sr != null) { Color c = sr.color; sr.color = new Color(c.r, c.g, c.b, value); }
        }
    }

    protected override void Apply(float factor) { value = Lerp(from, to, factor); }
}
