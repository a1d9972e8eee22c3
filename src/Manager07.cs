/*
 * Runs one stage's puzzle flow. After the fade-in intro, taps on scene objects are routed through
 * Gimmic to collect five marbles, which are tracked by two handout flags and the counter
 * get_ball_cnt. Back-button and screen-location callbacks advance the story once those counters
 * reach set values. The first box accepts marbles in any slot and clears when the slot frames read
 * 01234, which reveals the second box. The second box clears only on the order 21034 and otherwise
 * returns every marble after a second. Clearing leads to the ending dialogue, and the next Back
 * press saves and loads the Ending scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Every int field below starts at 0 when the scene loads. Each field only moves forward through
/// the values the handlers test.
/// </summary>
public class Manager07 : GameManager {
    //フェードオブジェクト格納用
    UI_Fade top_fade;
    UI_Fade bottom_fade;
    //イベント３に必要なオブジェクトたち
    public GameObject st07_ball_02;
    public GameObject st07_ball_04;
    public GameObject st07_ball_05;
    public GameObject[] st07_kenta;
    public GameObject ending_kenta;
    public GameObject[] ending_kenta_face;
    /// <summary>
    /// Advances 0 to 1 when the memo is tapped, then 1 to 2 when line Stage 2 plays (tapping the
    /// boy or reaching screen 6), then 2 to 3 on the next Back press, which swaps st07_kenta[0] for
    /// st07_kenta[1].
    /// </summary>
    private int check_memo;
    /// <summary>
    /// Set to 1 when the first box is solved. From then on Sc03_Boy_02 always says line Stage 14.
    /// </summary>
    private int clear_input_01;
    /// <summary>
    /// Set to 1 by both GetBall01 variants, so the Sc05_Boy_01 marble is handed out only once.
    /// </summary>
    private int get_ball_01;
    /// <summary>
    /// Set to 1 by GetBall03. It also picks which variant of the Sc05_Boy_01 dialogue plays.
    /// </summary>
    private int get_ball_02;
    /// <summary>
    /// Each GetBall method adds 1, so it reaches 5 after all five pickups. A Back press then moves
    /// it to 6 (box revealed), and screen 3 moves it to 7.
    /// </summary>
    private int get_ball_cnt;
    /// <summary>
    /// Becomes 1 during the screen-3 event, which switches Sc03_Boy_02 from line Stage 6 to line
    /// Stage 8.
    /// </summary>
    private int event_flg;

    public GameObject st07_input_obj;
    /// <summary>
    /// Slots of the first box, indexed 0 to 4 directly. A slot is filled when its SpriteRenderer is
    /// enabled, and its SpriteController frame 0 to 4 tells which marble it holds.
    /// </summary>
    public GameObject[] st07_ball_input;
    public GameObject st07_input_obj_02;
    /// <summary>
    /// Slots of the second box. A filled slot has its Collider disabled so it cannot be tapped
    /// again.
    /// </summary>
    public GameObject[] st07_ball_input_02;
    /// <summary>
    /// Per-slot sprite whose frame 0 to 4 records which marble was placed. InputCheck02 reads these
    /// frames.
    /// </summary>
    public SpriteController[] st07_ball_obj;
    /// <summary>
    /// st07_arm_01 is shown while a slot is empty. The matching st07_arm_02 entry is shown once the
    /// slot is filled, and the all-filled test reads st07_arm_02.
    /// </summary>
    public GameObject[] st07_arm_01;
    public GameObject[] st07_arm_02;
    /// <summary>
    /// Runs base setup, then caches the top and bottom UI_Fade layers and initializes both at 0 so
    /// that Start can fade them in.
    /// </summary>
    protected override void Awake() {
        base.Awake();
        //フェード用オブジェクトと変数の格納
        top_fade = ui.tool.top.obj.GetComponent<UI_Fade>();
        bottom_fade = ui.tool.bottom.obj.GetComponent<UI_Fade>();
        top_fade.Init(0f);
        bottom_fade.Init(0f);
    }
    //初期設定時の問題解決用イベント
    protected override IEnumerator Start() {
        // Waits for the base Start coroutine to finish before the stage-specific intro begins.
        yield return StartCoroutine(base.Start());

        StageSound(start_location, 1f);
        //上レイヤーフェードアウト,引数はフェードの開始時間とフェードカラーのアルファ値
        yield return StartCoroutine(ui.top_fade.FadeOut(2f, 1f));
        //上下レイヤーフェードインとカラーレイヤーのフェードアウト、引数はフェードの開始時間と出現時間
        top_fade.gameObject.SetActive(true);
        bottom_fade.gameObject.SetActive(true);
        // The top fade is started without waiting. Only the bottom fade, which has the same
        // timing, is awaited, so both layers fade in together.
        StartCoroutine(top_fade.FadeIn(1f, 0f));
        yield return StartCoroutine(bottom_fade.FadeIn(1f, 0f));
        // The banner appears only after the fade-in has finished.
        AdsBanner(true);

        //スクリーンの動き出し
        ScreenActive(true);
        //起動時セリフ
        UpscreenShow("TextUp", "upscreen");
        TextShow("Intro", 0);
    }

    //screenを動かす前に判定
    protected override void StageUpdate() {
        base.StageUpdate();
    }
    /// <summary>
    /// Routes taps by the tapped GameObject's name. A name that does not match a case exactly falls
    /// to default and is ignored. The 2D switch has no cases, so 2D taps only reach the base class.
    /// </summary>
    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null) {
        base.Gimmic(obj3d, obj2d);
        string obj_name = string.Empty;
        string btn_name = string.Empty;
        //動かせるオブジェクト3D版
        if (obj3d != null) {
            obj_name = obj3d.name;
            switch (obj_name) {
            // Floor marbles hide their scene object on pickup, which stops them being collected
            // twice.
            case "St07_Ball_02":
                GetBall02();
                break;
            case "St07_Ball_04":
                GetBall04();
                break;
            case "St07_Ball_05":
                GetBall05();
                break;
            case "St07_Boy_01":
                // Once the memo has been read (value 1), the first tap advances it to 2 and plays
                // line Stage 2. Every other state plays line Stage 0.
                if (check_memo == 1) {
                    check_memo = 2;
                    UpscreenShow("TextUp", "upscreen");
                    TextShow("Stage", 2);
                } else {
                    UpscreenShow("TextUp", "upscreen");
                    TextShow("Stage", 0);
                }
                break;
            case "Sc05_Boy_01":
                if (get_ball_01 == 0 && get_ball_02 == 0) {
                    GetBall01();
                } else if (get_ball_01 == 0 && get_ball_02 == 1) {
                    GetBall01b();
                } else if (get_ball_01 == 1 && get_ball_02 == 0) {
                    UpscreenShow("TextUp", "upscreen");
                    TextShow("Item_01", 8);
                } else if (get_ball_01 == 1 && get_ball_02 == 1) {
                    UpscreenShow("TextUp", "upscreen");
                    TextShow("Item_01", 10);
                }
                break;
            case "Sc03_Boy_02":
                // Tested before event_flg, so after the first box is solved this line wins
                // regardless of event_flg.
                if (clear_input_01 == 1) {
                    UpscreenShow("TextUp", "upscreen");
                    TextShow("Stage", 14);
                } else if (event_flg == 0) {
                    UpscreenShow("TextUp", "upscreen");
                    TextShow("Stage", 6);
                } else if (event_flg == 1) {
                    UpscreenShow("TextUp", "upscreen");
                    TextShow("Stage", 8);
                }
                break;
            case "Sc00_Boy_02":
                // Hands out marble 03 once. GetBall03 sets get_ball_02, so later taps play line
                // Item_02 4.
                if (get_ball_02 == 0) {
                    GetBall03();
                } else {
                    UpscreenShow("TextUp", "upscreen");
                    TextShow("Item_02", 4);
                }
                break;
            case "Sc07_Memo":
                // Only moves 0 to 1, so reading the memo again after later steps never resets
                // progress.
                if (check_memo == 0) {
                    check_memo = 1;
                }
                break;
            default:
                break;
            }
        }
        //動かせるオブジェクト2D版
        if (obj2d != null) {
            btn_name = obj2d.name;
            switch (btn_name) {

            }
        }

    }
    public override void TapBtnAction() {
        base.TapBtnAction();
        // The tag comes from the dialogue line currently shown. It switches the ending character's
        // face, swaps the upper screen, or hands back the marbles.
        switch (ui.text.text_gimmic) {
        case "face_01":
            ending_kenta.SetActive(true);
            ending_kenta_face[0].SetActive(true);
            ending_kenta_face[1].SetActive(false);
            break;
        case "face_02":
            ending_kenta.SetActive(true);
            ending_kenta_face[0].SetActive(false);
            ending_kenta_face[1].SetActive(true);
            break;
        case "kenta_off":
            ending_kenta.SetActive(false);
            break;
        case "show_batch":
            ending_kenta.SetActive(false);
            UpscreenChange("St07_Batch");
            break;
        case "show_text":
            ending_kenta.SetActive(true);
            UpscreenChange("TextUp");
            break;
        case "re_get":
            // Gives all five marbles back with one sound. ItemGet is called with false here, as in
            // the boxes' return paths, and with true only in the first pickups.
            ItemGet("item_ball_01", false);
            ItemGet("item_ball_02", false);
            ItemGet("item_ball_03", false);
            ItemGet("item_ball_04", false);
            ItemGet("item_ball_05", false);
            AudioController.Play("item_get");
            break;
        }
    }

    /// <summary>
    /// 戻るボタンの際に発動
    /// </summary>
    public override void BackBtnAction() {
        // Three independent checks. Each one bumps its own counter past the value it tests, so it
        // fires on a single Back press only.
        base.BackBtnAction();
        if (check_memo == 2) {
            check_memo = 3;
            st07_kenta[0].SetActive(false);
            st07_kenta[1].SetActive(true);
        }
        // After the fifth pickup, the next Back reveals the first box and plays line Stage 12.
        // Moving the counter to 6 arms the screen-3 event.
        if (get_ball_cnt == 5) {
            get_ball_cnt = 6;
            st07_input_obj.SetActive(true);
            UpscreenClose();
            UpscreenShow("TextUp", "upscreen");
            TextShow("Stage", 12);
        }
        // clear_flg becomes 1 in ClearEvent, so the Back press that follows the clear dialogue
        // starts the ending exactly once.
        if (clear_flg == 1) {
            clear_flg = 2;
            StartCoroutine(MoveEnding());
        }
    }

    /// <summary>
    /// 特定の画面移動時に処理を行う
    /// 動かし終えた時に発動
    /// </summary>
    public override void LocationEvent(int screen_num) {
        base.LocationEvent(screen_num);
        // Screen 3 plays Event_01 once after the box is revealed (counter 6 to 7). On screen 6 the
        // center move button stays hidden until the memo is read. After the memo is read, arriving
        // there plays line Stage 2 once, the same advance the boy's tap performs.
        switch (screen_num) {
        case 3:
            if (get_ball_cnt == 6) {
                get_ball_cnt = 7;
                event_flg = 1;
                UpscreenShow("TextUp", "upscreen");
                TextShow("Event_01", 0);
            }
            break;
        case 6:
            if (check_memo == 0) {
                ui.tool.move.btn_center.SetActive(false);
            } else if (check_memo == 1) {
                check_memo = 2;
                UpscreenShow("TextUp", "upscreen");
                TextShow("Stage", 2);
            }
            break;
        }
    }

    /// <summary>
    /// 玉ゲットイベント
    /// ビー玉を手に入れて処理する際に使用
    /// </summary>

    public void GetBall01() {
        // Each GetBall method increments get_ball_cnt, adds the marble, and closes the current
        // upper screen before opening the item view with its line. GetBall01 and GetBall01b differ
        // only in the line index.
        get_ball_01 = 1;
        get_ball_cnt++;
        ItemGet("item_ball_01", true);
        UpscreenClose();
        UpscreenShow("item_ball_01", "item");
        TextShow("Item_01", 0);
    }
    public void GetBall01b() {
        get_ball_01 = 1;
        get_ball_cnt++;
        ItemGet("item_ball_01", true);
        UpscreenClose();
        UpscreenShow("item_ball_01", "item");
        TextShow("Item_01", 4);
    }

    public void GetBall02() {
        // Unlike GetBall01 and GetBall03, this path sets no flag. Hiding the object is what
        // prevents a second pickup.
        st07_ball_02.SetActive(false);
        get_ball_cnt++;
        ItemGet("item_ball_02", true);
        UpscreenClose();
        UpscreenShow("item_ball_02", "item");
        TextShow("Item_03", 0);
    }
    public void GetBall03() {
        get_ball_02 = 1;
        get_ball_cnt++;
        ItemGet("item_ball_03", true);
        UpscreenClose();
        UpscreenShow("item_ball_03", "item");
        TextShow("Item_02", 0);
    }
    public void GetBall04() {
        st07_ball_04.SetActive(false);
        get_ball_cnt++;
        ItemGet("item_ball_04", true);
        UpscreenClose();
        UpscreenShow("item_ball_04", "item");
        TextShow("Item_03", 2);
    }
    public void GetBall05() {
        st07_ball_05.SetActive(false);
        get_ball_cnt++;
        ItemGet("item_ball_05", true);
        UpscreenClose();
        UpscreenShow("item_ball_05", "item");
        TextShow("Item_03", 4);
    }

    /// <summary>
    /// アイテム使用イベント
    /// ゲームオブジェクトクリックの際に使用するアイテムをセット
    /// </summary>
    public void UseTest() {
        // If the dummy item is held, it is consumed and shown with line Common 6. Otherwise only
        // line Common 0 is shown, without opening the upper screen.
        if (item.item_state.Contains("item_dummy_01")) {
            ItemUse("item_dummy_01");
            UpscreenShow("item_dummy_01", "upscreen");
            TextShow("Common", 6);
        } else {
            TextShow("Common", 0);
        }
    }

    /// <summary>
    /// 箱イベント
    /// </summary>
    public void InputAction01(int num) {
        // Public entry point for the first box. num is the slot index and must be 0 to 4.
        InputEvent01(num);
    }

    public void InputClear01() {
        StartCoroutine(InputCrearEvent01());
    }

    private void InputEvent01(int num) {
        // An empty slot receives the first held marble in the order 01, 02, 03, 04, 05, and its
        // frame is set to that marble's index 0 to 4. If no marble is held, an empty slot does
        // nothing.
        if (item.item_state.Contains("item_ball_01") && !st07_ball_input[num].GetComponent<SpriteRenderer>().enabled) {
            AudioController.Play("input_01");
            ItemUse("item_ball_01");
            st07_ball_input[num].GetComponent<SpriteController>().ChangeNum(0);
            st07_ball_input[num].GetComponent<SpriteRenderer>().enabled = true;
        } else if (item.item_state.Contains("item_ball_02") && !st07_ball_input[num].GetComponent<SpriteRenderer>().enabled) {
            AudioController.Play("input_01");
            ItemUse("item_ball_02");
            st07_ball_input[num].GetComponent<SpriteController>().ChangeNum(1);
            st07_ball_input[num].GetComponent<SpriteRenderer>().enabled = true;
        } else if (item.item_state.Contains("item_ball_03") && !st07_ball_input[num].GetComponent<SpriteRenderer>().enabled) {
            AudioController.Play("input_01");
            ItemUse("item_ball_03");
            st07_ball_input[num].GetComponent<SpriteController>().ChangeNum(2);
            st07_ball_input[num].GetComponent<SpriteRenderer>().enabled = true;
        } else if (item.item_state.Contains("item_ball_04") && !st07_ball_input[num].GetComponent<SpriteRenderer>().enabled) {
            AudioController.Play("input_01");
            ItemUse("item_ball_04");
            st07_ball_input[num].GetComponent<SpriteController>().ChangeNum(3);
            st07_ball_input[num].GetComponent<SpriteRenderer>().enabled = true;
        } else if (item.item_state.Contains("item_ball_05") && !st07_ball_input[num].GetComponent<SpriteRenderer>().enabled) {
            AudioController.Play("input_01");
            ItemUse("item_ball_05");
            st07_ball_input[num].GetComponent<SpriteController>().ChangeNum(4);
            st07_ball_input[num].GetComponent<SpriteRenderer>().enabled = true;
        } else if (st07_ball_input[num].GetComponent<SpriteRenderer>().enabled == true) {
            st07_ball_input[num].GetComponent<SpriteRenderer>().enabled = false;
            switch (st07_ball_input[num].GetComponent<SpriteController>().GetNowSpriteNum()) {
            case 0:
                AudioController.Play("item_get");
                ItemGet("item_ball_01", false);
                break;
            case 1:
                AudioController.Play("item_get");
                ItemGet("item_ball_02", false);
                break;
            case 2:
                AudioController.Play("item_get");
                ItemGet("item_ball_03", false);
                break;
            case 3:
                AudioController.Play("item_get");
                ItemGet("item_ball_04", false);
                break;
            case 4:
                AudioController.Play("item_get");
                ItemGet("item_ball_05", false);
                break;
            }
        }
        // The solution is checked after every tap, but only once all five slots are filled.
        if (st07_ball_input[0].GetComponent<SpriteRenderer>().enabled == true && st07_ball_input[1].GetComponent<SpriteRenderer>().enabled == true && st07_ball_input[2].GetComponent<SpriteRenderer>().enabled == true && st07_ball_input[3].GetComponent<SpriteRenderer>().enabled == true && st07_ball_input[4].GetComponent<SpriteRenderer>().enabled == true) {
            InputCheck01();
        }
    }

    private void InputCheck01() {
        string set_num = string.Empty;
        // Concatenates the frame numbers as digits. For example, frames 0,1,2,3,4 become "01234",
        // meaning slot i holds marble i+1.
        for (int i = 0; i < st07_ball_input.Length; i++) {
            set_num += st07_ball_input[i].GetComponent<SpriteController>().GetNowSpriteNum();
        }
        // Any other full arrangement simply waits, since slots can be emptied and refilled.
        if (set_num == "01234") {
            InputClear01();
        }
    }

    private IEnumerator InputCrearEvent01() {
        // The flag is set before the delay, so the boy's dialogue changes at once. The first box
        // is swapped for the second, and EventMode blocks input for one second before Event_02
        // plays.
        clear_input_01 = 1;
        st07_input_obj_02.SetActive(true);
        st07_input_obj.SetActive(false);
        EventMode(true);
        yield return new WaitForSeconds(1f);
        EventMode(false);
        UpscreenClose();
        UpscreenShow("TextUp", "upscreen");
        TextShow("Event_02", 0);
    }
    /// <summary>
    /// 箱イベント０２
    /// </summary>
    public void InputAction02(int num) {
        // Public entry point for the second box. num is the slot index and must be 0 to 4.
        InputEvent02(num);
    }

    public void InputClear02() {
        StartCoroutine(ClearEvent());
    }

    public void InputFaild02() {
        StartCoroutine(InputFaildEvent02());
    }

    private void InputEvent02(int num) {
        // Marbles are tried in the order 01 to 05, with no removal branch. Filling a slot disables
        // its collider and swaps its arm. If no marble is held, a hint is shown at num * 2, for
        // example slot 3 shows line Hint 6.
        if (item.item_state.Contains("item_ball_01")) {
            TextClose();
            AudioController.Play("input_01");
            ItemUse("item_ball_01");
            st07_ball_input_02[num].GetComponent<Collider>().enabled = false;
            st07_ball_obj[num].ChangeNum(0);
            st07_arm_01[num].SetActive(false);
            st07_arm_02[num].SetActive(true);
        } else if (item.item_state.Contains("item_ball_02")) {
            TextClose();
            AudioController.Play("input_01");
            ItemUse("item_ball_02");
            st07_ball_input_02[num].GetComponent<Collider>().enabled = false;
            st07_ball_obj[num].ChangeNum(1);
            st07_arm_01[num].SetActive(false);
            st07_arm_02[num].SetActive(true);
        } else if (item.item_state.Contains("item_ball_03")) {
            TextClose();
            AudioController.Play("input_01");
            ItemUse("item_ball_03");
            st07_ball_input_02[num].GetComponent<Collider>().enabled = false;
            st07_ball_obj[num].ChangeNum(2);
            st07_arm_01[num].SetActive(false);
            st07_arm_02[num].SetActive(true);
        } else if (item.item_state.Contains("item_ball_04")) {
            TextClose();
            AudioController.Play("input_01");
            ItemUse("item_ball_04");
            st07_ball_input_02[num].GetComponent<Collider>().enabled = false;
            st07_ball_obj[num].ChangeNum(3);
            st07_arm_01[num].SetActive(false);
            st07_arm_02[num].SetActive(true);
        } else if (item.item_state.Contains("item_ball_05")) {
            TextClose();
            AudioController.Play("input_01");
            ItemUse("item_ball_05");
            st07_ball_input_02[num].GetComponent<Collider>().enabled = false;
            st07_ball_obj[num].ChangeNum(4);
            st07_arm_01[num].SetActive(false);
            st07_arm_02[num].SetActive(true);
        } else {
            TextShow("Hint", num * 2);
        }
        // All five st07_arm_02 objects active means every slot is filled, and only then is the
        // order judged.
        if (st07_arm_02[0].activeSelf == true && st07_arm_02[1].activeSelf == true && st07_arm_02[2].activeSelf == true && st07_arm_02[3].activeSelf == true && st07_arm_02[4].activeSelf == true) {
            InputCheck02();
        }
    }

    private void InputCheck02() {
        string set_num = string.Empty;
        for (int i = 0; i < st07_ball_obj.Length; i++) {
            set_num += st07_ball_obj[i].GetNowSpriteNum();
        }
        // "21034" means slots 0 to 4 hold marbles 03, 02, 01, 04 and 05. Every other full
        // arrangement goes to the failure path.
        if (set_num == "21034") {
            InputClear02();
        } else {
            InputFaild02();
        }
    }

    private IEnumerator InputFaildEvent02() {
        // After a one-second input block, every slot is reopened and its arm reset, all five
        // marbles are returned, and line Stage 10 plays.
        EventMode(true);
        yield return new WaitForSeconds(1f);
        EventMode(false);
        for (int i = 0; i < st07_ball_input_02.Length; i++) {
            st07_ball_input_02[i].GetComponent<Collider>().enabled = true;
            st07_arm_01[i].SetActive(true);
            st07_arm_02[i].SetActive(false);
        }
        ItemGet("item_ball_01", false);
        ItemGet("item_ball_02", false);
        ItemGet("item_ball_03", false);
        ItemGet("item_ball_04", false);
        ItemGet("item_ball_05", false);
        AudioController.Play("item_get");
        TextShow("Stage", 10);
    }
    private IEnumerator ClearEvent() {
        // Locks the top and bottom buttons and disables the sc01, sc05, sc02 and sc03 move objects
        // so navigation stops during the clear.
        btn.top_limiter = true;
        btn.bottom_limiter = true;
        clear_flg = 1;
        screen.sc01_move.SetActive(false);
        screen.sc05_move.SetActive(false);
        screen.sc02_move.SetActive(false);
        screen.sc03_move.SetActive(false);
        ScreenActive(false);
        // Both layers fade out over 1.5 s while the music fades. Only the bottom fade is awaited,
        // since its timing matches the top.
        StartCoroutine(top_fade.FadeOut(1.5f, 1f));
        AudioController.StopMusic(1.5f);
        yield return StartCoroutine(bottom_fade.FadeOut(1.5f, 1f));
        yield return new WaitForSeconds(0.5f);
        // The bottom layer is brought back almost instantly, and its buttons are unlocked so the
        // clear dialogue can be advanced.
        yield return StartCoroutine(bottom_fade.FadeIn(0.01f, 0f));
        AudioController.PlayMusic("ed");
        btn.bottom_limiter = false;
        UpscreenShow("TextUp", "upscreen");
        TextShow("Clear", 0);
        // Shows the ending character with face 0. The face_01, face_02 and kenta_off tags switch
        // it later.
        ending_kenta.SetActive(true);
        ending_kenta_face[0].SetActive(true);
    }
    private IEnumerator MoveEnding() {
        AudioController.StopMusic(1f);
        UpscreenClose();
        ScreenActive(false);
        ui.tool.bottom.obj.SetActive(false);
        // The upper banner is skipped only when use_terminal equals "ios_tablet". Both lower
        // banners are always hidden.
        if (PlayerPrefs.GetString("use_terminal", string.Empty) != "ios_tablet") {
            AdManager.Instance.BannerHide(new[] { "上段バナー" });
        }
        AdManager.Instance.BannerHide(new[] { "下段バナー" });
        AdManager.Instance.BannerHide(new[] { "下段バナーUP" });
        //クリア情報を送るのにクリア情報をセーブする前に行う
        StartCoroutine(ui.clear.ServerSend());
        ui.clear.StageSave();
        // ads_limiter is cleared before the scene change, which then waits on the top fade-in
        // passed to SceneMove.
        ads_limiter = false;
        yield return StartCoroutine(
            SceneMove("Ending",
            ui.top_fade.FadeIn(2f, 0f)
            ));
    }

}
