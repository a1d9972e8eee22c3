/*
 * Holds the stage's UI panels; InitUI starts only those assigned, and leaves text, the fades and
 * text_dl as they are.
 */
using UnityEngine;
using EscapeSystem;

public class UIManager : MonoBehaviour {
    public UI_Toolbar tool;
    public UI_Menu menu;
    public UI_Joint joint;
    public UI_Hint hint;
    public UI_Clear clear;
    public UI_Text text;
    public UI_Character chara;

    public UI_Fade mid_fade;
    public UI_Fade top_fade;

    public HintTextDL text_dl;

    TextEvent text_event;

    public void InitUI () {
        if (tool != null) tool.Init ();
        if (clear != null) clear.Init ();
        if (menu != null) menu.Init ();
        if (joint != null) joint.Init ();
        if (chara != null) chara.Init ();
        if (hint != null) hint.Init ();
    }

    public void SetBlackScreen () {
        top_fade.tween.gameObject.SetActive (true);
        // Snaps the top fade to full alpha at once, covering the screen.
        top_fade.Init (1);
    }
}
