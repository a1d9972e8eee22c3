/*
 * Runs another puzzle stage on GameManager with the same start fade and tap routing. A print item
 * chain leads to the water: getting the first print, giving it to St03_Boy_02, getting the second
 * print through a text gimmick, solving the toggle input and the keyboard, then handing the second
 * print over. That makes the water appear. Tapping the water and then St03_Boy_01 sets clear_flg,
 * and each later close of text in BackBtnAction moves it to ClearEvent and then StageClear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Manager03 : GameManager
{
    UI_Fade top_fade;
    UI_Fade bottom_fade;

    public GameObject[] st03_print;
    public GameObject st03_print_answer;
    public GameObject st03_kenta_01;
    public GameObject sc01_water;
    public GameObject st03_board;
    public TweenAlpha st03_board_text;

    /// <summary>
    /// Stage flags starting at zero; handlers set them to 1 and later branches depend on them.
    /// </summary>
    int print_flg;
    int hakase_flg;
    int use_print;
    int use_print_02;
    int water_flg;
    int print_clear;

    public St03_Input st03_input;
    public GameObject[] st03_input_btns;

    IEnumerator invoke_check;

    public GameObject st03_keyboard_obj;

    /// <summary>
    /// base.Awake has to run before the fade components are read from ui.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        top_fade = ui.tool.top.obj.GetComponent<UI_Fade>();
        bottom_fade = ui.tool.bottom.obj.GetComponent<UI_Fade>();

        top_fade.Init(0);
        bottom_fade.Init(0);
    }

    /// <summary>
    /// Same order as the other stages: base start, sound, a two-second ui fade, then both bars fade
    /// in over one second. Only then do the banner, screens and intro text come on.
    /// </summary>
    protected override IEnumerator Start()
    {
        yield return StartCoroutine(base.Start());

        //フェードインとBGM再生
        StageSound(start_location, 1);
        yield return StartCoroutine(ui.top_fade.FadeOut(2));

        //最初に暗く
        top_fade.gameObject.SetActive(true);
        bottom_fade.gameObject.SetActive(true);

        //明暗切り替え
        StartCoroutine(top_fade.FadeIn(1));
        yield return StartCoroutine(bottom_fade.FadeIn(1));

        AdsBanner(true);
        ScreenActive(true);

        UpscreenShow("TextUp", "upscreen");
        TextShow("Intro", 0);
    }

    protected override void StageUpdate()
    {
        base.StageUpdate();
    }

    /// <summary>
    /// Calls base.Gimmic and then acts on the tapped 3D object's name; unlisted names and all 2D
    /// taps do nothing.
    /// </summary>
    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        base.Gimmic(obj3d, obj2d);

        string Name;

        if (obj3d != null)
        {
            Name = obj3d.name;
            switch (Name)
            {
                // St03_Boy_01 finishes the stage only after the water has been tapped. It sets
                // clear_flg 1 so that closing the Clear text starts ClearEvent.
                case "St03_Boy_01":

                    if (water_flg == 1) { clear_flg = 1;
                        UpscreenShow("TextUp", "upscreen");
                        TextShow("Clear", 0);
                    }

                    else
                    {
                        UpscreenShow("TextUp", "upscreen");
                        TextShow("Target", 0);
                    }
                    break;
                case "St03_Boy_02":
                    // St03_Boy_02 checks in order: first talk, second print already handed over,
                    // first print already handed over (try the second print), else try the first
                    // print.
                    if (hakase_flg == 0)
                    {
                        hakase_flg = 1;
                        UpscreenShow("TextUp", "upscreen");
                        TextShow("Event_01", 0);
                    }
                    else if (use_print_02 == 1)
                    {
                        UpscreenShow("TextUp", "upscreen");
                        TextShow("Stage", 8);
                    }

                    else if (use_print == 1) { UsePrint02(); }

                    else { UsePrint(); }
                    break;

                case "St03_Print":
                    GetPrint();
                    break;

                // The first water tap sets water_flg and shows Stage 10; later taps show Stage 12.
                case "Sc01_Water":
                    if (water_flg == 0)
                    {
                        water_flg = 1;
                        TextShow("Stage", 10);
                    }
                    else {TextShow("Stage", 12); }
                    break;

                // Event mode stays on while the keyboard is open; PrintAnswer or KeyboardFaild01
                // turn it off.
                case "ShowKeyboard":
                    EventMode(true);
                    AudioController.Play("upscreen");
                    st03_keyboard_obj.SetActive(true);
                    break;

                case "St03_Input_01":
                    TextClose();
                    break;

                case "St03_Input_02":
                    TextClose();
                    break;

                default:
                    break;
            }
        }

        if (obj2d != null)
        {
            Name = obj2d.name;
            switch (Name)
            {

                default:
                    break;
            }
        }
    }

    /// <summary>
    /// The get_print_02 gimmick gives the second print when its text is tapped; other keys do
    /// nothing here.
    /// </summary>
    public override void TapBtnAction()
    {
        base.TapBtnAction();

        switch (ui.text.text_gimmic)
        {
            case "get_print_02"://─────────────────────────テキストギミック[プリント取得]

                GetPrint_02();
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// The first close starts the intro. clear_flg 1 starts ClearEvent, which sets it to 2; the
    /// close after that hides the move objects, sets 3 and runs StageClear, so neither step
    /// repeats.
    /// </summary>
    public override void BackBtnAction()
    {
        base.BackBtnAction();

        if (intro_flg == 0)
        {
            intro_flg = 1;
            StartCoroutine(IntroEvent());
        }

        if (clear_flg == 1)
        {

            StartCoroutine(ClearEvent());
        }

        else if (clear_flg == 2)
        {
            screen.sc01_move.SetActive(false);
            screen.sc05_move.SetActive(false);
            screen.sc02_move.SetActive(false);
            screen.sc03_move.SetActive(false);

            clear_flg = 3;
            StartCoroutine(StageClear());
        }
    }

    /// <summary>
    /// The first arrival on screen 2 shows Stage 0 once, controlled by print_flg.
    /// </summary>
    public override void LocationEvent(int screen_num)
    {
        base.LocationEvent(screen_num);

        switch (screen_num)
        {
            case 2:
                if (print_flg == 0)
                {
                    print_flg = 1;
                    UpscreenShow("TextUp", "upscreen");
                    TextShow("Stage", 0);
                }
                break;


        }
    }

    /// <summary>
    /// Hides both print objects and gives the first print item.
    /// </summary>
    public void GetPrint()
    {
        st03_print[0].SetActive(false);
        st03_print[1].SetActive(false);

        ItemGet("item_print_01", true);

        UpscreenClose();
        UpscreenShow("item_print_01", "item");
        TextShow("Item", 0);
    }

    public void GetPrint_02()
    {
        ItemGet("item_print_02", true);
        UpscreenChange("item_print_02");
    }

    /// <summary>
    /// Handing over the first print sets use_print and uses up the item; without it Stage 2 is
    /// shown.
    /// </summary>
    public void UsePrint()
    {
        if (item.item_state.Contains("item_print_01")) { use_print = 1; ItemUse("item_print_01"); UpscreenShow("TextUp", "upscreen"); TextShow("Event_02", 0); }

        else { UpscreenShow("TextUp", "upscreen"); TextShow("Stage", 2); }
    }

    /// <summary>
    /// Needs all three: the second print held, the answer object visible (set by PrintAnswer) and
    /// print_clear (set by Print01Clear). Then sc01_water appears and use_print_02 is set. Holding
    /// the print without the rest gives Stage 4, and not holding it gives Stage 6.
    /// </summary>
    public void UsePrint02()
    {
        if (item.item_state.Contains("item_print_02") && st03_print_answer.activeSelf && print_clear == 1)
        { use_print_02 = 1; sc01_water.SetActive(true); ItemUse("item_print_02"); UpscreenShow("TextUp", "upscreen"); TextShow("Event_03", 0); }

        else if (item.item_state.Contains("item_print_02"))
        {
            UpscreenShow("TextUp", "upscreen");
            TextShow("Stage", 4);
        }

        else { UpscreenShow("TextUp", "upscreen"); TextShow("Stage", 6); }
    }

    /// <summary>
    /// Each press toggles one input and restarts the 0.5-second check timer. For example, presses
    /// at 0 s and 0.3 s stop the first timer, so ToggleCheck runs once, at 0.8 s. The button
    /// limiters stay on until InputClear01 or InputFaild01 turns them off.
    /// </summary>
    public void InputAction01(int num)
    {
        AudioController.Play("input_02");

        if (invoke_check != null) { StopCoroutine(invoke_check); }
        invoke_check = null;

        invoke_check = CheckInvoke();
        btn.top_limiter = true;
        btn.bottom_limiter = true;

        st03_input.ToggleInput(num);
        StartCoroutine(invoke_check);
    }

    /// <summary>
    /// Success turns the limiters off and starts Print01Clear, which sets print_clear.
    /// </summary>
    public void InputClear01()
    {
        btn.top_limiter = false;
        btn.bottom_limiter = false;
        StartCoroutine(Print01Clear());
    }

    public void InputFaild01()
    {
        btn.top_limiter = false;
        btn.bottom_limiter = false;
    }

    IEnumerator CheckInvoke()
    {
        yield return new WaitForSeconds(0.5f);
        st03_input.ToggleCheck();
    }

    /// <summary>
    /// Keyboard success writes the answer through PrintAnswer; failure hides the keyboard, ends
    /// event mode and shows Common 4.
    /// </summary>
    public void KeyboardClear01()
    {
        StartCoroutine(PrintAnswer());
    }

    public void KeyboardFaild01()
    {
        st03_keyboard_obj.SetActive(false);
        EventMode(false);
        TextShow("Common", 4);
    }

    /// <summary>
    /// print_clear is set before the wait, so it holds even while the one-second event mode runs.
    /// </summary>
    IEnumerator Print01Clear()
    {
        print_clear = 1;

        EventMode(true);
        yield return new WaitForSeconds(1);
        EventMode(false);

        TextShow("Stage", 14);
    }

    /// <summary>
    /// Gives the board item in parallel 1.1 seconds in, waits for LocationFade(1, 1), then hides
    /// st03_kenta_01 and shows Intro 8.
    /// </summary>
    IEnumerator IntroEvent()
    {
        StartCoroutine(GetInvokeBoard());

        yield return StartCoroutine(LocationFade(1, 1));
        st03_kenta_01.SetActive(false);

        UpscreenShow("TextUp", "upscreen");
        TextShow("Intro", 8);
    }

    IEnumerator GetInvokeBoard()
    {
        yield return new WaitForSeconds(1.1f);
        ItemGet("item_board_01", false);
    }

    /// <summary>
    /// Shows the answer on the print, closes the keyboard and, after two seconds, ends the event
    /// mode that ShowKeyboard started.
    /// </summary>
    IEnumerator PrintAnswer()
    {
        AudioController.Play("st03_write");
        st03_keyboard_obj.SetActive(false);
        st03_print_answer.SetActive(true);

        yield return new WaitForSeconds(2);

        EventMode(false);
        UpscreenClose();
        UpscreenShow("TextUp", "upscreen");
        TextShow("Common", 6);
    }

    /// <summary>
    /// Sets clear_flg 2 at once, so the next close of text in BackBtnAction runs StageClear. With
    /// the buttons locked, it shows the board, fades both bars out over 1.5 s and shows the water
    /// view. After 0.5 s it plays the board text tween, then waits 2 s. It fades the bottom bar
    /// back in, frees only the bottom limiter and shows Clear 6.
    /// </summary>
    IEnumerator ClearEvent()
    {
        //ボタン押せなくする
        btn.top_limiter = true;
        btn.bottom_limiter = true;
        clear_flg = 2;

        screen.sc01_move.SetActive(false);
        screen.sc05_move.SetActive(false);
        screen.sc02_move.SetActive(false);
        screen.sc03_move.SetActive(false);

        st03_board.SetActive(true);

        ScreenActive(false);

        //終了前フェードアウト
        StartCoroutine(top_fade.FadeOut(1.5f));
        yield return StartCoroutine(bottom_fade.FadeOut(1.5f));

        UpscreenClose();
        UpscreenShow("Sc01_Water", "upscreen");

        yield return new WaitForSeconds(0.5f);

        // The tween is played forward without a reset here.
        st03_board_text.PlayForward();
        AudioController.Play("st03_write");
        yield return new WaitForSeconds(2);

        //フェードイン
        yield return StartCoroutine(bottom_fade.FadeIn(0.01f));

        //ボタン押せる
        btn.bottom_limiter = false;

        UpscreenClose();
        UpscreenShow("TextUp", "upscreen");
        TextShow("Clear", 6);
    }
}
