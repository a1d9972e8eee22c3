// Stand-in for Unity's Camera, Screen, SpriteRenderer and Sprite (nothing is drawn; screen x,y is world x,y).
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // The enabled camera on an active object named "Main Camera", else the first enabled one.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (GameObject go in Engine.Live())
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c == null || !c.isActiveAndEnabled) continue;
                    if (go.name == "Main Camera") return c;
                    if (first == null) first = c;
                }
                return first;
            }
        }

        public Ray ScreenPointToRay(Vector3 position) { return new Ray(new Vector3(position.x, position.y, transform.position.z), new Vector3(0, 0, 1)); }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
    }

    public static class Screen
    {
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
    }

    // Art is not here: a sprite is a name.
    public sealed class Sprite : Object
    {
        Sprite() { }
        public static Sprite Create(string name) { return new Sprite { name = name }; }
    }
}
