/*
 * Runs the ending screen on top of GameManager. Awake sets up the top and bottom UI fades, and
 * Start plays the title music. Start then waits for the fade-out on ui.top_fade, shows and fades
 * in the bottom UI, and sets ads_limiter. After that it starts ResultShow, which opens the review
 * panel and, three seconds later, the button frames and home button. ReviewClose hides the panel
 * and frames again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EndingManager : GameManager
{
    public GameObject result_obj = null;
    public GameObject btn_home = null;
    public GameObject result_review = null;
    /// <summary>
    /// Both ReviewClose and ResultShow use indices 0 and 1, so this array needs at least two
    /// elements.
    /// </summary>
    public GameObject[] btn_frame = null;

    private UI_Fade top_fade = null;//上部UIのUI_Fadeスクリプト
    private UI_Fade bottom_fade = null;//下部UIのUI_Fadeスクリプト


    protected override void Awake()
    {
        base.Awake();//GameManagerのAwake処理を実行

        //フェード処理に必要なコンポーネントを取得
        top_fade = ui.tool.top.obj.GetComponent<UI_Fade>();
        bottom_fade = ui.tool.bottom.obj.GetComponent<UI_Fade>();

        //フェード画像の初期設定
        top_fade.Init(0.0f);
        bottom_fade.Init(0.0f);
    }

    protected override IEnumerator Start()
    {
        AudioController.PlayMusic("title");

        //上部UIをフェードアウトさせる
        yield return StartCoroutine(ui.top_fade.FadeOut(2f, 1f));

        //下部UIを表示させてフェードインさせる
        bottom_fade.gameObject.SetActive(true);
        yield return StartCoroutine(bottom_fade.FadeIn(0.01f, 0f));

        //広告表示リミッターを開放
        ads_limiter = true;

        // This is started without yield, so Start finishes while the result sequence runs in its
        // own coroutine.
        StartCoroutine(ResultShow());
    }

    protected override void StageUpdate()
    {
        base.StageUpdate();
    }

    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        base.Gimmic(obj3d, obj2d);

        string objName3d = string.Empty;
        string objName2d = string.Empty;

        if (obj3d != null)
        {
            objName3d = obj3d.name;
        }
        if (obj2d != null)
        {
            objName2d = obj2d.name;
        }
    }

    public override void TapBtnAction()
    {
        base.TapBtnAction();
    }

    public override void BackBtnAction()
    {
        base.BackBtnAction();
    }

    public override void LocationEvent(int screen_num)
    {
        base.LocationEvent(screen_num);
    }

    public void ReviewClose()
    {
        AudioController.Play("btn_tap");
        // This leaves btn_home active, so the home button stays visible after the review panel is
        // closed.
        result_review.SetActive(false);
        btn_frame[0].SetActive(false);
        btn_frame[1].SetActive(false);
    }

    IEnumerator ResultShow()
    {
        result_review.SetActive(true);
        yield return new WaitForSeconds(3f);
        btn_frame[0].SetActive(true);
        btn_frame[1].SetActive(true);
        btn_home.SetActive(true);
    }

}
