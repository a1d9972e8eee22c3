/*
 * Drives the stage-clear overlay. Init makes the base and the clear button transparent, ClearShow
 * fades them in one after the other, and ClearHide_A fades the button out and hides the overlay.
 * StageSave records the clear in PlayerPrefs, and ServerSend logs it to a server. Both use
 * GameManager's stage number.
 */
using System.Collections;
using UnityEngine;

public class UI_Clear : MonoBehaviour {

    public GameObject obj;

    public GameObject bases;

    public GameObject btn_clear;

    public void Init () {
        Color clear_black = new Color (0, 0, 0, 0);
        Color clear_white = new Color (1, 1, 1, 0);
        UI2DSprite tw = bases.GetComponent<UI2DSprite> ();
        UI2DSprite tw1 = btn_clear.GetComponent<UI2DSprite> ();
        tw.color = clear_black;
        tw1.color = clear_white;
    }

    //クリア表示アニメーション
    public IEnumerator ClearShow (float time = -1) {

        TweenAlpha clear_base = bases.GetComponent<TweenAlpha> ();
        TweenAlpha clear_tween = btn_clear.GetComponent<TweenAlpha> ();

        obj.SetActive (true);
        clear_base.PlayForward ();
        yield return new WaitForSeconds (clear_base.duration);
        AudioController.Play ("stage_clear");
        clear_tween.PlayForward ();
        yield return new WaitForSeconds (clear_base.duration);
        // The button collider is enabled only after both fades, so it can't be pressed
        // mid-animation.
        btn_clear.GetComponent<Collider2D> ().enabled = true;
    }

    //フェードの値をファイルから取ってくるように変更
    public IEnumerator ClearHide_A (float time = -1) {
        //ファイルに保存されているフェードの持続時間最小値と最大値を取る。
        float min = PlayerPrefs.GetFloat ("fade_min", 1.4f);
        float max = PlayerPrefs.GetFloat ("fade_max", 2f);
        // 「SS」の非表示にかかる時間をランダムで捻り出す。
        if (time == -1) {
            time = Random.Range (min, max);
            btn_clear.GetComponent<TweenAlpha> ().duration = time;
        } else {
            btn_clear.GetComponent<TweenAlpha> ().duration = time;
        }
        btn_clear.GetComponent<TweenAlpha> ().from = 1f;
        btn_clear.GetComponent<TweenAlpha> ().to = 0;
        btn_clear.GetComponent<TweenAlpha> ().ResetToBeginning ();
        btn_clear.GetComponent<TweenAlpha> ().PlayForward ();
        yield return new WaitForSeconds (time);
        obj.SetActive (false);
    }

    public void StageSave () {
        // For stage 3 this writes "ClearStage3" = "Clear" and LastStage = 3.
        PlayerPrefs.SetString ("ClearStage" + SingletonMonoBehaviour<GameManager>.Instance.stage_num, "Clear");
        PlayerPrefs.SetInt ("LastStage", SingletonMonoBehaviour<GameManager>.Instance.stage_num);
    }

    public IEnumerator ServerSend () {

        var clearstage = new ActTransmission.PostData ("clearstage", SingletonMonoBehaviour<GameManager>.Instance.stage_num);

        yield return StartCoroutine (ActTransmission.DataTransmission.LogToServer (clearstage));

        // Waits one more frame after the log coroutine finishes.
        yield return null;
    }

}
