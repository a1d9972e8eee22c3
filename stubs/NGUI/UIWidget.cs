// Stand-in for NGUI's UIWidget and its anchors (NGUI is not here).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    // One edge's anchor: the share of the target's span and the pixels added to it.
    public class AnchorPoint
    {
        public float relative;
        public int absolute;
        public AnchorPoint(float relative) { this.relative = relative; }
    }

    public Color color = new Color(1f, 1f, 1f, 1f);
    public int width = 100;
    public int height = 100;
    public Pivot pivot = Pivot.Center;
    public AnchorPoint leftAnchor = new AnchorPoint(0f);
    public AnchorPoint rightAnchor = new AnchorPoint(1f);
    public AnchorPoint bottomAnchor = new AnchorPoint(0f);
    public AnchorPoint topAnchor = new AnchorPoint(1f);

    public Vector2 localSize { get { return new Vector2(width, height); } }

    // Whole pixels for the position.
    public virtual void MakePixelPerfect()
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3((float)System.Math.Round(p.x), (float)System.Math.Round(p.y), (float)System.Math.Round(p.z));
    }

    // Fits a box collider on this object to the widget's size.
    public void ResizeCollider()
    {
        BoxCollider2D box2d = GetComponent<BoxCollider2D>();
        if (box2d != null) box2d.size = new Vector2(width, height);
        BoxCollider box = GetComponent<BoxCollider>();
        if (box != null) box.size = new Vector3(width, height, box.size.z);
    }
}
