// Stand-in for NGUI's TweenPosition (NGUI is not here).
using UnityEngine;

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }

    protected override void Apply(float factor) { value = Lerp(from, to, factor); }
}
