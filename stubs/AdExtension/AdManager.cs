// Stand-in for the ad library's AdManager, banners and rectangles (the ad library is not here); global namespace, as the game names it without a using.
using System.Collections.Generic;
using UnityEngine;

public class AdManager : AdExtension.Singleton<AdManager>
{
    // What is shown now, by name, for the host's look and the tests.
    public static readonly HashSet<string> Banners = new HashSet<string>();
    public static readonly HashSet<string> Rectangles = new HashSet<string>();

    public void Init() { Debug.Log("ad: init"); }

    public void BannerShow(params string[] names)
    {
        foreach (string n in names) { Banners.Add(n); Debug.Log("ad: banner show " + n); }
    }

    public void BannerHide(params string[] names)
    {
        foreach (string n in names) { Banners.Remove(n); Debug.Log("ad: banner hide " + n); }
    }

    public void RectanShow(params string[] names)
    {
        foreach (string n in names) { Rectangles.Add(n); Debug.Log("ad: rectangle show " + n); }
    }

    public void RectangleHide(params string[] names)
    {
        foreach (string n in names) { Rectangles.Remove(n); Debug.Log("ad: rectangle hide " + n); }
    }
}
