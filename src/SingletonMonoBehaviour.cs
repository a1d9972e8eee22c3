using UnityEngine;

/// <summary>
/// シーンに一つだけあるTを返す。シーン読み込みで破棄されたら次の呼び出しで探し直す。
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            // A destroyed instance compares equal to null, so the next scene's one is found.
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    Debug.LogError(typeof(T) + " is nothing");
                }
            }
            return instance;
        }
    }
}
