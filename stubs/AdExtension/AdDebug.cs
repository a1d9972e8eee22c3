// Stand-in for the ad library's AdDebug logger (the ad library is not here).
using UnityEngine;

namespace AdExtension
{
    public static class AdDebug
    {
        public static void LogWarning(string message) { Debug.Log("ad: warning " + message); }
    }
}
