// Stand-in for NGUI's UICamera, the camera that draws and takes input for the UI (NGUI is not here).
using UnityEngine;

public class UICamera : MonoBehaviour
{
    // The camera of the scene's UICamera, else Camera.main.
    public static Camera mainCamera
    {
        get
        {
            UICamera ui = Object.FindObjectOfType<UICamera>();
            Camera cam = ui != null ? ui.GetComponent<Camera>() : null;
            return cam != null ? cam : Camera.main;
        }
    }
}
