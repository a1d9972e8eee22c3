/*
 * Runs one stage's puzzle flow on top of GameManager. Taps on named scene objects arrive in Gimmic
 * and are routed by name to item pickups, item uses and messages, while TapBtnAction and
 * BackBtnAction react after a message is dismissed. Integer flags on the instance carry progress
 * between these callbacks; for example, UseAirPlane records the thrown plane in fly_airplane and
 * the next BackBtnAction starts StartFly with it. Paper cut from the note is folded into one of
 * three planes through the plane-select dialog and CraftAirPlane, and a solved keyboard question
 * lets the second plane be traded for a fourth. Flying the fourth plane runs ClearEvent, and the
 * following back press calls StageClear.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Manager04 : GameManager
{

    /// <summary>
    /// Fade components of the top and bottom tool bars, fetched in Awake and driven by Start and
    /// ClearEvent.
    /// </summary>
    private UI_Fade top_fade;
    private UI_Fade bottom_fade;
    public TweenAlpha st04_paper;
    public GameObject st04_scissors;
    public GameObject st04_card;
    public GameObject st04_plane_select;
    /// <summary>
    /// Plane objects animated by FlyPlane. Flights 1 to 3 use entries 0 and 1, and flight 4 uses
    /// entries 0 and 2, so at least three entries are needed.
    /// </summary>
    public GameObject[] st04_fly_plane;
    public SpriteController st04_up_hint;
    public SpriteController st04_up_card;
    /// <summary>
    /// Which plane the next CraftAirPlane makes: 1, 2 or 3, set by Gimmic on Up_Paper_01 or by
    /// UsePaper_01 and UsePaper_02. Any other value makes no plane.
    /// </summary>
    int set_airplane = 0;
    /// <summary>
    /// 0 until the first throw of plane 01, 1 while that first flight is pending, and 2 after
    /// StartFly has shown Event_01. UseAirPlane picks its empty-handed message from this.
    /// </summary>
    int first_fly = 0;
    /// <summary>
    /// Number of the plane (1 to 4) waiting to fly. UseAirPlane sets it, and BackBtnAction consumes
    /// it and puts it back to 0.
    /// </summary>
    int fly_airplane = 0;
    /// <summary>
    /// Set to 1 after the first talk with St04_Boy_02, so Event_03 is shown only once.
    /// </summary>
    int makoto_flg = 0;
    /// <summary>
    /// Guards the one-time Event_02 text on reaching screen 4.
    /// </summary>
    int card_flg = 0;
    /// <summary>
    /// 0 when idle; 1 after St04_Boy_02 asks the question, so the next back press opens the
    /// keyboard; 2 after a correct answer. A wrong answer returns it to 0.
    /// </summary>
    int answer_flg = 0;
    /// <summary>
    /// Set by KeyboardClear01. It lets St04_Boy_02 take plane 02 through UseAirPlane02.
    /// </summary>
    int candy_clear = 0;
    /// <summary>
    /// Set by GetAirPlane04, after which St04_Boy_02 only shows the Stage 12 text.
    /// </summary>
    int get_airplane = 0;
    public GameObject st04_keyboard_obj;

    protected override void Awake()
    {
        base.Awake();
        // Caches the UI_Fade components of the top and bottom tool bars and initialises both with
        // 0.0 before Start fades them.
        top_fade = ui.tool.top.obj.GetComponent<UI_Fade>();
        bottom_fade = ui.tool.bottom.obj.GetComponent<UI_Fade>();
        top_fade.Init(0.0f);
        bottom_fade.Init(0.0f);
    }

    protected override IEnumerator Start()
    {
        // kuso_flg is set to 1 before base.Start runs. The first throw of plane 01 in UseAirPlane
        // clears it to 0.
        kuso_flg = 1;
        yield return StartCoroutine(base.Start());
        // Screen-1 movement and both side move buttons stay hidden until the first throw of plane
        // 01 re-enables sc01_move and the right button.
        screen.sc01_move.SetActive(false);
        StageSound(start_location, 1.0f);
        yield return StartCoroutine(ui.top_fade.FadeOut(2.0f, 1.0f));
        top_fade.gameObject.SetActive(true);
        bottom_fade.gameObject.SetActive(true);
        ui.tool.move.btn_left.SetActive(false);
        ui.tool.move.btn_right.SetActive(false);
        // The top fade is started without waiting and the bottom one is awaited. Both take 1
        // second, so they finish together before the intro text appears.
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
                case "St04_Boy_01":
                    // Boy 01 receives thrown planes; UseAirPlane decides which plane is used.
                    UseAirPlane();
                    break;
                case "St04_Boy_02":
                    // The branch order sets priority: first the one-time Event_03, then the
                    // finished line once plane 04 exists, then the trade once the candy question
                    // is solved. Otherwise the question is asked again and answer_flg becomes 1,
                    // so the back press opens the keyboard.
                    if (makoto_flg == 0)
                    {
                        makoto_flg = 1;
                        UpscreenShow("TextUp", "upscreen");
                        TextShow("Event_03", 0);
                    }
                    else if (get_airplane == 1)
                    {
                        UpscreenShow("TextUp", "upscreen");
                        TextShow("Stage", 12);
                    }
                    else if(candy_clear == 1)
                    {
                        UseAirPlane02();
                    }
                    else
                    {
                        answer_flg = 1;
                        UpscreenShow("TextUp", "upscreen");
                        TextShow("Stage", 4);
                    }
                    break;
                case "St04_Scissors":
                    GetScissors();
                    break;
                case "St04_Up_Note":
                    StartCoroutine(CutPaper());
                    break;
                case "Up_Paper_01":
                    // Picks fold 1 and opens the confirm dialog. Unlike St04_AirPlane_02 and 03,
                    // this path does not check for paper.
                    set_airplane = 1;
                    UpscreenClose();
                    UpscreenShow("TextUp", "upscreen");
                    TextShow("Airplane", 0);
                    TextChange();
                    ShowPlaneSelect();
                    break;
                case "St04_AirPlane_02":
                    UsePaper_01();
                    break;
                case "St04_AirPlane_03":
                    UsePaper_02();
                    break;
                case "St04_Hint":
                    TextClose();
                    break;
                case "St04_HintTop":
                    AudioController.Play("open_03");
                    // Flips the hint sprite between frames 0 and 1. BackBtnAction also returns it
                    // to 0.
                    if (st04_up_hint.GetNowSpriteNum() == 0)
                    {
                        st04_up_hint.ChangeNum(1);
                    }
                    else
                    {
                        st04_up_hint.ChangeNum(0);
                    }
                    break;
                case "St04_Card":
                    GetCard01();
                    break;
                case "Up_Card_01":
                    UseScissors();
                    break;
                case "St04_CardText_01":
                    TextClose();
                    break;
                case "St04_CardText_02":
                    TextClose();
                    break;
                case "St04_CardText_03":
                    TextClose();
                    break;
                case "St04_CardText_04":
                    TextClose();
                    break;
                case "St04_Light":
                    TextShow("Stage", 18);
                    break;
                case "Sc04_Boy_03":
                    UpscreenShow("TextUp", "upscreen");
                    TextShow("Stage", 20);
                    break;
                case "Sc04_Boy_04":
                    UpscreenShow("TextUp", "upscreen");
                    TextShow("Stage", 22);
                    break;
                case "S04_Mitsu":
                    UpscreenShow("TextUp", "upscreen");
                    TextShow("Intro", 6);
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
        // text_gimmic names the action tied to the message just shown; only get_candy is handled
        // here.
        switch (ui.text.text_gimmic)
        {
            case "get_candy":
                GetCandy();
                break;
            default:
                break;
        }
    }

    public override void BackBtnAction()
    {
        base.BackBtnAction();
        // clear_flg is 1 after ClearEvent. Moving it to 2 makes this block run once, so StageClear
        // starts only on the first back press after the clear text.
        if (clear_flg == 1)
        {
            screen.sc01_move.SetActive(false);
            screen.sc05_move.SetActive(false);
            screen.sc02_move.SetActive(false);
            screen.sc03_move.SetActive(false);
            clear_flg = 2;
            StartCoroutine(StageClear());
        }
        // A plane chosen in UseAirPlane flies once the throw message is closed. fly_airplane is
        // zeroed right after StartFly starts, so another back press does not launch it again.
        if (fly_airplane > 0)
        {
            UpscreenClose();
            UpscreenShow("St04_Road", "upscreen");
            TextShow("Airplane", 8);
            ui.tool.top.obj.SetActive(false);
            ui.tool.action.obj.SetActive(false);
            StartCoroutine(StartFly(fly_airplane));
            fly_airplane = 0;
        }
        // While answer_flg is 1, each back press reopens the keyboard in event mode until
        // KeyboardClear01 or KeyboardFaild01 changes the flag.
        if (answer_flg == 1)
        {
            EventMode(true);
            st04_keyboard_obj.SetActive(true);
        }
        // Closes the hint top if it was left on frame 1.
        if (st04_up_hint.GetNowSpriteNum() == 1)
        {
            st04_up_hint.ChangeNum(0);
        }
    }

    public override void LocationEvent(int screen_num)
    {
        base.LocationEvent(screen_num);
        switch (screen_num)
        {
            case 4:
                // Event_02 is shown only the first time screen 4 is reached.
                if (card_flg == 0)
                {
                    card_flg = 1;
                    UpscreenShow("TextUp", "upscreen");
                    TextShow("Event_02", 0);
                }
                break;
            default:
                break;
        }
    }

    public void GetPaper()
    {
        // Called by CutPaper at the end of the cutting animation.
        ItemGet("item_paper_01", true);
        UpscreenClose();
        UpscreenShow("item_paper_01", "item");
        TextShow("Item", 0);
    }

    public void GetScissors()
    {
        st04_scissors.SetActive(false);
        ItemGet("item_scissors_01", true);
        UpscreenClose();
        UpscreenShow("item_scissors_01", "item");
        TextShow("Item", 2);
    }

    public void GetCandy()
    {
        ItemGet("item_candy_01", true);
        // Swaps the picture in the already open upper screen instead of closing and reopening it.
        UpscreenChange("item_candy_01");
    }

    public void GetCard01()
    {
        st04_card.SetActive(false);
        ItemGet("item_card_01", true);
        UpscreenClose();
        UpscreenShow("item_card_01", "item");
        TextShow("Item", 6);
    }
    public void GetCard02()
    {
        // Replaces card 01 with card 02; called at the end of CutCard.
        ItemUse("item_card_01");
        ItemGet("item_card_02", true);
        UpscreenClose();
        UpscreenShow("item_card_02", "item");
        TextShow("Item", 8);
    }

    public void GetAirPlane01()
    {
        // Called from CraftAirPlane for set_airplane 1. GetAirPlane02 and 03 below do the same for
        // values 2 and 3.
        ItemGet("item_airplane_01", true);
        UpscreenClose();
        UpscreenShow("item_airplane_01", "item");
        TextShow("Airplane", 6);
    }

    public void GetAirPlane02()
    {
        ItemGet("item_airplane_02", true);
        UpscreenClose();
        UpscreenShow("item_airplane_02", "item");
        TextShow("Airplane", 6);
    }

    public void GetAirPlane03()
    {
        ItemGet("item_airplane_03", true);
        UpscreenClose();
        UpscreenShow("item_airplane_03", "item");
        TextShow("Airplane", 6);
    }

    public void GetAirPlane04()
    {
        // Marks the trade as done for St04_Boy_02.
        get_airplane = 1;
        ItemGet("item_airplane_04", true);
        UpscreenClose();
        UpscreenShow("item_airplane_04", "item");
        TextShow("Stage", 10);
    }

    public void UseAirPlane()
    {
        // Checks the inventory in the fixed order 01, 02, 03, 04 and throws the first plane found,
        // so holding both 01 and 04 throws 01. The plane is consumed, item buttons are disabled,
        // and fly_airplane gets its number for BackBtnAction. With no plane, the message depends
        // on whether the first flight has been seen.
        if (item.item_state.Contains("item_airplane_01"))
        {
            // Only the first throw of plane 01 unlocks movement from screen 1 and clears kuso_flg.
            if(first_fly == 0)
            {
                first_fly = 1;
                kuso_flg = 0;
                screen.sc01_move.SetActive(true);
                ui.tool.move.btn_right.SetActive(true);
            }
            ItemUse("item_airplane_01");
            item.ItemBtnActive(false);
            UpscreenShow("TextUp", "upscreen");
            TextShow("Stage", 2);
            fly_airplane = 1;
        }
        else if (item.item_state.Contains("item_airplane_02"))
        {
            ItemUse("item_airplane_02");
            item.ItemBtnActive(false);
            UpscreenShow("TextUp", "upscreen");
            TextShow("Stage", 2);
            fly_airplane = 2;
        }
        else if (item.item_state.Contains("item_airplane_03"))
        {
            ItemUse("item_airplane_03");
            item.ItemBtnActive(false);
            UpscreenShow("TextUp", "upscreen");
            TextShow("Stage", 2);
            fly_airplane = 3;
        }
        else if (item.item_state.Contains("item_airplane_04"))
        {
            ItemUse("item_airplane_04");
            item.ItemBtnActive(false);
            UpscreenShow("TextUp", "upscreen");
            TextShow("Stage", 2);
            fly_airplane = 4;
        }
        else if(first_fly == 2)
        {
            UpscreenShow("TextUp", "upscreen");
            TextShow("Target", 2);
        }
        else
        {
            UpscreenShow("TextUp", "upscreen");
            TextShow("Target", 0);
        }
    }

    public void UseAirPlane02()
    {
        // Trades plane 02 for plane 04. Without plane 02, the Stage 8 text is shown instead.
        if (item.item_state.Contains("item_airplane_02"))
        {
            ItemUse("item_airplane_02");
            GetAirPlane04();
        }
        else
        {
            UpscreenShow("TextUp", "upscreen");
            TextShow("Stage", 8);
        }
    }

    public void UsePaper_01()
    {
        // Needs paper, selects fold 2 and opens the same confirm dialog as Up_Paper_01.
        // UsePaper_02 does the same with fold 3. Without paper, Stage 16 is shown.
        if (item.item_state.Contains("item_paper_01"))
        {
            set_airplane = 2;
            UpscreenClose();
            UpscreenShow("TextUp", "upscreen");
            TextShow("Airplane", 2);
            TextChange();
            ShowPlaneSelect();
        }
        else
        {
            TextShow("Stage", 16);
        }
    }

    public void UsePaper_02()
    {
        if (item.item_state.Contains("item_paper_01"))
        {
            set_airplane = 3;
            UpscreenClose();
            UpscreenShow("TextUp", "upscreen");
            TextShow("Airplane", 4);
            TextChange();
            ShowPlaneSelect();
        }
        else
        {
            TextShow("Stage",16);
        }
    }

    public void UseScissors()
    {
        // Consumes the scissors, and CutCard then turns card 01 into card 02. Without scissors,
        // Stage 14 is shown.
        if (item.item_state.Contains("item_scissors_01"))
        {
            ItemUse("item_scissors_01");
            StartCoroutine(CutCard());
        }
        else
        {
            TextShow("Stage", 14);
        }
    }

    public void KeyboardClear01()
    {
        // Sets candy_clear so St04_Boy_02 accepts plane 02. answer_flg 2 stops BackBtnAction from
        // reopening the keyboard.
        candy_clear = 1;
        answer_flg = 2;
        st04_keyboard_obj.SetActive(false);
        EventMode(false);
        UpscreenShow("TextUp", "upscreen");
        TextShow("Event_04",0);
    }

    public void KeyboardFaild01()
    {
        // answer_flg 0 means the boy must be talked to again before the keyboard returns.
        answer_flg = 0;
        st04_keyboard_obj.SetActive(false);
        EventMode(false);
        UpscreenShow("TextUp", "upscreen");
        TextShow("Stage", 6);
    }

    public void ShowPlaneSelect()
    {
        // Locks screen taps, item buttons and the action tool while the yes/no plane dialog is up.
        // BtnYes (through CraftAirPlane) and BtnNo undo this.
        ScreenActive(false);
        item.ItemBtnActive(false);
        ui.tool.action.obj.SetActive(false);
        st04_plane_select.SetActive(true);
    }

    public void BtnYes()
    {
        st04_plane_select.SetActive(false);
        StartCoroutine(CraftAirPlane());
        Sc04_Book_Open(false, false);
    }

    public void BtnNo()
    {
        // Screen taps come back 0.1 seconds later through InvokeScreenActive rather than
        // immediately; item buttons and the action tool return at once.
        StartCoroutine(InvokeScreenActive());
        item.ItemBtnActive(true);
        ui.tool.action.obj.SetActive(true);
        st04_plane_select.SetActive(false);
        Sc04_Book_Open(false, false);
        UpscreenClose();
    }

    IEnumerator InvokeScreenActive()
    {
        yield return new WaitForSeconds(0.1f);
        ScreenActive(true);
    }

    IEnumerator CutPaper()
    {
        // Paper is cut only when ItemHaving reports neither item_paper_01 nor item_airplane_;
        // otherwise Stage 0 is shown. The paper tween plays forward and back over about 1.3
        // seconds in event mode before GetPaper runs.
        if (!item.ItemHaving("item_paper_01")&&!item.ItemHaving("item_airplane_"))
        {
            EventMode(true);
            AudioController.Play("st04_paper_02");
            st04_paper.PlayForward();
            yield return new WaitForSeconds(0.5f);
            AudioController.Play("st04_paper");
            st04_paper.PlayReverse();
            yield return new WaitForSeconds(0.8f);
            EventMode(false);
            GetPaper();
        }
        else
        {
            TextShow("Stage", 0);
            yield return null;
        }
    }

    IEnumerator CutCard()
    {
        // Two 1-second steps in event mode: the scissors sound, then card sprite frame 1, then
        // card 02 is granted.
        EventMode(true);
        AudioController.Play("st04_scissors");
        yield return new WaitForSeconds(1.0f);
        st04_up_card.ChangeNum(1);
        yield return new WaitForSeconds(1.0f);
        EventMode(false);
        GetCard02();
    }

    IEnumerator ClearEvent()
    {
        // Blocks both limiters, sets clear_flg to 1 and hides all move arrows. Both bars fade out
        // over 1.5 seconds, then the bottom bar snaps back in 0.01 seconds and its limiter is
        // freed so the Clear text can be dismissed. The top bar stays faded.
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

    IEnumerator CraftAirPlane()
    {
        // Restores the item buttons and action tool, consumes the paper and waits 2 seconds in
        // event mode, then grants the plane chosen by set_airplane. A value outside 1 to 3
        // consumes the paper and gives nothing.
        item.ItemBtnActive(true);
        ui.tool.action.obj.SetActive(true);
        UpscreenClose();
        ItemUse("item_paper_01");
        EventMode(true);
        AudioController.Play("st04_paper_03");
        yield return new WaitForSeconds(2.0f);
        EventMode(false);
        switch (set_airplane)
        {
            case 1:
                GetAirPlane01();
                break;
            case 2:
                GetAirPlane02();
                break;
            case 3:
                GetAirPlane03();
                break;
        }
    }

    public IEnumerator StartFly(int num)
    {
        // Waits 1 second after the message closes, then flies two plane objects in event mode.
        // Flights 1 to 3 last 4 seconds and end with a message; flight 4 uses object 2 instead of
        // 1, lasts 5 seconds and starts ClearEvent.
        yield return new WaitForSeconds(1.0f);
        EventMode(true);
        if (num == 1)
        {
            AudioController.Play("st02_ball");
            StartCoroutine(FlyPlane(0));
            StartCoroutine(FlyPlane(1));
            yield return new WaitForSeconds(4.0f);
            EventMode(false);
            UpscreenClose();
            UpscreenShow("TextUp", "upscreen");
            st04_fly_plane[0].SetActive(false);
            st04_fly_plane[1].SetActive(false);
            // The first flight of plane 01 shows Event_01 once and moves first_fly to 2. Later
            // flights of plane 01 show Airplane 10.
            if (first_fly == 1)
            {
                first_fly = 2;
                TextShow("Event_01", 0);
            }
            else
            {
                TextShow("Airplane", 10);
            }
        }
        else if (num == 2)
        {
            AudioController.Play("st02_ball");
            StartCoroutine(FlyPlane(0));
            StartCoroutine(FlyPlane(1));
            yield return new WaitForSeconds(4.0f);
            EventMode(false);
            UpscreenClose();
            UpscreenShow("TextUp", "upscreen");
            TextShow("Airplane", 10);
            st04_fly_plane[0].SetActive(false);
            st04_fly_plane[1].SetActive(false);
        }
        else if (num == 3)
        {
            AudioController.Play("st02_ball");
            StartCoroutine(FlyPlane(0));
            StartCoroutine(FlyPlane(1));
            yield return new WaitForSeconds(4.0f);
            EventMode(false);
            UpscreenClose();
            UpscreenShow("TextUp", "upscreen");
            TextShow("Airplane", 10);
            st04_fly_plane[0].SetActive(false);
            st04_fly_plane[1].SetActive(false);
        }
        else if (num == 4)
        {
            AudioController.Play("st02_ball");
            StartCoroutine(FlyPlane(0));
            StartCoroutine(FlyPlane(2));
            yield return new WaitForSeconds(5.0f);
            EventMode(false);
            UpscreenClose();
            StartCoroutine(ClearEvent());
            st04_fly_plane[0].SetActive(false);
            st04_fly_plane[2].SetActive(false);
        }
    }

    IEnumerator FlyPlane(int num)
    {
        // Restarts the position, scale and rotation tweens of one plane object and shows it.
        // Position and scale play together, and rotation starts 0.5 seconds before the position
        // tween ends; with a duration of 4.0, rotation begins at 3.5 seconds.
        TweenPosition tween_pos = st04_fly_plane[num].GetComponent<TweenPosition>();
        TweenScale tween_scale = st04_fly_plane[num].GetComponent<TweenScale>();
        TweenRotation tween_rot = st04_fly_plane[num].GetComponent<TweenRotation>();
        tween_pos.ResetToBeginning();
        tween_scale.ResetToBeginning();
        tween_rot.ResetToBeginning();
        st04_fly_plane[num].SetActive(true);
        tween_pos.PlayForward();
        tween_scale.PlayForward();
        yield return new WaitForSeconds(tween_pos.duration - 0.5f);
        tween_rot.PlayForward();
    }
}
