/*
 * Passes UI button presses on to the scene's GameManager, usually after playing a sound. The three
 * limiter flags each block one group of buttons. A handler returns before doing anything while its
 * group's flag is set, so gameplay code can lock the top bar, the bottom bar or the scene buttons
 * on their own, or all three through AllBtnLimiter.
 */
using UnityEngine;

/// <summary>
/// ボタンの処理。上段(メニュー・ヒント)はtop_limiter、下段(タップ・戻る・移動・アイテム)は
/// bottom_limiter、シーン移動とクリアのボタンはsystem_limiterが立っている間は何もしない。
/// </summary>
public class BtnManager : MonoBehaviour
{
    public bool top_limiter;
    public bool bottom_limiter;
    public bool system_limiter;

    /// <summary>
    /// The GameManager is looked up on each use, not stored, so after a scene load the singleton
    /// finds the new scene's instance.
    /// </summary>
    GameManager gm
    {
        get { return SingletonMonoBehaviour<GameManager>.Instance; }
    }

    /// <summary>
    /// All three groups are set together: true blocks every handler below, false opens them all.
    /// </summary>
    public void AllBtnLimiter(bool limit)
    {
        top_limiter = limit;
        bottom_limiter = limit;
        system_limiter = limit;
    }

    #region [Top]
    public void BtnMenu()
    {
        if (top_limiter) return;
        AudioController.Play("btn_tap");
        gm.MenuShow();
    }

    public void BtnMenuClose()
    {
        if (top_limiter) return;
        AudioController.Play("btn_close");
        gm.MenuClose();
    }

    public void BtnHint()
    {
        if (top_limiter) return;
        AudioController.Play("btn_tap");
        gm.HintMenuShow();
    }

    public void BtnHintClose()
    {
        if (top_limiter) return;
        AudioController.Play("btn_close");
        gm.HintMenuClose();
    }

    public void BtnHintTab(int tab_num)
    {
        if (top_limiter) return;
        AudioController.Play("btn_tap");
        gm.HintTabChange(tab_num);
    }
    #endregion

    #region [Bottom]
    //"left" "right" "center"
    public void BtnMove(string move)
    {
        if (bottom_limiter) return;
        AudioController.Play("btn_move");
        gm.LocationMove(move);
    }

    /// <summary>
    /// No sound here, unlike the other bottom buttons; the text is advanced first, then
    /// TapBtnAction runs.
    /// </summary>
    public void BtnTap()
    {
        if (bottom_limiter) return;
        gm.TextChange();
        gm.TapBtnAction();
    }

    // テキスト表示中はテキストを閉じ、無ければ拡大画面を一つ戻る。
    public void BtnBack()
    {
        if (bottom_limiter) return;
        AudioController.Play("btn_close");
        if (gm.ui.tool.bottom.text_frame.activeSelf)
        {
            gm.BackBtnAction();
        }
        else
        {
            gm.UpscreenBack();
        }
    }

    /// <summary>
    /// box_num is passed to ItemSelect unchanged; no sound plays here.
    /// </summary>
    public void BtnItem(int box_num)
    {
        if (bottom_limiter) return;
        gm.ItemSelect(box_num);
    }
    #endregion

    #region [System]
    // クリア画面のボタン。ShowJointが解除するまで押せない。
    public void BtnClear()
    {
        if (system_limiter) return;
        // The flag is set before the coroutine starts, so repeated taps stop at the check above
        // until ShowJoint clears it.
        system_limiter = true;
        AudioController.Play("btn_tap");
        gm.StartCoroutine(gm.ShowJoint());
    }

    //"Title" "Select" "Next" "Retry" "Start"
    public void BtnScene(string scene_name)
    {
        if (system_limiter) return;
        AudioController.Play("btn_tap");
        gm.StartCoroutine(gm.SceneMove(scene_name, gm.ui.top_fade.FadeIn()));
    }
    #endregion
}
