// Stand-in for NGUI's UITweener, the base of its tweens (NGUI is not here).
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop }

    public Style style = Style.Once;
    public float duration = 1f;

    float mFactor;
    int mDirection = 1;

    // 1 while playing forward, -1 while playing in reverse.
    public int direction { get { return mDirection; } }

    public void PlayForward() { mDirection = 1; enabled = true; }
    public void PlayReverse() { mDirection = -1; enabled = true; }

    // Back to where the current direction starts, and that value applied.
    public void ResetToBeginning()
    {
        mFactor = mDirection > 0 ? 0f : 1f;
        Apply(mFactor);
    }

    // Each frame after the coroutines: move by deltaTime / duration, apply, and at the end stop
    // (Once: disabled) or start over (Loop).
    void LateUpdate()
    {
        mFactor += mDirection * (duration > 0f ? Time.deltaTime / duration : 1f);
        if (style == Style.Loop)
        {
            mFactor -= (float)System.Math.Floor(mFactor);
            Apply(mFactor);
        }
        else if (mDirection > 0 ? mFactor >= 1f : mFactor <= 0f)
        {
            mFactor = Clamp01(mFactor);
            Apply(mFactor);
            enabled = false;
        }
        else
        {
            Apply(mFactor);
        }
    }

    protected abstract void Apply(float factor);

    static float Clamp01(float f) { return f < 0f ? 0f : f > 1f ? 1f : f; }
    protected static float Lerp(float a, float b, float t) { return a + (b - a) * t; }
    protected static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return new Vector3(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t), Lerp(a.z, b.z, t)); }
    protected static Color Lerp(Color a, Color b, float t) { return new Color(Lerp(a.r, b.r, t), Lerp(a.g, b.g, t), Lerp(a.b, b.b, t), Lerp(a.a, b.a, t)); }
}
