/*
 * Runs the opening scene as a chain of screens advanced by the back button. Start plays the
 * opening music, sets the fades and shows the first text. Each BackBtnAction then moves intro_flg
 * one step from 0 to 4, triggering a fade, a location change or the boy tween; the text for each
 * step arrives through LocationEvent or the coroutines. Reaching screen 3 sets clear_flg to 1, so
 * the next back press leaves for Stage01. The kenta_show gimmic read in TapBtnAction shows the
 * character partway through the text.
 */
using System.Collections;
using UnityEngine;

public class OpeningManager : GameManager
{
    #region [Set private instance]
    private UI_Fade top_fade;
    private UI_Fade bottom_fade;
    #endregion
    #region [Prefab]
    public TweenAlpha opening_boy_03;
    public GameObject opening_kenta;
    public GameObject[] opening_kenta_face;
    #endregion
    #region [SET INSTANCE]
    protected override void Awake()
    {
        base.Awake();
        top_fade = ui.tool.top.obj.GetComponent<UI_Fade>();
        bottom_fade = ui.tool.bottom.obj.GetComponent<UI_Fade>();
        #region [Set fade early]
        top_fade.Init(0);
        bottom_fade.Init(0);
        #endregion
    }
    #endregion
    #region [MonoBehaviour]
    protected override IEnumerator Start()
    {
        yield return StartCoroutine(base.Start());
        AudioController.PlayMusic("opening");
        yield return StartCoroutine(ui.mid_fade.FadeIn(0.01f, 0));
        yield return StartCoroutine(ui.top_fade.FadeOut(1f, 1f));

        // The bottom bar is switched on before its fade runs.
        bottom_fade.gameObject.SetActive(true);
        yield return StartCoroutine(bottom_fade.FadeIn(0.01f, 0));

        ads_limiter = true;

        //schedule
        ScreenActive(true);
        UpscreenShow("TextUp", "soundoff");
        TextShow("Opening_01", 0);
    }
    #endregion
    #region [Event]
    protected override void StageUpdate()
    {
        base.StageUpdate();
    }

    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        base.Gimmic(obj3d, obj2d);
    }
    #endregion
    #region [Button Behaviour]
    public override void TapBtnAction()
    {
        base.TapBtnAction();

        #region [btn_gimmic]
        switch (ui.text.text_gimmic)
        {
            // Gimmic name set by a text tag without brackets; shows the character with its first
            // face.
            case "kenta_show":
                opening_kenta.SetActive(true);
                opening_kenta_face[0].SetActive(true);
                break;

            default:
                break;
        }
        #endregion
    }

    public override void BackBtnAction()
    {
        base.BackBtnAction();

        #region [btn_schedule]
        // The else-if chain moves exactly one step per press: 0 runs the mid fade, 1 goes to
        // screen 2, 2 fades the boy, 3 goes to screen 3; at 4 no branch matches.
        if (intro_flg == 0)
        {
            intro_flg = 1;
            StageSound(1, 1);
            StartCoroutine(MidFadeOut());
        }
        else if (intro_flg == 1)
        {
            intro_flg = 2;
            opening_kenta.SetActive(false);
            StartCoroutine(LocationFade(2, 0.6f));
        }
        else if (intro_flg == 2)
        {
            intro_flg = 3;
            StartCoroutine(BoysFadeOut());
        }
        else if (intro_flg == 3)
        {
            intro_flg = 4;
            StartCoroutine(LocationFade(3, 0.6f));
        }
        // Checked separately from the chain. clear_flg only becomes 1 in LocationEvent for screen
        // 3, after step 3, so the press after that leaves the scene; setting 2 first stops repeat
        // presses from loading the scene twice.
        if (clear_flg == 1)
        {
            clear_flg = 2;
            MoveStage01();
        }
        #endregion
    }
    #endregion
    #region [EVENT]
    public override void LocationEvent(int screen_num)
    {
        base.LocationEvent(screen_num);

        switch (screen_num)
        {
            case 2:
                UpscreenShow("TextUp", "upscreen");
                TextShow("Opening_03", 0);
                break;
            case 3:
                clear_flg = 1;
                opening_kenta.SetActive(true);
                UpscreenShow("TextUp", "upscreen");
                TextShow("Opening_03", 6);
                break;
            default:
                break;
        }
    }

	IEnumerator MidFadeOut()
    {
        yield return StartCoroutine(ui.mid_fade.FadeOut(1.5f, 1f));
        UpscreenShow("TextUp", "upscreen");
        TextShow("Opening_02", 0);
    }

    IEnumerator BoysFadeOut()
    {
        // Event mode is held for the 1.5 second tween, then released before the next text shows.
        EventMode(true);
        opening_boy_03.PlayForward();
        yield return new WaitForSeconds(1.5f);
        EventMode(false);
        UpscreenShow("TextUp", "upscreen");
        TextShow("Opening_03", 4);
    }
    #endregion
    #region [Method]
    void MoveStage01()
    {
        AudioController.StopMusic(1f);
        UpscreenClose();
        ScreenActive(false);
        ui.tool.bottom.obj.SetActive(false);
        // The interface is closed and hidden first, then the top fade-in is handed to SceneMove
        // for Stage01.
        StartCoroutine(SceneMove("Stage01", ui.top_fade.FadeIn(2f, 0f)));
    }
    #endregion
}
