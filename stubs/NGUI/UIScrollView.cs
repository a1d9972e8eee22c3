// Stand-in for NGUI's UIScrollView (NGUI is not here).
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    Vector3 startPosition;
    bool started;

    void Awake() { Begin(); }

    void Begin()
    {
        if (started) return;
        started = true;
        startPosition = transform.localPosition;
    }

    // Scrolls back to the start: the view returns to the place it had when it first started.
    public void ResetPosition()
    {
        Begin();
        transform.localPosition = startPosition;
    }
}
