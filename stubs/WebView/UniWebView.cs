// Stand-in for the UniWebView plugin's web view (no web view here); the game only holds a reference to one.
using UnityEngine;

public class UniWebView : MonoBehaviour
{
}
