// Stand-in for NGUI's UIInput, a text field shown in a label (NGUI is not here).
using UnityEngine;

public class UIInput : MonoBehaviour
{
    // The label that shows the value; when unset, the UILabel on this object.
    public UILabel label;
    // What the label shows while the value is empty: the label's text when the input first starts.
    public string defaultText { get; set; }

    string mValue = string.Empty;
    bool started;

    void Awake() { Begin(); }

    void Begin()
    {
        if (started) return;
        started = true;
        if (label == null) label = GetComponent<UILabel>();
        if (defaultText == null) defaultText = label != null ? label.text : string.Empty;
    }

    // Setting a new value shows it in the label (the default text when empty).
    public string value
    {
        get { return mValue; }
        set
        {
            Begin();
            value = value ?? string.Empty;
            if (value == mValue) return;
            mValue = value;
            if (label != null) label.text = mValue.Length > 0 ? mValue : defaultText;
        }
    }
}
