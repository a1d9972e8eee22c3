/*
 * Holds references to the top and bottom toolbars and to the move and action button sets, and
 * switches them on and off as the game changes mode. ToolderSetting places the two bars by setting
 * NGUI anchor offsets from Act.ActData values and the saved use_terminal setting, with a separate
 * layout for the stage select scene. RePosition overrides that placement with a fixed layout.
 * ChangeBtnMove decides which arrows a screen shows from the screen number and the current stage
 * number on the GameManager singleton.
 */
using UnityEngine;

public class UI_Toolbar : MonoBehaviour
{
    #region [Struct]
    /// <summary>
    /// Serializable so each group of references can be filled in the Inspector.
    /// </summary>
    [System.Serializable]
    public struct TopToolbar
    {
        public GameObject obj;
        public GameObject menu;
        public GameObject hint;
        public GameObject location_frame;
        public UILabel location_label;
        public UI_SpriteController location_text;
    }

    [System.Serializable]
    public struct BottomToolbar
    {
        public GameObject obj;
        public GameObject text_frame;
        public GameObject chara_frame;
    }

    [System.Serializable]
    public struct BtnMove
    {
        public GameObject obj;
        public GameObject btn_left;
        public GameObject btn_right;
        public GameObject btn_center;
    }

    [System.Serializable]
    public struct BtnAction
    {
        public GameObject obj;
        public GameObject btn_tap;
        public GameObject btn_back;
        public GameObject btn_close;
    }
    #endregion

    public GameObject obj;
    public TopToolbar top;
    public BottomToolbar bottom;
    public BtnMove move;
    public BtnAction action;

    #region [Method]
    /// <summary>
    /// Places the bars first, then hides every bar, both button sets and the text frame so a scene
    /// starts with nothing shown.
    /// </summary>
    public void Init()
    {
        ToolderSetting();
        top.obj.SetActive(false);
        bottom.obj.SetActive(false);
        move.obj.SetActive(false);
        action.obj.SetActive(false);
        bottom.text_frame.SetActive(false);
    }

    public void ToolderSetting()
    {
        int tool_top = Act.ActData.GetInt("tool_top");
        int tool_bottom = Act.ActData.GetInt("tool_bottom");

        UI2DSprite toptool = top.obj.GetComponent<UI2DSprite>();
        UI2DSprite bottomtool = bottom.obj.GetComponent<UI2DSprite>();

        //StageSelect
        if (SingletonMonoBehaviour<GameManager>.Instance.stage_num == -1)
        {
            toptool.topAnchor.absolute = 0;
            toptool.bottomAnchor.absolute = -192;

            bottomtool.topAnchor.absolute = 320;
            bottomtool.bottomAnchor.absolute = 0;
        }

        // A missing use_terminal key counts as smartphone, so this branch then runs too and
        // overrides the stage select values. e.g. tool_top 40 and tool_bottom 30 give a top bar
        // from -40 to -232 and a bottom bar from 350 to 30.
        if (PlayerPrefs.GetString("use_terminal", "smartphone") == "smartphone")
        {
            toptool.topAnchor.absolute = -1 * tool_top;
            toptool.bottomAnchor.absolute = -192 + -1 * tool_top;

            bottomtool.topAnchor.absolute = 320 + tool_bottom;
            bottomtool.bottomAnchor.absolute = tool_bottom;
        }
        else if (PlayerPrefs.GetString("use_terminal", "smartphone") == "and_tablet")
        {
            toptool.topAnchor.absolute = -1 * tool_top;
            toptool.bottomAnchor.absolute = -192 + -1 * tool_top;

            bottomtool.topAnchor.absolute = 320 + tool_bottom;
            bottomtool.bottomAnchor.absolute = tool_bottom;
        }
        else if (PlayerPrefs.GetString("use_terminal", "smartphone") == "ios_tablet")
        {
            // iOS tablets only move the bottom bar; the top bar keeps the anchors it already had.
            int tool_bottom_ipad = Act.ActData.GetInt("tool_bottom_ipad");

            bottomtool.topAnchor.absolute = 320 + tool_bottom_ipad;
            bottomtool.bottomAnchor.absolute = tool_bottom_ipad;
        }
    }

    public void ChangeBtnMode(string mode)
    {
        // The two button sets are exclusive; an unknown mode leaves both as they were.
        if (mode == "action")
        {
            move.obj.SetActive(false);
            action.obj.SetActive(true);
        }
        else if (mode == "move")
        {
            move.obj.SetActive(true);
            action.obj.SetActive(false);
        }
    }

    public void ChangeBtnAction(string btn_name)
    {
        // All three are hidden first, so at most one is shown and an unknown name leaves none.
        action.btn_tap.SetActive(false);
        action.btn_back.SetActive(false);
        action.btn_close.SetActive(false);

        if (btn_name == "tap")
        {
            action.btn_tap.SetActive(true);
        }
        else if (btn_name == "back")
        {
            action.btn_back.SetActive(true);
        }
        else if (btn_name == "close")
        {
            action.btn_close.SetActive(true);
        }
    }

    public void ChangeBtnMove(int screen_num)
    {
        move.btn_left.SetActive(false);
        move.btn_right.SetActive(false);
        move.btn_center.SetActive(false);

        // Arrows depend on progress: e.g. with stage_num 2, screen 3 shows only the centre button
        // because its left arrow needs a stage above 3. Screen 8 or any unlisted number shows
        // nothing.
        switch (screen_num)
        {
            case 0:
                if (SingletonMonoBehaviour<GameManager>.Instance.stage_num > 1)
                {
                    move.btn_right.SetActive(true);
                }
                break;
            case 1:
                if (SingletonMonoBehaviour<GameManager>.Instance.stage_num > 1)
                {
                    move.btn_right.SetActive(true);
                }
                break;
            case 2:
                if (SingletonMonoBehaviour<GameManager>.Instance.stage_num > 1)
                {
                    move.btn_left.SetActive(true);
                }
                break;
            case 3:
                if (SingletonMonoBehaviour<GameManager>.Instance.stage_num > 3)
                {
                    move.btn_left.SetActive(true);
                }
                move.btn_center.SetActive(true);
                break;
            case 4:
                move.btn_center.SetActive(true);
                break;
            case 5:
                if (SingletonMonoBehaviour<GameManager>.Instance.stage_num > 3)
                {
                    move.btn_right.SetActive(true);
                }
                break;
            case 6:
                if (SingletonMonoBehaviour<GameManager>.Instance.stage_num > 6)
                {
                    move.btn_right.SetActive(true);
                }
                move.btn_center.SetActive(true);
                break;
            case 7:
                move.btn_center.SetActive(true);
                break;
            case 8:
                break;
            default:
                break;
        }
    }

    public void ChangeLocationText(int num)
    {
        // num indexes the location sprites list of the UI_SpriteController.
        top.location_text.ChangeNum(num);
    }

    public void RePosition()
    {
        UI2DSprite toolbar = top.obj.GetComponent<UI2DSprite>();
        UI2DSprite toolbar_bottom = bottom.obj.GetComponent<UI2DSprite>();

        // Fixed 256-unit bars that ignore the terminal offsets applied by ToolderSetting.
        toolbar.topAnchor.absolute = 0;
        toolbar.bottomAnchor.absolute = -256;

        toolbar_bottom.topAnchor.absolute = 256;
        toolbar_bottom.bottomAnchor.absolute = 0;
    }
    #endregion
}
