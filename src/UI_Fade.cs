/*
 * Drives an alpha tween for a fade. Init snaps alpha to a value, FadeIn raises it to 1, and
 * FadeOut lowers it to 0, each over a duration in seconds. RequireComponent ensures a TweenAlpha
 * here, but tween is assigned separately.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent (typeof (TweenAlpha))]
public class UI_Fade : MonoBehaviour {

    public TweenAlpha tween;

    //フェードの初期化  alphaが「全面に出ていい不透明度」
    public void Init (float alpha = 0) {
        tween.from = 0;
        tween.to = alpha;
        // A 0.001-second tween makes the change effectively instant.
        tween.duration = 0.001f;
        tween.ResetToBeginning ();
        tween.PlayForward ();
    }

    //フェードインの処理
    public IEnumerator FadeIn (float duration = 1f, float alpha = 0) {
        if (tween.GetComponent<Collider2D> () != null) {
            // Any collider on the tween's object stays on from FadeIn until FadeOut ends.
            tween.GetComponent<Collider2D> ().enabled = true;
        }
        tween.from = alpha;
        tween.to = 1;
        tween.duration = duration;
        tween.ResetToBeginning ();
        tween.PlayForward ();
        yield return new WaitForSeconds (duration);
    }

    //フェードアウトの処理
    public IEnumerator FadeOut (float duration = 1f, float alpha = 1) {
        tween.from = alpha;
        tween.to = 0;
        tween.duration = duration;
        tween.ResetToBeginning ();
        tween.PlayForward ();
        yield return new WaitForSeconds (duration);

        if (tween.GetComponent<Collider2D> () != null) {
            tween.GetComponent<Collider2D> ().enabled = false;
        }
    }
}
