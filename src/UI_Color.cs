/*
 * Tweens obj's sprite from its starting color to change_color and back. Init must run first,
 * caching the components and that starting color.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_Color : MonoBehaviour {
    public GameObject obj;

    public UI2DSprite sprite { get; set; }
    public TweenColor tween { get; set; }
    public Collider2D col2d { get; set; }

    Color origin_color;
    public Color change_color;

    public void Init () {
        sprite = obj.GetComponent<UI2DSprite> ();
        tween = obj.GetComponent<TweenColor> ();
        col2d = obj.GetComponent<Collider2D> ();
        origin_color = sprite.color;
    }
    public IEnumerator ColorChange (float time) {
        // The collider is on only while the tween plays for the given seconds.
        col2d.enabled = true;
        tween.from = origin_color;
        tween.to = change_color;
        tween.duration = time;
        tween.ResetToBeginning ();
        tween.PlayForward ();
        yield return new WaitForSeconds (time);
        col2d.enabled = false;
    }

    public IEnumerator ColorReturn (float time) {
        col2d.enabled = true;
        // Same tween in reverse, ending on the color recorded in Init.
        tween.from = change_color;
        tween.to = origin_color;
        tween.duration = time;
        tween.ResetToBeginning ();
        tween.PlayForward ();
        yield return new WaitForSeconds (time);
        col2d.enabled = false;
    }
}
