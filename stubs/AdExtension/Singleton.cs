// Stand-in for the ad library's Singleton<T> base (the ad library is not here).
using UnityEngine;

namespace AdExtension
{
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T instance;

        // The scene's one T, found again once the cached one is destroyed; null when there is none.
        public static T Instance
        {
            get
            {
                if (instance == null) instance = Object.FindObjectOfType<T>();
                return instance;
            }
        }
    }
}
