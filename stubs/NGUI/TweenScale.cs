// Stand-in for NGUI's TweenScale (NGUI is not here).
using UnityEngine;

public class TweenScale : UITweener
{
    public Vector3 from = new Vector3(1f, 1f, 1f);
    public Vector3 to = new Vector3(1f, 1f, 1f);

    public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

    protected override void Apply(float factor) { value = Lerp(from, to, factor); }
}
