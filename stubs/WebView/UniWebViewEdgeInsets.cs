// Stand-in for the UniWebView plugin's UniWebViewEdgeInsets, a web view's margins (no web view here); the game only holds a reference to one.
public class UniWebViewEdgeInsets
{
}
