/*
 * Runs a three-tab hint panel in which tab 0 can always be read. The other tabs stay behind a
 * movie window until a PlayerPrefs flag for the current stage, keyed "Hint" plus GameManager's
 * stage_num, reads "unlock". Init resets that flag and subscribes to the static AdInterstitial
 * movie event. A finished or closed movie, or an unavailable one, leads to AnswerActive, which
 * stores the flag and reveals the view of the active tab. HintLabelMolding re-fits a label and
 * resets its scroll view after short waits.
 */
using UnityEngine;
using Act;
using AdExtension;

public class UI_Hint : MonoBehaviour
{
    public GameObject obj;
    public GameObject hint_frame;
    public GameObject[] hint_view;
    public GameObject[] hint_tab;
    public UILabel[] hint_label;
    public GameObject movie_window;

    /// <summary>
    /// One flag per tab index 0 to 2, set the first time a tab's view is shown, so the relayout
    /// coroutine starts only once per tab for this component. A tab_num above 2 would throw an
    /// index error here.
    /// </summary>
    public bool[] OnceMolding = new bool[3];

    //__________________________________________________________________________________________________
    public void Init()
    {
        // HINTフラグ初期化
        ResetHintFlag();

        AdInterstitial.Instance.MovieDispose();
        // Removed first, so a second Init keeps one handler.
        AdInterstitial.OnMovieEvent -= MovieAdsEvents;
        AdInterstitial.OnMovieEvent += MovieAdsEvents;   
    }

    //__________________________________________________________________________________________________
    // The event is static: a destroyed panel must not keep receiving it.
    void OnDestroy()
    {
        AdInterstitial.OnMovieEvent -= MovieAdsEvents;
    }

    //__________________________________________________________________________________________________
    public void SetHintText(string hint_text, string answer_text, string hint_text2)
    {   
        // Label 0 gets hint_text, label 1 gets hint_text2 and label 2 gets answer_text, so the
        // answer sits in the third tab. Each label is paired with the scroll view at the same
        // index.
        hint_label[0].text = hint_text;
        hint_label[0].overflowMethod = UILabel.Overflow.ResizeHeight;
        hint_label[0].ResizeCollider();
        hint_view[0].GetComponent<UIScrollView>().ResetPosition();

        hint_label[1].text = hint_text2;
        hint_label[1].overflowMethod = UILabel.Overflow.ResizeHeight;
        hint_label[1].ResizeCollider();
        hint_view[1].GetComponent<UIScrollView>().ResetPosition();

        hint_label[2].text = answer_text;
        hint_label[2].overflowMethod = UILabel.Overflow.ResizeHeight;
        hint_label[2].ResizeCollider();
        hint_view[2].GetComponent<UIScrollView>().ResetPosition();
    }

    //__________________________________________________________________________________________________
    public void TabChange(int tab_num)
    {
        // hint_view must have at least as many entries as hint_tab, because both are indexed by i.
        for( int i = 0; i < hint_tab.Length; i++)
        {
            hint_tab[i].SetActive(false);
            hint_view[i].SetActive(false);
        }
        hint_tab[tab_num].SetActive(true);

        movie_window.SetActive(false);

        // Tab 0 skips the lock check. For the other tabs the flag is read again on each call, so
        // once AnswerActive stores "unlock" for this stage they open directly. The default "lock"
        // applies when no key exists.
        if(tab_num == 0 || PlayerPrefs.GetString("Hint" + SingletonMonoBehaviour<GameManager>.Instance.stage_num, "lock") == "unlock")
        {
            hint_view[tab_num].SetActive(true);
            if (OnceMolding[tab_num] == false)
            {
                OnceMolding[tab_num] = true;
                StartCoroutine(HintLabelMolding());
            }
        }else
        {
            movie_window.SetActive(true);
        }
    }

    //__________________________________________________________________________________________________
    public void HintAds()
    {
        // When no movie is available, the answer is unlocked at once. Otherwise the movie is
        // requested and the unlock arrives through MovieAdsEvents. When hint_mode is non-zero,
        // AnswerActive also runs straight away instead of waiting for the event.
        if(AdInterstitial.IsMovie == true) {
            if (ActData.GetInt("hint_mode") == 0) {
                MovieAds();
            } else {
                MovieAds();
                AnswerActive();
            }
        } else {
            AnswerActive();
        }
    }

    //__________________________________________________________________________________________________
    public void HintAdsCansel()
    {
        // Returns to tab 0, which needs no unlock, and TabChange hides the movie window again.
        movie_window.SetActive(false);
        TabChange(0);
    }

    //__________________________________________________________________________________________________
    public System.Collections.IEnumerator HintLabelMolding() {
        // Only the first active tab, checked in the order 0, 1, 2, is re-fitted. The second 0.01 s
        // wait comes between the collider resize and the scroll-view reset.
        yield return new WaitForSeconds(0.01f);
        if (hint_tab[0].activeSelf == true) {
            hint_label[0].overflowMethod = UILabel.Overflow.ResizeHeight;
            hint_label[0].ResizeCollider();
            yield return new WaitForSeconds(0.01f);
            hint_view[0].GetComponent<UIScrollView>().ResetPosition();
        } else if (hint_tab[1].activeSelf == true) {
            hint_label[1].overflowMethod = UILabel.Overflow.ResizeHeight;
            hint_label[1].ResizeCollider();
            yield return new WaitForSeconds(0.01f);
            hint_view[1].GetComponent<UIScrollView>().ResetPosition();
        } else if (hint_tab[2].activeSelf == true) {
            hint_label[2].overflowMethod = UILabel.Overflow.ResizeHeight;
            hint_label[2].ResizeCollider();
            yield return new WaitForSeconds(0.01f);
            hint_view[2].GetComponent<UIScrollView>().ResetPosition();
        }
    }

    //__________________________________________________________________________________________________
    private void MovieAds(){
        // With no ad instance this method does nothing. IsExclusion is raised only after MovieShow
        // has been called.
        if(AdInterstitial.Instance != null){
            if(AdInterstitial.IsMovie == true){
                AdInterstitial.Instance.MovieShow();
                AdInterstitial.IsExclusion = true;
            } else {
                AnswerActive();
            }
        }
    }

    //__________________________________________________________________________________________________
    private void MovieAdsEvents(string movietype, AdExtension.MovieState state, object log) {
        // A finished movie and a closed movie both unlock the hint, so closing the movie early
        // still reveals the answer. Other states are ignored.
        if (state == MovieState.FINISH) {
            AnswerActive();
        } else if (state == MovieState.CLOSE) {
            AnswerActive();
        }
    }

    //__________________________________________________________________________________________________
    private void AnswerActive()
    {
        // Stored per stage number, so later TabChange calls for this stage skip the movie window.
        PlayerPrefs.SetString("Hint" + SingletonMonoBehaviour<GameManager>.Instance.stage_num, "unlock");

        for (int i = 0; i < hint_tab.Length; i++)
        {
            hint_view[i].SetActive(false);
        }

        movie_window.SetActive(false);

        // Re-shows the view of whichever gated tab, 1 or 2, is currently active.
        if (hint_tab[1].activeSelf == true)
        {
            hint_view[1].SetActive(true);
        }else if (hint_tab[2].activeSelf == true)
        {
            hint_view[2].SetActive(true);
        }

        StartCoroutine(HintLabelMolding());
    }

    //__________________________________________________________________________________________________
    private void ResetHintFlag()
    {
        for (int i = 0; i < 8; i++)
        {
            PlayerPrefs.SetString("Hint" + SingletonMonoBehaviour<GameManager>.Instance.stage_num, "lock");
        }
    }
}
