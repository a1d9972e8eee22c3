/*
 * Runs a timed fishing minigame as a chain of coroutines. StartFishing plays the cast, then starts
 * AttackFish and keeps it in attack. AttackFish shows a fish shadow and ripples, then reveals the
 * catch button and line for a short window, raising Faild if the window runs out. BtnFish stops
 * that coroutine and runs GetFish, which shows a random fish and raises Clear. Both endings call
 * Reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Fishing : MonoBehaviour {
  public SpriteController get_fish;
  public GameObject fish_string;
  public GameObject fish_shadow;
  public TweenAlpha[] ripple;
  public GameObject btn_fish;
  public GameObject line;
  public TweenAlpha[] splash;

  [SerializeField]
  private UnityEvent Clear, Faild;
  /// <summary>
  /// Holds the running AttackFish enumerator so it can be stopped later; it is null before the
  /// first bite and after a button press.
  /// </summary>
  IEnumerator attack = null;

  /// <summary>
  /// Stopping attack first means its Faild branch can no longer fire while the catch plays.
  /// </summary>
  public void BtnFish() {
    if (attack != null) {
      StopCoroutine(attack);
    }
    attack = null;
    StartCoroutine(GetFish());
  }

  /// <summary>
  /// The bite starts only after the cast has finished, and any earlier AttackFish is stopped so
  /// that only one runs at a time.
  /// </summary>
  public IEnumerator StartFishing() {
    yield return StartCoroutine(FishingRelease());
    if (attack != null) {
      StopCoroutine(attack);
    }
    attack = null;
    attack = AttackFish();
    StartCoroutine(attack);
  }

  IEnumerator FishingRelease() {
    yield return new WaitForSeconds(0.5f);
    AudioController.Play("st06_rod");
    yield return new WaitForSeconds(1f);
    AudioController.Play("st06_push");
    fish_string.SetActive(true);
    ripple[0].PlayForward();
    yield return new WaitForSeconds(0.25f);
    ripple[1].PlayForward();
    yield return new WaitForSeconds(0.5f);
  }

  IEnumerator AttackFish() {
    // The random wait lengthens the third pause, so the button appears 3.5 s plus this value after
    // the shadow starts. For example, 1.2 gives 4.7 s.
    float wait_time = Random.Range(0.5f, 1.5f);

    fish_shadow.GetComponent<TweenAlpha>().PlayForward();
    fish_shadow.GetComponent<TweenPosition>().PlayForward();
    yield return new WaitForSeconds(1f);

    AudioController.Play("st06_push");
    ripple[0].ResetToBeginning();
    ripple[1].ResetToBeginning();
    ripple[0].PlayForward();
    yield return new WaitForSeconds(0.25f);
    ripple[1].PlayForward();
    yield return new WaitForSeconds(1f);

    AudioController.Play("st06_push");
    ripple[0].ResetToBeginning();
    ripple[1].ResetToBeginning();
    ripple[0].PlayForward();
    yield return new WaitForSeconds(0.25f);
    ripple[1].PlayForward();
    yield return new WaitForSeconds(1f + wait_time);

    AudioController.Play("st06_mark");
    btn_fish.SetActive(true);
    line.SetActive (true);
    ripple[0].ResetToBeginning();
    ripple[1].ResetToBeginning();
    ripple[0].PlayForward();
    yield return new WaitForSeconds(0.25f);
    ripple[1].PlayForward();
    // The player has 0.25 + 1.5 = 1.75 s after the button appears to press it.
    yield return new WaitForSeconds(1.5f);

    Faild.Invoke();
    Reset();
  }
  
  IEnumerator GetFish() {
    btn_fish.SetActive(false);
    line.SetActive (false);
    
    AudioController.Play("st06_splash");
    fish_shadow.GetComponent<TweenAlpha>().ResetToBeginning();
    fish_shadow.GetComponent<TweenPosition>().ResetToBeginning();

    splash[0].PlayForward();
    yield return new WaitForSeconds(1.5f);
    splash[0].PlayReverse();
    splash[1].PlayForward();
    yield return new WaitForSeconds(1.5f);
    
    AudioController.Play("st06_pull");
    splash[1].ResetToBeginning();
    fish_string.SetActive (false);
    splash[2].PlayForward();
    yield return new WaitForSeconds(1f);
    splash[2].PlayReverse();
    yield return new WaitForSeconds(1.5f);

    // The integer overload excludes the maximum, so with 3 sprites the index is 0, 1 or 2.
    int fish_num = Random.Range(0, get_fish.sprites.Count);
    AudioController.Play("st06_shine");
    get_fish.ChangeNum(fish_num);
    get_fish.gameObject.SetActive(true);
    yield return new WaitForSeconds(3f);
    // Reset runs before Clear, so listeners see the fish already hidden.
    Reset();
    Clear.Invoke();
  }

  /// <summary>
  /// Puts the shadow and ripple tweens back at their start and hides the fish, line, button and
  /// string, so that the next cast begins from the same state.
  /// </summary>
  void Reset() {
    get_fish.gameObject.SetActive(false);
    fish_shadow.GetComponent<TweenAlpha>().ResetToBeginning();
    fish_shadow.GetComponent<TweenPosition>().ResetToBeginning();
    ripple[0].ResetToBeginning();
    ripple[1].ResetToBeginning();
    line.SetActive (false);
    btn_fish.SetActive(false);
    line.SetActive(false);
    fish_string.SetActive (false);
  }
}
