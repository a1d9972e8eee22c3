/*
 * Runs the stage select screen. Awake unlocks stage buttons from saved clear keys, Start may show
 * an interstitial ad and fades the screen in, and a stage button loads the matching scene.
 */
using System.Collections;
using UnityEngine;

public class SelectManager : GameManager
{
    public GameObject btn_home;
    public GameObject[] btn_stages;
    public GameObject[] btn_off;
    public GameObject[] clear_marks;

    #region [MonoBehaviour]
    protected override void Awake()
    {
        #region [SET INSTANCE]
        base.Awake();
        SelectInit();
        #endregion
    }

    protected override IEnumerator Start()
    {
        RandomSelectInst();
        AudioController.PlayMusic("opening");
        yield return StartCoroutine(ui.top_fade.FadeOut(2f, 1f));
    }
    #endregion
    #region [Button Behabiour]
    public void BtnStage(GameObject obj)
    {
        if (!btn.system_limiter)
        {
            AudioController.Play("btn_start");
            // The scene is named from the button, e.g. BtnStage3 gives Stage3.
            string tmp_num = obj.name.Replace("BtnStage", string.Empty);

            StartCoroutine(SceneMove("Stage" + tmp_num, ui.top_fade.FadeIn(2f, 0f)));

            // Every stage button's collider is disabled so that a second tap cannot start another
            // scene load.
            btn_home.GetComponent<Collider2D>().enabled = false;
            for (int i = 0; i < 7; i++)
            {
                btn_stages[i].GetComponent<Collider2D>().enabled = false;
            }
        }
    }
    #endregion
    #region [Method]
    public void RandomSelectInst()
    {
        //StageSelectのインタースティシャル広告管理
        int rate = PlayerPrefs.GetInt("stselect_showrate", 100);
        // Random.Range with ints excludes the top value, giving 1 to 99: a rate of 100 always
        // shows the ad, 0 never does, and 50 shows it on 49 of 99 draws.
        if (Random.Range(1, 100) < rate)
        {
            AdExtension.Singleton<AdInterstitial>.Instance.StageSelectAdShow();
        }
    }

    void SelectInit()
    {

        btn_stages[0].GetComponent<Collider2D>().enabled = true;
        btn_off[0].SetActive(false);

        for (int i = 0; i < 7; i++)
        {
            // A ClearStage key for stage i+1 shows its mark and unlocks the next stage; stage 1 is
            // always open.
            if (PlayerPrefs.HasKey("ClearStage" + (i + 1)) == true)
            {
                clear_marks[i].SetActive(true);

                // The last stage has no next button to unlock.
                if (i < 6)
                {
                    btn_stages[i + 1].GetComponent<Collider2D>().enabled = true;
                    btn_off[i + 1].SetActive(false);
                }
            }
        }
    }
    #endregion
}
