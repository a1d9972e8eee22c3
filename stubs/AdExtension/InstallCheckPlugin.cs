// Stand-in for the ad library's InstallCheckPlugin, which asks the device whether an app is installed (the ad library is not here).
using System.Collections.Generic;
using UnityEngine;

namespace AdExtension
{
    public class InstallCheckPlugin : MonoBehaviour
    {
        // Package names the host counts as installed; none by default.
        public static readonly HashSet<string> Installed = new HashSet<string>();

        public bool isInstalled(string package)
        {
            bool installed = !string.IsNullOrEmpty(package) && Installed.Contains(package);
            Debug.Log("ad: installed " + package + " " + installed);
            return installed;
        }
    }
}
