// Stand-in for NGUI's TweenRotation (NGUI is not here).
using UnityEngine;

public class TweenRotation : UITweener
{
    // Euler angles in degrees, moved straight from one to the other.
    public Vector3 from;
    public Vector3 to;

    public Vector3 value { get { return transform.localEulerAngles; } set { transform.localEulerAngles = value; } }

    protected override void Apply(float factor) { value = Lerp(from, to, factor); }
}
