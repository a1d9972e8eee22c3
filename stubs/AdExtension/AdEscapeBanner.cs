// Stand-in for the ad library's AdEscapeBanner, the title screen's own-app banner (the ad library is not here); global namespace, as the game names it without a using.
using UnityEngine;

public class AdEscapeBanner : MonoBehaviour
{
    public bool IsShown;

    public void Init() { Debug.Log("ad: escape banner init"); }

    public void Show()
    {
        IsShown = true;
        Debug.Log("ad: escape banner show");
    }
}
