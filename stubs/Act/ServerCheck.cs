// Stand-in for the maker's framework's ServerCheck, the server check scene's script (no server here).
using UnityEngine;

public class ServerCheck : MonoBehaviour
{
    public GameObject loading_label;
}
