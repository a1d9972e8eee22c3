/*
 * Runs one puzzle stage on top of GameManager. After the start fades, taps on named 3D objects
 * arrive in Gimmic and are sent to dialogue, item, snack, dog, lock-box and baseball handlers.
 * Progress lives in int flags that Gimmic, the Boy handlers, TapBtnAction and BackBtnAction read
 * and advance, so the same tap shows different text as the stage moves on. Several steps take
 * effect only when text closes, since BackBtnAction checks the flags set just before. The intro,
 * the baseball game and the ending all pass through BackBtnAction this way.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Manager02 : GameManager
{
    /// <summary>
    /// Fade components taken from the top and bottom tool bars in Awake; Start and ClearEvent drive
    /// the stage's screen fades through them.
    /// </summary>
    UI_Fade top_fade;
    UI_Fade bottom_fade;

    public GameObject st02_dog_snack;
    public GameObject sc03_boy_01;
    public GameObject st02_showcase;
    public GameObject sc04_showcase;

    public GameObject[] st02_snacks;
    public Vector3[] st02_moved_snack;
    public GameObject st02_dog_02;
    public GameObject st02_base_select;

    /// <summary>
    /// Progress flags, all starting at zero; each is moved forward by the handlers below and read
    /// by the others to choose text or to unlock the next step.
    /// </summary>
    int talk_mitsuhiro;
    int talk_keisuke;
    int check_box;
    int yakiu_flg;
    int yakiu_clear;
    int case_flg;
    int dog_flg;
    int check_flg;
    int get_food;

    public BaseBall st02_yakiu;

    public St02_Input st02_input;
    public GameObject st02_input_obj;
    public GameObject[] st02_input_btns;

    /// <summary>
    /// The fade references are read from ui, which base.Awake prepares before them, so base.Awake
    /// must run first; Init(0) sets the starting state before Start fades them.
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
    /// Waits for base.Start, starts the stage sound and waits on a two-second fade of ui.top_fade.
    /// It then runs both bar fades together, waiting only on the bottom one; both last one second,
    /// so they end at the same time. Only after that are the banner and screens turned on and the
    /// intro text shown.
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

        // Closing this intro text reaches BackBtnAction with intro_flg 0, which hides sc03_boy_01
        // and moves intro_flg to 1.
        UpscreenShow("TextUp", "upscreen");
        TextShow("Intro", 0);
    }

    protected override void StageUpdate()
    {
        base.StageUpdate();
    }

    /// <summary>
    /// Runs base.Gimmic first, then picks the action by the tapped object's name; a name with no
    /// case does nothing. The 2D switch has only a default branch, so 2D taps do nothing here.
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
                case "St02_Boy_01":
                    BoyEvent01();
                    break;
                case "St02_Boy_02":
                    BoyEvent02();
                    break;
                case "St02_Boy_03":
                    BoyEvent03();
                    break;

                case "St02_ShowCase":
                    // The first tap sets check_box and shows Event_02; every later tap shows Stage
                    // 6 instead.
                    if (check_box == 0)
                    {
                        check_box = 1;
                        UpscreenShow("TextUp", "upscreen");
                        TextShow("Event_02", 0);
                    }
                    else
                    {
                        UpscreenShow("TextUp", "upscreen");
                        TextShow("Stage", 6);
                    }
                    break;

                case "Sc04_ShowCase":
                    TextShow("Stage", 8);
                    break;

                case "St02_Input":
                    TextClose();
                    break;

                // The three snacks open in order: each tap moves a snack to its stored position,
                // turns its own collider off and turns on the next one. After the third, the dog
                // snack's collider is on. st02_snacks and st02_moved_snack need at least three
                // entries each.
                case "St02_Snack_01":
                    AudioController.Play("open_03");

                    st02_snacks[0].transform.localPosition = st02_moved_snack[0];
                    st02_snacks[0].GetComponent<Collider>().enabled = false;
                    st02_snacks[1].GetComponent<Collider>().enabled = true;
                    break;

                case "St02_Snack_02":
                    AudioController.Play("open_03");

                    st02_snacks[1].transform.localPosition = st02_moved_snack[1];
                    st02_snacks[1].GetComponent<Collider>().enabled = false;
                    st02_snacks[2].GetComponent<Collider>().enabled = true;
                    break;

                case "St02_Snack_03":
                    AudioController.Play("open_03");

                    st02_snacks[2].transform.localPosition = st02_moved_snack[2];
                    st02_snacks[2].GetComponent<Collider>().enabled = false;
                    st02_dog_snack.GetComponent<Collider>().enabled = true;
                    break;

                case "St02_DogSnack":
                    GetSnack();
                    break;

                case "Up_Snack_01":
                    GetSnack02();
                    break;

                case "St02_Dog_02":
                    UseSnack();
                    break;

                case "St02_DogHead_02":
                    StartCoroutine(St02_DogContact_02());
                    break;

                // check_flg is what the St02_Boy case checks, so the bus stop has to be looked at
                // before the ending can start.
                case "St02_BusStop":
                    check_flg = 1;
                    UpscreenShow("Sc00_BusStop", "upscreen");
                    TextShow("Stage", 24);
                    break;

                // With check_flg set, ClearEvent runs; until then the tap only shows Stage 22.
                case "St02_Boy":
                    if (check_flg == 1) { StartCoroutine(ClearEvent()); }

                    else
                    {
                        UpscreenShow("TextUp", "upscreen");
                        TextShow("Stage", 22);
                    }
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

    public override void TapBtnAction()
    {
        base.TapBtnAction();

        // Acts on the gimmick key of the text that was just tapped; any other key does nothing
        // here.
        switch (ui.text.text_gimmic)
        {
            case "change_case"://──────────────────────────────────────テキストギミック[ケース変更]

                UpscreenChange("Sc04_ShowCase");
                break;

            // TextChange runs before the select panel appears, so the panel shows up with the text
            // already advanced.
            case "show_yakiu":
                TextChange();
                ShowBaseBallSelect();
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Each block checks a different flag, so one close can advance more than one flow. Every flag
    /// is moved on before its action starts, so the next close does not run that action again.
    /// </summary>
    public override void BackBtnAction()
    {
        base.BackBtnAction();

        // First close of the intro text: the boy object is hidden, and intro_flg 1 then lets
        // LocationEvent show the next intro line on screen 1.
        if (intro_flg == 0)
        {
            intro_flg = 1;
            sc03_boy_01.SetActive(false);
        }

        // clear_flg 1 is set by ClearEvent; closing its text moves the flag to 2 and starts the
        // base stage clear, only once.
        if (clear_flg == 1)
        {
            clear_flg = 2;
            StartCoroutine(StageClear());
        }

        // yakiu_flg 1 comes from the first talk in BoyEvent03, so closing that talk opens the
        // yes/no panel and sets 2. When the flag is 3, YakiuStart runs on every close, because
        // nothing here changes the flag.
        if (yakiu_flg == 1)
        {
            yakiu_flg = 2;
            ShowBaseBallSelect();
        }
        else if (yakiu_flg == 3)
        {
            StartCoroutine(YakiuStart());
        }

        if (dog_flg == 1)
        {
            dog_flg = 2;
            screen.sc01_dog_01.SetActive(true);
            screen.sc01_dog_02.SetActive(false);

            kuso_flg_2 = 1;

            UpscreenClose();
            UpscreenShow("TextUp", "upscreen");
            TextShow("Event_04", 4);
        }
    }

    /// <summary>
    /// Screen 1 shows Intro 6 just once, and only after the intro text was closed, which is when
    /// intro_flg reaches 1.
    /// </summary>
    public override void LocationEvent(int screen_num)
    {
        base.LocationEvent(screen_num);

        switch (screen_num)
        {
            case 1:
                if (intro_flg == 1)
                {
                    intro_flg = 2;
                    UpscreenShow("TextUp", "upscreen");
                    TextShow("Intro", 6);
                }
                break;

        }
    }

    /// <summary>
    /// get_food 1 changes what all three Boy handlers say, and their checks put it ahead of the
    /// baseball result.
    /// </summary>
    public void GetSnack()
    {
        get_food = 1;

        st02_dog_snack.SetActive(false);

        ItemGet("item_snack_01", true);
        UpscreenClose();
        UpscreenShow("item_snack_01", "item");
        TextShow("Item", 0);
    }

    /// <summary>
    /// Turns snack 01 into snack 02 by using the first item and giving the second.
    /// </summary>
    public void GetSnack02()
    {
        ItemUse("item_snack_01");
        ItemGet("item_snack_02", true);
        UpscreenClose();
        UpscreenShow("item_snack_02", "item");
        TextShow("Item", 2);
    }

    /// <summary>
    /// Snack 02 is checked first, so only the made snack feeds the dog. Having only snack 01 gives
    /// Stage 18 as a hint, and having neither gives Stage 20.
    /// </summary>
    public void UseSnack()
    {
        if (item.item_state.Contains("item_snack_02"))
        {
            ItemUse("item_snack_02");
            StartCoroutine(EatDogSnack());
        }
        else if (item.item_state.Contains("item_snack_01"))
        {
            UpscreenShow("TextUp", "upscreen");
            TextShow("Stage", 18);
        }

        else { UpscreenShow("TextUp", "upscreen"); TextShow("Stage", 20); }
    }

    /// <summary>
    /// Public entry points that start the input, success and failure coroutines.
    /// </summary>
    public void InputAction01(int num)
    {
        StartCoroutine(BtnAction(num));
    }

    public void InputClear01()
    {
        StartCoroutine(OpenLockBox());
    }

    public void InputFaild01()
    {
        StartCoroutine(FaildAction());
    }

    /// <summary>
    /// Shows a 0.1-second press flash on the chosen button. All button colliders stay off during
    /// the flash so no second press can start at the same time, and the digit reaches st02_input
    /// only after they are back on; num must be a valid index into st02_input_btns.
    /// </summary>
    IEnumerator BtnAction(int num)
    {
        AudioController.Play("input_01");

        for (int i = 0; i < st02_input_btns.Length; i++)
        {
            st02_input_btns[i].GetComponent<Collider>().enabled = false;
        }

        st02_input_btns[num].GetComponent<SpriteRenderer>().enabled = true;

        yield return new WaitForSeconds(0.1f);

        st02_input_btns[num].GetComponent<SpriteRenderer>().enabled = false;

        for (int i = 0; i < st02_input_btns.Length; i++)
        {
            st02_input_btns[i].GetComponent<Collider>().enabled = true;
        }

        st02_input.TenkeyInput(num);
    }

    /// <summary>
    /// Holds event mode for one second, then clears the entered digits and shows Common 4.
    /// </summary>
    IEnumerator FaildAction()
    {
        EventMode(true);
        yield return new WaitForSeconds(1);
        EventMode(false);

        st02_input.TenkeyReset();
        TextShow("Common", 4);
    }

    /// <summary>
    /// Turns off the action tool object and shows the yes/no panel while event mode is on.
    /// </summary>
    public void ShowBaseBallSelect()
    {
        EventMode(true);
        ui.tool.action.obj.SetActive(false);
        st02_base_select.SetActive(true);
    }

    /// <summary>
    /// Accepting leaves event mode, hides the panel and starts the game; YakiuStart hides the
    /// bottom bar and item buttons again.
    /// </summary>
    public void BtnYes()
    {
        AudioController.Play("btn_tap");
        EventMode(false);
        ScreenActive(true);
        st02_base_select.SetActive(false);
        StartCoroutine(YakiuStart());
        Sc04_Book_Open(false, false);
    }

    /// <summary>
    /// Declining hides the panel and brings back the action tool at once, but turns event mode off
    /// 0.1 seconds later through InvokeEventModeOff.
    /// </summary>
    public void BtnNo()
    {
        AudioController.Play("btn_tap");
        StartCoroutine(InvokeEventModeOff());
        ui.tool.action.obj.SetActive(true);
        st02_base_select.SetActive(false);
        UpscreenClose();
    }

    IEnumerator InvokeEventModeOff()
    {
        yield return new WaitForSeconds(0.1f);
        EventMode(false);
    }

    /// <summary>
    /// Boy 01 shows Stage 10 once the baseball game is won, and Stage 0 otherwise; get_food goes
    /// before yakiu_clear.
    /// </summary>
    public void BoyEvent01()
    {
        if (get_food == 1)
        { UpscreenShow("TextUp", "upscreen"); TextShow("Stage", 0); }

        else if (yakiu_clear == 1)
        { UpscreenShow("TextUp", "upscreen"); TextShow("Stage", 10); }

        else
        {
            UpscreenShow("TextUp", "upscreen");
            TextShow("Stage", 0);
        }
    }

    /// <summary>
    /// Checks run in order: snack found, then baseball won, then first talk, which sets
    /// talk_mitsuhiro and shows Event_01; later talks show Stage 2.
    /// </summary>
    public void BoyEvent02()
    {
        if (get_food == 1)
        {
            UpscreenShow("TextUp", "upscreen");
            TextShow("Stage", 30);
        }
        else if (yakiu_clear == 1)
        {
            UpscreenShow("TextUp", "upscreen");
            TextShow("Stage", 12);
        }

        else if (talk_mitsuhiro == 0)
        {
            talk_mitsuhiro = 1;
            UpscreenShow("TextUp", "upscreen");
            TextShow("Event_01", 0);
        }

        else
        {
            UpscreenShow("TextUp", "upscreen");
            TextShow("Stage", 2);
        }
    }

    /// <summary>
    /// The first talk here sets yakiu_flg to 1 as well as talk_keisuke, which is what lets
    /// BackBtnAction open the baseball panel when Event_03 is closed.
    /// </summary>
    public void BoyEvent03()
    {
        if (get_food == 1)
        {
            UpscreenShow("TextUp", "upscreen");
            TextShow("Stage", 32);
        }

        else if (yakiu_clear == 1)
        {
            UpscreenShow("TextUp", "upscreen");
            TextShow("Stage", 14);
        }

        else if (talk_keisuke == 0)
        {
            yakiu_flg = 1;
            talk_keisuke = 1;
            UpscreenShow("TextUp", "upscreen");
            TextShow("Event_03", 0);
        }

        else
        {
            UpscreenShow("TextUp", "upscreen");
            TextShow("Stage", 26);
        }
    }

    /// <summary>
    /// Undoes what YakiuStart hid, sets yakiu_clear so the boys switch to their post-game lines,
    /// and sets yakiu_flg 4, which no check in BackBtnAction matches. It then swaps the St02
    /// showcase for the Sc04 one and brings back the stage music.
    /// </summary>
    public void YakiuClear()
    {
        ui.tool.bottom.obj.SetActive(true);
        item.ItemBtnActive(true);

        yakiu_clear = 1;

        yakiu_flg = 4;


        UpscreenClose();
        UpscreenShow("TextShow", "upscreen");
        TextShow("Yakiu", 10);


        // St02_ShowCase is hidden and Sc04_ShowCase shown, so taps now reach the Sc04_ShowCase
        // case in Gimmic.
        st02_showcase.SetActive(false);
        sc04_showcase.SetActive(true);

        AudioController.StopMusic();

        StageSound(4, 1);
    }

    /// <summary>
    /// A loss brings back the bars and sets yakiu_flg back to 2, the value BtnYes and BtnNo leave
    /// it at after the panel is shown.
    /// </summary>
    public void YakiuFaild()
    {
        ui.tool.bottom.obj.SetActive(true);
        item.ItemBtnActive(true);

        yakiu_flg = 2;


        UpscreenClose();
        UpscreenShow("TextShow", "upscreen");
        TextShow("Yakiu", 14);

        AudioController.StopMusic();

        StageSound(4, 1);
    }

    /// <summary>
    /// Shows the BaseBall upscreen and hides the bottom bar and item buttons. It waits 0.5 s, plays
    /// the whistle, waits 2 s, then starts the music and resets st02_yakiu; YakiuClear or
    /// YakiuFaild bring the bars back.
    /// </summary>
    IEnumerator YakiuStart()
    {
        UpscreenClose();
        UpscreenShow("BaseBall", "nosound");
        ui.tool.bottom.obj.SetActive(false);
        item.ItemBtnActive(false);

        yield return new WaitForSeconds(0.5f);

        AudioController.StopMusic();
        AudioController.Play("st02_whistle");

        yield return new WaitForSeconds(2);

        AudioController.PlayMusic("yakiu_01");
        st02_yakiu.ResetMain();
    }

    /// <summary>
    /// Runs on correct input: one second of event mode after the unlock sound, then the box view
    /// with Common 2 text. The input panel is hidden, and the collider of sc04_box_open index 1 is
    /// turned on so the opened box can be tapped.
    /// </summary>
    IEnumerator OpenLockBox()
    {//──────────────────────────────────────待機[起動]
        AudioController.Play("unlock_01");
        EventMode(true);

        yield return new WaitForSeconds(1);

        EventMode(false);
        UpscreenClose();
        UpscreenShow("Sc04_Box", "upscreen");
        TextShow("Common", 2);

        st02_input_obj.SetActive(false);
        up_screen.sc04_box_open[1].GetComponent<Collider>().enabled = true;
    }

    /// <summary>
    /// Shows the Sc01_Dog_02 upscreen with one second of event mode, then Stage 16. It hides
    /// st02_dog_02 and turns on the collider of screen.sc01_dog_02, which is how the dog-head taps
    /// become possible.
    /// </summary>
    IEnumerator EatDogSnack()
    {
        AudioController.Play("st02_dog_03");

        UpscreenShow("Sc01_Dog_02", "soundoff");
        EventMode(true);
        yield return new WaitForSeconds(1);
        EventMode(false);

        TextShow("Stage", 16);
        st02_dog_02.SetActive(false);
        screen.sc01_dog_02.GetComponent<Collider>().enabled = true;
    }

    /// <summary>
    /// Counts taps on the dog head in up_screen.dog_count_02. For example, from 0 the first three
    /// taps raise it to 1, 2 and 3, each turning the head collider off for 0.8 seconds. The fourth
    /// tap finds 3, sets dog_flg, resets the count and plays the TweenAlpha on index 1; Event_04
    /// appears after two seconds.
    /// </summary>
    public IEnumerator St02_DogContact_02()
    {
        TextClose();


        if (up_screen.dog_count_02 == 3)
        {
            EventMode(true);
            dog_flg = 1;

            // The count is reset here, so a later visit would need four taps again; the head
            // collider stays off after this branch.
            up_screen.dog_count_02 = 0;

            up_screen.sc01_dog_02[0].GetComponent<Collider>().enabled = false;
            up_screen.sc01_dog_02[1].GetComponent<TweenAlpha>().ResetToBeginning();
            up_screen.sc01_dog_02[1].GetComponent<TweenAlpha>().PlayForward();

            AudioController.Play("st02_dog_01");

            yield return new WaitForSeconds(2);

            EventMode(false);
            TextShow("Event_04", 0);
        }

        else
        {
            // The collider stays off for the 0.8-second sound so fast taps are not counted twice.
            up_screen.dog_count_02++;

            up_screen.sc01_dog_02[0].GetComponent<Collider>().enabled = false;

            AudioController.Play("st02_dog_01");

            yield return new WaitForSeconds(0.8f);

            up_screen.sc01_dog_02[0].GetComponent<Collider>().enabled = true;
        }
    }

    /// <summary>
    /// Ends the stage: both button limiters are set, clear_flg becomes 1, the move objects are
    /// hidden and the screens turned off. Both bars fade out over 1.5 seconds, then the bottom one
    /// fades in over 0.01 seconds. Only the bottom limiter is released, so the Clear text can be
    /// closed and BackBtnAction can start StageClear.
    /// </summary>
    IEnumerator ClearEvent()
    {
        //ボタン押せなくする
        btn.top_limiter = true;
        btn.bottom_limiter = true;
        clear_flg = 1;

        screen.sc01_move.SetActive(false);
        screen.sc05_move.SetActive(false);
        screen.sc02_move.SetActive(false);
        screen.sc03_move.SetActive(false);

        ScreenActive(false);

        //終了前フェードアウト
        StartCoroutine(top_fade.FadeOut(1.5f));
        // The top fade is started without waiting; the bottom fade has the same length, so waiting
        // on it covers both.
        yield return StartCoroutine(bottom_fade.FadeOut(1.5f));

        //フェードイン
        yield return StartCoroutine(bottom_fade.FadeIn(0.01f));

        //ボタン押せる
        btn.bottom_limiter = false;

        UpscreenShow("TextUp", "upscreen");
        TextShow("Clear", 0);
    }
}
