/*
 * Forwards mouse press, release, hold and exit on this object to UnityEvents set in the Inspector;
 * state_flg records whether the press began here.
 */
using UnityEngine;
using UnityEngine.Events;

public class UnityEventTrigger : MonoBehaviour
{
    [SerializeField] private UnityEvent On_Press;
    [SerializeField] private UnityEvent On_Release;
    [SerializeField] private UnityEvent On_Hold;
    [SerializeField] private UnityEvent On_Exit;

    bool state_flg;

    void OnMouseDown()
    {
        if (!state_flg)
        {
            state_flg = true;
        }
        On_Press.Invoke();
    }

    void OnMouseUp()
    {
        if (state_flg)
        {
            state_flg = false;
        }
        On_Release.Invoke();
    }

    /// <summary>
    /// Hold fires every frame the pointer stays over the object while pressed; leaving clears the
    /// flag, so Exit fires once and Hold stops.
    /// </summary>
    void OnMouseOver()
    {
        if (state_flg)
        {
            On_Hold.Invoke();
        }
    }

    void OnMouseExit()
    {
        if (state_flg)
        {
            state_flg = false;
            On_Exit.Invoke();
        }
    }
}
