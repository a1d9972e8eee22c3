/*
 * Runs a stage's fishing puzzle on top of GameManager. Gimmic routes taps on named scene objects
 * to pickups and item uses, and a ten-key input unlocks the fishing case. Unlocking consumes the
 * case and gives fishing item 01. Combining it with case 01, which TapBtnAction grants for the
 * get_case message, gives fishing item 02, and handing that to St05_Boy_01 runs ClearEvent. A
 * separate cage thread moves use_cage from 0 to 1 in UseCage and to 2 on the next back press,
 * which changes two boys' lines.
 */
using System.Collections;
using UnityEngine;

public class Manager05 : GameManager
{
    private UI_Fade top_fade;
    private UI_Fade bottom_fade;
    /// <summary>
    /// Both entries are hidden when the fishing case is taken, so at least two are needed.
    /// </summary>
    public GameObject[] sc04_fishing;

    public GameObject st05_cage;
    public GameObject st05_cage_dummy;
    /// <summary>
    /// first_move and first_move2 guard one-time texts on screens 4 and 0.
    /// </summary>
    int first_move = 0;
    /// <summary>
    /// 0 before the cage is given; 1 after UseCage until the next back press; then 2, with the
    /// dummy cage shown.
    /// </summary>
    int use_cage = 0;
    int first_move2 = 0;

    /// <summary>
    /// Ten-key component fed digits by BtnAction and cleared by FaildAction.
    /// </summary>
    public St05_Input_02 st05_input_02;

    /// <summary>
    /// Buttons indexed by the number passed to InputAction02. Each one needs a Collider and a
    /// SpriteRenderer.
    /// </summary>
    public GameObject[] st05_input_btns;

    protected override void Awake()
    {
        base.Awake();
        top_fade = ui.tool.top.obj.GetComponent<UI_Fade>();
        bottom_fade = ui.tool.bottom.obj.GetComponent<UI_Fade>();
        top_fade.Init(0.0f);
        bottom_fade.Init(0.0f);
    }

    protected override IEnumerator Start()
    {
        yield return StartCoroutine(base.Start());
        StageSound(start_location, 1.0f);
        yield return StartCoroutine(ui.top_fade.FadeOut(2.0f, 1.0f));
        top_fade.gameObject.SetActive(true);
        bottom_fade.gameObject.SetActive(true);
        StartCoroutine(top_fade.FadeIn(1.0f, 0.0f));
        yield return StartCoroutine(bottom_fade.FadeIn(1.0f, 0.0f));
        AdsBanner(true);
        ScreenActive(true);
        UpscreenShow("TextUp", "upscreen");
        TextShow("Intro", 0);
    }

    protected override void StageUpdate()
    {
        base.StageUpdate();
    }

    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        base.Gimmic(obj3d, obj2d);
        string name = string.Empty;
        string name_2d = string.Empty;
        if (obj3d != null)
        {
            name = obj3d.name;
            switch (name)
            {
                case "St05_Boy_01":
                    UseFishing02();
                    break;
                case "St05_Boy_02":
                    // Once the cage is placed, Boy 02 and Boy 03 switch to their after-cage lines.
                    if (use_cage == 2)
                    {
                        UpscreenShow("TextUp", "upscreen");
                        TextShow("Stage", 10);
                    }
                    else
                    {
                        UpscreenShow("TextUp", "upscreen");
                        TextShow("Stage", 0);
                    }
                    break;
                case "St05_Boy_03":
                    if (use_cage == 2)
                    {
                        UpscreenShow("TextUp", "upscreen");
                        TextShow("Stage", 4);
                    }
                    else
                    {
                        UseCage();
                    }
                    break;
                case "St05_Cage":
                    GetCage();
                    break;
                case "Sc04_Fishing":
                    GetFishingCase();
                    break;
                case "Up_Fishing_01":
                    // Up_Fishing_01 and Up_Case_01 are two ways to combine the same pair of items;
                    // both end in GetFishing02.
                    UseCase();
                    break;
                case "Up_Case_01":
                    UseFishing01();
                    break;
                case "St05_Puzzle":
                    TextClose();
                    break;
                case "St05_Input_02":
                    TextClose();
                    break;
                case "St05_Light":
                    TextShow("Stage", 8);
                    break;
                default:
                    break;
            }
        }
        if (obj2d != null)
        {
            name_2d = obj2d.name;
            switch (name_2d)
            {
                default:
                    break;
            }
        }
    }

    public override void TapBtnAction()
    {
        base.TapBtnAction();
        switch (ui.text.text_gimmic)
        {
            case "get_case":
                ItemGet("item_case_01", true);
                UpscreenChange("item_case_01");
                break;
            default:
                break;
        }
    }

    public override void BackBtnAction()
    {
        base.BackBtnAction();
        // clear_flg 1 comes from ClearEvent. Setting it to 2 keeps StageClear to a single call.
        if (clear_flg == 1)
        {
            clear_flg = 2;
            StartCoroutine(StageClear());
        }
        // The dummy cage appears only after the Event_01 text from UseCage is closed.
        if (use_cage == 1)
        {
            st05_cage_dummy.SetActive(true);
            use_cage = 2;
        }
    }

    public override void LocationEvent(int screen_num)
    {
        base.LocationEvent(screen_num);
        switch (screen_num)
        {
            case 0:
                if(first_move2 == 0)
                {
                    first_move2 = 1;
                    UpscreenShow("TextUp", "upscreen");
                    TextShow("Stage", 14);
                }
                break;
            case 4:
                if(first_move == 0)
                {
                    first_move = 1;
                    UpscreenShow("TextUp", "upscreen");
                    TextShow("Stage", 0);
                }
                break;
            default:
                break;
        }
    }

    public void GetFishingCase()
    {
        // Hides both fishing objects in the scene and gives the locked case.
        sc04_fishing[0].SetActive(false);
        sc04_fishing[1].SetActive(false);
        ItemGet("item_fishingcase_01", true);
        UpscreenClose();
        UpscreenShow("item_fishingcase_01", "item");
        TextShow("Item", 0);
    }

    public void GetCage()
    {
        st05_cage.SetActive(false);
        ItemGet("item_cage_01", true);
        UpscreenClose();
        UpscreenShow("item_cage_01", "item");
        TextShow("Item", 2);
    }

    public void GetFishing()
    {
        // Called after unlocking: the case is consumed and fishing item 01 is given.
        ItemUse("item_fishingcase_01");
        ItemGet("item_fishing_01", true);
        UpscreenClose();
        UpscreenShow("item_fishing_01", "item");
        TextShow("Item", 4);
    }

    public void GetFishing02()
    {
        ItemGet("item_fishing_02", true);
        UpscreenClose();
        UpscreenShow("item_fishing_02", "item");
        TextShow("Item", 6);
    }

    public void UseCage()
    {
        if (item.item_state.Contains("item_cage_01"))
        {
            use_cage = 1;
            ItemUse("item_cage_01");
            UpscreenShow("TextUp", "upscreen");
            TextShow("Event_01", 0);
        }
        else
        {
            UpscreenShow("TextUp", "upscreen");
            TextShow("Stage", 2);
        }
    }

    public void UseFishing01()
    {
        // Needs fishing item 01 and does nothing without it. It consumes case 01 and fishing item
        // 01 and gives fishing item 02.
        if (item.item_state.Contains("item_fishing_01"))
        {
            ItemUse("item_case_01");
            ItemUse("item_fishing_01");
            GetFishing02();
        }
    }

    public void UseCase()
    {
        // Same result as UseFishing01, but gated on case 01 instead, with the Stage 4 text when
        // the case is missing.
        if (item.item_state.Contains("item_case_01"))
        {
            ItemUse("item_case_01");
            ItemUse("item_fishing_01");
            GetFishing02();
        }
        else
        {
            TextShow("Stage", 4);
        }
    }

    public void UseFishing02()
    {
        // Fishing item 02 finishes the stage. Holding only item 01 gives a hint, and holding
        // neither shows the Target text.
        if (item.item_state.Contains("item_fishing_02"))
        {
            ItemUse("item_fishing_02");
            StartCoroutine(ClearEvent());
        }
        else if (item.item_state.Contains("item_fishing_01"))
        {
            UpscreenShow("TextUp", "upscreen");
            TextShow("Stage", 12);
        }
        else
        {
            UpscreenShow("TextUp", "upscreen");
            TextShow("Target", 0);
        }
    }


    public void InputAction02(int num)
    {
        // Entry points for the ten-key UI: a key press, a correct code and a wrong code.
        StartCoroutine(BtnAction(num));
    }

    public void InputClear02()
    {
        StartCoroutine(OpenLockFishingCase());
    }

    public void InputFaild02()
    {
        StartCoroutine(FaildAction());
    }

    public void PuzzleClear()
    {
        TextShow("Stage", 6);
    }

    IEnumerator BtnAction(int num)
    {
        // Disables every button collider, lights the pressed key for 0.1 seconds, re-enables the
        // colliders and only then forwards the digit, so no second key registers during the flash.
        AudioController.Play("input_01");
        for (int i = 0; i < st05_input_btns.Length; i++)
        {
            st05_input_btns[i].GetComponent<Collider>().enabled = false;
        }
        st05_input_btns[num].GetComponent<SpriteRenderer>().enabled = true;
        yield return new WaitForSeconds(0.1f);
        st05_input_btns[num].GetComponent<SpriteRenderer>().enabled = false;
        for (int i = 0; i < st05_input_btns.Length; i++)
        {
            st05_input_btns[i].GetComponent<Collider>().enabled = true;
        }
        st05_input_02.TenkeyInput(num);
    }

    IEnumerator FaildAction()
    {
        // Holds event mode for 1 second before clearing the entered digits and showing Common 4.
        EventMode(true);
        yield return new WaitForSeconds(1.0f);
        EventMode(false);
        st05_input_02.TenkeyReset();
        TextShow("Common", 4);
    }

    IEnumerator OpenLockFishingCase()
    {
        // Plays the unlock and zipper sounds 0.5 seconds apart, then holds event mode for 1 second
        // before GetFishing.
        AudioController.Play("unlock_01");
        yield return new WaitForSeconds(0.5f);
        AudioController.Play("st05_zipper");
        EventMode(true);
        yield return new WaitForSeconds(1.0f);
        EventMode(false);
        GetFishing();
    }

    IEnumerator ClearEvent()
    {
        // Locks both limiters, sets clear_flg to 1 and hides the move arrows. Both bars fade out
        // over 1.5 seconds, then the bottom bar snaps back in 0.01 seconds and its limiter is
        // freed before the Clear text appears.
        btn.top_limiter = true;
        btn.bottom_limiter = true;
        clear_flg = 1;
        screen.sc01_move.SetActive(false);
        screen.sc05_move.SetActive(false);
        screen.sc02_move.SetActive(false);
        screen.sc03_move.SetActive(false);
        ScreenActive(false);
        StartCoroutine(top_fade.FadeOut(1.5f, 1.0f));
        yield return StartCoroutine(bottom_fade.FadeOut(1.5f, 1.0f));
        yield return StartCoroutine(bottom_fade.FadeIn(0.01f, 0.0f));
        btn.bottom_limiter = false;
        UpscreenShow("TextUp", "upscreen");
        TextShow("Clear", 0);
    }
}
