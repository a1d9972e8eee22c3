// Stand-in for the unity-webview plugin's WebViewObject (no web view here): it records and prints, and loads nothing.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    // What the host and tests read.
    public string Url;
    public bool Visible;
    public int MarginLeft, MarginTop, MarginRight, MarginBottom;

    Action<string> callback;

    public void Init(Action<string> cb = null, bool transparent = false, string ua = "", Action<string> err = null, Action<string> ld = null, bool enableWKWebView = false)
    {
        callback = cb;
        Debug.Log("webview: init");
    }

    public void SetVisibility(bool visible)
    {
        Visible = visible;
        Debug.Log("webview: " + (visible ? "show" : "hide"));
    }

    public void SetMargins(int left, int top, int right, int bottom)
    {
        MarginLeft = left; MarginTop = top; MarginRight = right; MarginBottom = bottom;
        Debug.Log("webview: margins " + left + " " + top + " " + right + " " + bottom);
    }

    public void LoadURLWithData(string url)
    {
        Url = url;
        Debug.Log("webview: load " + url);
    }
}
