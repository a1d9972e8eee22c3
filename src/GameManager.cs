/*
 * Runs one puzzle scene: it reads the stage number from the scene name, starts the UI, item and
 * screen managers, and then turns mouse clicks into gimmick actions by hit-testing 2D colliders
 * through the UI camera before 3D colliders through the main camera. Movement goes through
 * LocationMove and LocationFade, which switch the screen, the background sound, the toolbar text
 * and the directional buttons. Close-up views (upscreens), dialogue text, items, menus and ad
 * banners all share the two blocker objects, the toolbar button modes and the ads_limiter flag, so
 * each show call is paired with a close call that undoes the same steps. Virtual hooks
 * (StageUpdate, Gimmic, LocationEvent, TapBtnAction, BackBtnAction) let a stage subclass add its
 * own behaviour on top of this shared flow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : SingletonMonoBehaviour<GameManager>
{
    public GameObject main_camera;
    public GameObject ui_camera;
    public GameObject up_camera;
    public UIManager ui;
    public BtnManager btn;
    public ScreenManager screen;
    public UpscreenManager up_screen;
    public ItemManager item;
    public List<TextEvent> stage_text;
    /// <summary>
    /// Screen index opened at startup; Start passes it to LocationMove as a string, so it takes the
    /// numeric default branch and moves at once with no fade.
    /// </summary>
    public int start_location = 0;
    /// <summary>
    /// While this is 0, fades, upscreens and StageClear show and hide the sc01/sc02/sc03/sc05 move
    /// buttons; any other value leaves them as they are.
    /// </summary>
    [HideInInspector] public int kuso_flg = 0;
    /// <summary>
    /// When 1, the sc01 move button is restored after fades and upscreen closes even when stage_num
    /// is below 3.
    /// </summary>
    [HideInInspector] public int kuso_flg_2 = 0;
    /// <summary>
    /// When 1, the sc05 move button is restored after fades and upscreen closes even when stage_num
    /// is below 5.
    /// </summary>
    [HideInInspector] public int kuso_flg_4 = 0;

    //StageSelect
    public string hint_dl { get; set; }
    /// <summary>
    /// Filled by HintTextInit and handed to the hint panel together with hint_dl and hint2_dl.
    /// </summary>
    public string answer_dl { get; set; }
    public string hint2_dl { get; set; }

    //State
    public int stage_num { get; set; }
    /// <summary>
    /// Index into the parameters of the running TextEvent; TextChange advances it and TextClose
    /// resets it to 0.
    /// </summary>
    public int text_pointer { get; set; }
    /// <summary>
    /// Set for 0.05 s after each 3D hit by GimmicLimiter; while true, Gimmic ignores every click.
    /// </summary>
    public bool gimmic_limiter { get; set; }
    /// <summary>
    /// When true, every banner and rectangle swap guarded by it is skipped; StageClear sets it back
    /// to false.
    /// </summary>
    public bool ads_limiter { get; set; }
    public int intro_flg { get; set; }
    public int clear_flg { get; set; }

    /// <summary>
    /// Runs before Start, so stage_num is already set when Start and any subclass read it.
    /// </summary>
    protected virtual void Awake()
    {
        // A scene named like "Stage03" gives Substring(5) = "03", so stage_num = 3; scenes without
        // "Stage" in the name get -1, which also keeps the stage-only code in OnApplicationPause
        // from running.
        if (SceneManager.GetActiveScene().name.Contains("Stage"))
        {
            stage_num = int.Parse(SceneManager.GetActiveScene().name.Substring(5));
        }
        else
        {
            stage_num = -1;
        }
        ui.SetBlackScreen();
    }

    /// <summary>
    /// Runs as a coroutine: the managers are initialised first, because LocationMove then reads
    /// screen.now_screen and updates the toolbar.
    /// </summary>
    protected virtual IEnumerator Start()
    {
        ui.InitUI();
        item.InitItem();
        screen.InitScreen();
        up_screen.InitUpscreen();
        // Blocks screen input while the intro is set up.
        screen.blocker.SetActive(true);
        LocationMove("" + start_location);
        // The ad setup starts after a one-second delay and runs alongside the hint download, which
        // Start waits for before going on.
        yield return new WaitForSeconds(1f);
        StartCoroutine(AdsInit());
        yield return StartCoroutine(HintTextInit(stage_num));

        // Same thresholds as the checks in LocationFade and UpscreenClose: the sc01 move button
        // appears from stage 3 and the sc05 move button from stage 5.
        if (stage_num > 2)
        {
            screen.sc01_move.SetActive(true);
        }
        if (stage_num > 4)
        {
            screen.sc05_move.SetActive(true);
        }
    }

    protected void InitStage()
    {

    }

    /// <summary>
    /// Does nothing when no AdManager instance exists, so the scene can run without ads.
    /// </summary>
    protected IEnumerator AdsInit()
    {
        if (AdManager.Instance != null)
        {
            AdManager.Instance.Init();
        }
        yield return null;
    }

    /// <summary>
    /// The three loads share ui.text_dl, so each value is read right after its own Init and before
    /// the next Init. The hint01 and hint02 sets are both read under the key "hint", and the answer
    /// set under "answer".
    /// </summary>
    protected IEnumerator HintTextInit(int num)
    {
        yield return ui.text_dl.Init(num, new string[1] { "hint01" });
        hint_dl = ui.text_dl.GetData("hint");
        yield return ui.text_dl.Init(num, new string[1] { "answer" });
        answer_dl = ui.text_dl.GetData("answer");
        yield return ui.text_dl.Init(num, new string[1] { "hint02" });
        hint2_dl = ui.text_dl.GetData("hint");
        ui.hint.SetHintText(hint_dl, answer_dl, hint2_dl);
    }

    /// <summary>
    /// Each left click hit-tests the UI camera's 2D colliders first; the 3D raycast from
    /// Camera.main runs only when no 2D collider is under the pointer, so a UI element over a 3D
    /// object wins.
    /// </summary>
    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            Camera tempcamera = ui_camera.GetComponent<Camera>();
            // ScreenToWorldPoint on the UI camera turns the pixel position into that camera's
            // world plane, where Physics2D.OverlapPoint can test it.
            Vector2 tempcamerapos = tempcamera.ScreenToWorldPoint(Input.mousePosition);
            Collider2D hit2d = Physics2D.OverlapPoint(tempcamerapos);

            if (hit2d)
            {
                Gimmic(null, hit2d.transform);
            }
            else if (Physics.Raycast(ray, out hit, Mathf.Infinity))
            {
                Gimmic(hit.transform, null);
            }
        }
        // Called every frame, whether or not there was a click.
        StageUpdate();
    }

    protected virtual void StageUpdate()
    {

    }

    /// <summary>
    /// Called from Update with one transform set and the other null. A 3D hit whose name matches an
    /// upscreen object opens that upscreen, then is passed to CommonGimmic by name, then starts the
    /// short input lock.
    /// </summary>
    protected virtual void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        string obj3d_name = string.Empty;
        string obj2d_name = string.Empty;
        if (gimmic_limiter)
        {
            return;
        }
        if (obj3d != null)
        {
            obj3d_name = obj3d.name;

            // The loop does not stop at the first match, so if several upscreen objects share the
            // name, UpscreenShow runs once for each of them.
            for (int i = 0; i < up_screen.objects.Count; i++)
            {
                if (up_screen.objects[i].transform.name == obj3d_name)
                {
                    AudioController.Play("upscreen");
                    UpscreenShow(obj3d_name);
                }
            }
            CommonGimmic(obj3d_name);
            StartCoroutine(GimmicLimiter());
        }

        if (obj2d != null)
        {
            obj2d_name = obj2d.name;
        }
    }

    /// <summary>
    /// Maps collider names to shared actions. The move names fade to a fixed screen (Sc01_Move to
    /// 0, Sc02_Move to 3, Sc03_Move to 4, Sc05_Move to 6). The Close names also clear any open text
    /// before toggling. Names with no case do nothing here, which leaves them to subclass
    /// overrides.
    /// </summary>
    public void CommonGimmic(string obj_name)
    {
        switch (obj_name)
        {
            case "Sc01_Move":
                AudioController.Play("btn_move");
                StartCoroutine(LocationFade(0));
                break;
            case "Sc02_Move":
                AudioController.Play("btn_move");
                StartCoroutine(LocationFade(3));
                break;
            case "Sc03_Move":
                AudioController.Play("btn_move");
                StartCoroutine(LocationFade(4));
                break;
            case "Sc05_Move":
                AudioController.Play("btn_move");
                StartCoroutine(LocationFade(6));
                break;
            case "Sc03_Box_Open":
                Sc03_Box_Open(false, true);
                break;
            case "Sc03_Box_Close":
                TextClose();
                Sc03_Box_Open(true, true);
                break;
            case "Sc04_Box_Open":
                Sc04_Box_Open(false, true);
                break;
            case "Sc04_Box_Close":
                TextClose();
                Sc04_Box_Open(true, true);
                break;
            case "Sc04_Book_Open":
                Sc04_Book_Open(false, true);
                break;
            case "Sc04_Book_Close":
                TextClose();
                Sc04_Book_Open(true, true);
                break;
            case "Sc01_DogHead_01":
                StartCoroutine(Sc01_DogContact_01());
                break;
            case "Sc01_DogHead_02":
                StartCoroutine(Sc01_DogContact_02());
                break;
        }
    }

    /// <summary>
    /// Locks input for 0.05 s so that a single click cannot trigger two gimmicks in a row.
    /// </summary>
    IEnumerator GimmicLimiter()
    {
        gimmic_limiter = true;
        yield return new WaitForSeconds(.05f);
        gimmic_limiter = false;
    }

    /// <summary>
    /// "left", "right" and "center" look up a target screen from the current one and start a fade,
    /// which returns at once because LocationFade does its own toolbar and event updates. Any other
    /// string must parse as a screen index and is applied at once.
    /// </summary>
    public void LocationMove(string move)
    {
        int now_screen = screen.now_screen;
        switch (move)
        {
            // The direction tables: left goes 1→0, 2→1, 3→5, 5→3; right goes 0→1, 1→2, 5→3, 6→7;
            // center goes 3→2, 4→3, 6→5, 7→6.
            case "left":
                switch (now_screen)
                {
                    case 1:
                        StartCoroutine(LocationFade(0));
                        return;
                    case 2:
                        StartCoroutine(LocationFade(1));
                        return;
                    case 3:
                        StartCoroutine(LocationFade(5));
                        return;
                    case 5:
                        StartCoroutine(LocationFade(3));
                        return;
                }
                // A direction with no entry for the current screen breaks out without moving, but
                // still refreshes the toolbar and fires LocationEvent for the same screen.
                break;
            case "right":
                switch (now_screen)
                {
                    case 0:
                        StartCoroutine(LocationFade(1));
                        return;
                    case 1:
                        StartCoroutine(LocationFade(2));
                        return;
                    case 5:
                        StartCoroutine(LocationFade(3));
                        return;
                    case 6:
                        StartCoroutine(LocationFade(7));
                        return;
                }
                break;
            case "center":
                switch (now_screen)
                {
                    case 3:
                        StartCoroutine(LocationFade(2));
                        return;
                    case 4:
                        StartCoroutine(LocationFade(3));
                        return;
                    case 6:
                        StartCoroutine(LocationFade(5));
                        return;
                    case 7:
                        StartCoroutine(LocationFade(6));
                        return;
                }
                break;
            default:
                // int.Parse throws on any string that is not a number, so callers may pass only
                // the three direction words or a screen index.
                screen.ScreenMove(int.Parse(move));
                break;
        }

        // Read again after ScreenMove, so the toolbar and LocationEvent see the new screen.
        now_screen = screen.now_screen;
        ui.tool.ChangeLocationText(now_screen);
        ui.tool.ChangeBtnMove(screen.now_screen);
        LocationEvent(now_screen);
    }

    /// <summary>
    /// The move buttons and the toolbars are hidden and the music is stopped, the screen fades to
    /// black, the screen is switched while the view is covered, then the new location's sound
    /// starts and the view fades back in. With the default time of 0.6 s, the pause between the two
    /// fades is 0.5 s.
    /// </summary>
    public IEnumerator LocationFade(int move, float time = 0.6f)
    {
        if (kuso_flg == 0)
        {
            screen.sc01_move.SetActive(false);
            screen.sc05_move.SetActive(false);
            screen.sc02_move.SetActive(false);
            screen.sc03_move.SetActive(false);
        }
        ui.tool.top.obj.SetActive(false);
        ui.tool.bottom.obj.SetActive(false);

        StageSound(-1, 1f);
        yield return StartCoroutine(ui.top_fade.FadeIn(time, 0f));
        screen.ScreenMove(move);
        int now_location = screen.now_screen;
        // The new sound starts 0.1 s before the fade-out begins, so the music is already playing
        // as the scene shows again.
        yield return new WaitForSeconds(time - 0.1f);
        StageSound(now_location, 1f);
        yield return StartCoroutine(ui.top_fade.FadeOut(time, 1f));
        ui.tool.top.obj.SetActive(true);
        ui.tool.bottom.obj.SetActive(true);

        // Restores the same buttons hidden at the start, using the stage and flag rules that
        // UpscreenClose also uses.
        if (kuso_flg == 0)
        {
            if ((stage_num >= 3) || (kuso_flg_2 == 1))
            {
                screen.sc01_move.SetActive(true);
            }
            if ((stage_num >= 5) || (kuso_flg_4 == 1))
            {
                screen.sc05_move.SetActive(true);
            }
            screen.sc02_move.SetActive(true);
            screen.sc03_move.SetActive(true);
        }
        ui.tool.ChangeLocationText(now_location);
        ui.tool.ChangeBtnMove(screen.now_screen);
        LocationEvent(now_location);
    }

    public virtual void LocationEvent(int screen_num)
    {

    }

    /// <summary>
    /// -1 stops the music with a fade of the given time, and 0 to 7 pick a background track for
    /// that screen. The time argument is used only for -1. Screen 4 plays at volume 0.6 and the
    /// others at 1. Any other number changes nothing.
    /// </summary>
    public void StageSound(int screen_num, float time = 1f)
    {
        switch (screen_num)
        {
            case -1:
                AudioController.StopMusic(time);
                break;
            case 0:
                AudioController.SetCategoryVolume("BGM", 1);
                AudioController.PlayMusic("bgs_01");
                break;
            case 1:
                AudioController.SetCategoryVolume("BGM", 1);
                AudioController.PlayMusic("bgs_01");
                break;
            case 2:
                AudioController.SetCategoryVolume("BGM", 1);
                AudioController.PlayMusic("bgs_02");
                break;
            case 3:
                AudioController.SetCategoryVolume("BGM", 1);
                AudioController.PlayMusic("bgs_02");
                break;
            case 4:
                AudioController.SetCategoryVolume("BGM", 0.6f);
                AudioController.PlayMusic("bgs_02");
                break;
            case 5:
                AudioController.SetCategoryVolume("BGM", 1);
                AudioController.PlayMusic("bgs_02");
                break;
            case 6:
                AudioController.SetCategoryVolume("BGM", 1);
                AudioController.PlayMusic("bgs_03");
                break;
            case 7:
                AudioController.SetCategoryVolume("BGM", 1);
                AudioController.PlayMusic("bgs_02");
                break;
        }
    }

    /// <summary>
    /// The music, the upscreen, input, the bottom toolbar, the move buttons and the banners are all
    /// shut down before the clear screen shows. The server send runs alongside ClearShow, which is
    /// the only step this coroutine waits for.
    /// </summary>
    public IEnumerator StageClear()
    {
        AudioController.StopMusic(1f);
        UpscreenClose();
        ScreenActive(false);
        ui.tool.bottom.obj.SetActive(false);
        screen.sc01_move.SetActive(false);        
        screen.sc05_move.SetActive(false);
        screen.sc02_move.SetActive(false);
        screen.sc03_move.SetActive(false);


        // The top banner is skipped when the stored "use_terminal" preference is "ios_tablet";
        // AdsBanner and EventMode use the same rule.
        if (PlayerPrefs.GetString("use_terminal", string.Empty) != "ios_tablet")
        {
            AdManager.Instance.BannerHide("上段バナー");
        }
        AdManager.Instance.BannerHide("下段バナー");
        AdManager.Instance.BannerHide("下段バナーUP");
        StartCoroutine(ui.clear.ServerSend());
        ui.clear.StageSave();
        ads_limiter = false;
        yield return StartCoroutine(ui.clear.ClearShow());
    }

    /// <summary>
    /// Opens a close-up view. The screen is blocked, the toolbar switches to action mode with only
    /// the back button, and the bottom banner is swapped for its UP variant. The situation argument
    /// picks the sound: "upscreen" plays one, while "item" and "soundoff" stay silent.
    /// </summary>
    public void UpscreenShow(string upscreen_name, string situation = "upscreen")
    {
        screen.blocker.SetActive(true);
        ui.tool.ChangeBtnMode("action");
        ui.tool.ChangeBtnAction("back");
        up_screen.Show(upscreen_name);
        UpscreenSituation(situation);
        if (!ads_limiter)
        {
            AdsUpBanner(true);
        }
        ui.tool.top.location_frame.SetActive(false);
        if (kuso_flg == 0)
        {
            screen.sc01_move.SetActive(false);
            screen.sc05_move.SetActive(false);
            screen.sc02_move.SetActive(false);
            screen.sc03_move.SetActive(false);
        }
    }

    /// <summary>
    /// Opens the view from scratch when none is open; otherwise only the content is swapped, so the
    /// blocker, the buttons and the banners stay as they are.
    /// </summary>
    public void UpscreenChange(string upscreen_name)
    {
        if (up_screen.now_up == string.Empty)
        {
            UpscreenShow(upscreen_name);
        }
        else
        {
            up_screen.Change(upscreen_name);
        }
    }

    /// <summary>
    /// Closes the whole upscreen when there is no previous view to return to; otherwise goes back
    /// one step.
    /// </summary>
    public void UpscreenBack()
    {
        if (up_screen.prev_up == string.Empty)
        {
            UpscreenClose();
        }
        else
        {
            up_screen.Back();
        }
    }

    /// <summary>
    /// Undoes UpscreenShow step by step and also closes any open text.
    /// </summary>
    public void UpscreenClose()
    {
        screen.blocker.SetActive(false);
        ui.tool.ChangeBtnAction("all");
        ui.tool.ChangeBtnMode("move");
        up_screen.Close();
        TextClose();
        if (!ads_limiter)
        {
            AdsUpBanner(false);
        }
        ui.tool.top.location_frame.SetActive(true);

        if (kuso_flg == 0)
        {
            if ((stage_num >= 3) || (kuso_flg_2 == 1))
            {
                screen.sc01_move.SetActive(true);
            }
            if ((stage_num >= 5) || (kuso_flg_4 == 1))
            {
                screen.sc05_move.SetActive(true);
            }
            screen.sc02_move.SetActive(true);
            screen.sc03_move.SetActive(true);
        }
    }

    void UpscreenSituation(string situation)
    {
        switch (situation)
        {
            case "upscreen":
                AudioController.Play("upscreen");
                break;
            case "item":
                break;
            case "soundoff":
                break;
        }
    }

    /// <summary>
    /// With text_num at -1, the event starts from its first line. The text frames open and the
    /// upscreen blocker is turned on before the first TextEvent whose event_name matches begins
    /// scrolling.
    /// </summary>
    public void TextShow(string text_name, int text_num = -1)
    {
        if (text_num == -1)
        {
            text_pointer = 0;
        }
        else
        {
            text_pointer = text_num;
        }

        ui.tool.bottom.text_frame.SetActive(true);
        ui.tool.bottom.chara_frame.SetActive(true);
        ui.tool.ChangeBtnAction("tap");
        up_screen.blocker.SetActive(true);

        for (int i = 0; i < stage_text.Count; i++)
        {
            if (stage_text[i].event_name == text_name)
            {
                StartCoroutine(TextRun(stage_text[i], text_pointer, "scroll"));
                break;
            }
        }
    }

    /// <summary>
    /// Bound to taps during text. If the current line has finished scrolling, the next line starts;
    /// if not, the same line is shown in full at once, which needs a second tap to move on.
    /// </summary>
    public void TextChange()
    {
        TextEvent text_event = ui.text.now_event;
        if (ui.text.text_completed)
        {
            text_pointer++;
            StartCoroutine(TextRun(text_event, text_pointer, "scroll"));
        }
        else
        {
            StartCoroutine(TextRun(text_event, text_pointer, "skip"));
        }
    }

    /// <summary>
    /// Resets the pointer and clears now_event, so a later TextChange has no event to continue.
    /// </summary>
    public void TextClose()
    {
        text_pointer = 0;
        ui.tool.bottom.text_frame.SetActive(false);
        ui.tool.bottom.chara_frame.SetActive(false);
        ui.text.now_event = null;
        ui.chara.CharacterHide("all");
        ui.chara.name_frame.SetActive(false);
    }

    /// <summary>
    /// When a line has finished showing, clears ui.text.text_gimmic; subclasses may override this.
    /// </summary>
    public virtual void TapBtnAction()
    {
        if (ui.text.text_completed)
        {
            ui.text.text_gimmic = "";
        }
    }

    /// <summary>
    /// When text has finished, closes either the upscreen (if the current view is "TextUp") or only
    /// the text. Then any open sc03/sc04 box or book view is reset without sound.
    /// </summary>
    public virtual void BackBtnAction()
    {
        if (ui.text.text_completed)
        {
            CommonText(up_screen.now_up);
        }
        if (up_screen.sc03_box_open[0].activeSelf)
        {
            Sc03_Box_Open(false, false);
        }
        if (up_screen.sc04_box_open[0].activeSelf)
        {
            Sc04_Box_Open(false, false);
        }
        if (up_screen.sc04_book_open[0].activeSelf)
        {
            Sc04_Book_Open(false, false);
        }
    }

    public void CommonText(string obj_name)
    {
        switch (obj_name)
        {
            case "TextUp":
                UpscreenClose();
                break;
            default:
                TextClose();
                break;
        }
    }

    /// <summary>
    /// Shows one line of an event. The line after text_num decides whether this is the last one: a
    /// parameter whose character is End marks the end, so each event's parameter list must end with
    /// such an entry.
    /// </summary>
    IEnumerator TextRun(TextEvent text_event, int text_num, string mode)
    {
        UILabel label = ui.text.text_labels;
        int pos = text_event.parameters[text_num].text_position;
        SelectCharacter chara = text_event.parameters[text_num].character;
        SelectSituation situ = text_event.parameters[text_num].situation;
        Color text_color = text_event.parameters[text_num].text_color;
        bool endmode = text_event.parameters[text_num + 1].character == SelectCharacter.End;

        TextCharacter(chara, situ);
        ui.text.now_event = text_event;

        label.color = text_color;
        // Narration lines (character None or System) hide the name plate.
        if (chara == SelectCharacter.None)
        {
            ui.chara.name_frame.SetActive(false);
        }
        else if (chara == SelectCharacter.System)
        {
            ui.chara.name_frame.SetActive(false);
        }
        else
        {
            ui.chara.name_frame.SetActive(true);
        }

        // Item buttons work only while the last line is shown, so items cannot be used in the
        // middle of a conversation.
        if (endmode)
        {
            item.ItemBtnActive(true);
        }
        else
        {
            item.ItemBtnActive(false);
        }

        // 0, 1 and 2 align the text top-left, top-centre and top-right; any other value keeps the
        // previous pivot.
        switch (pos)
        {
            case 0:
                label.GetComponent<UIWidget>().pivot = UIWidget.Pivot.TopLeft;
                break;
            case 1:
                label.GetComponent<UIWidget>().pivot = UIWidget.Pivot.Top;
                break;
            case 2:
                label.GetComponent<UIWidget>().pivot = UIWidget.Pivot.TopRight;
                break;
        }

        // In scroll mode this coroutine waits for the scroll to finish, so the end-of-event step
        // below runs only after the full line has been shown.
        if (mode == "scroll")
        {
            yield return StartCoroutine(ui.text.TextScrollShow(label, text_event, text_num));
        }
        else if (mode == "skip")
        {
            ui.text.TextSkipShow(label, text_event, text_num);
        }

        // After the last line, the upscreen blocker is removed and the back button is offered.
        if (endmode)
        {
            up_screen.blocker.SetActive(false);
            ui.tool.ChangeBtnAction("back");
        }
    }

    /// <summary>
    /// The name plate text comes from the key "tool_text_name_" plus the character name. The
    /// Single_ and TextOnly situations clear every slot before showing the character; the Multi_
    /// situations clear only their own slot, so characters in other slots stay on screen.
    /// </summary>
    void TextCharacter(SelectCharacter select_chara, SelectSituation select_situ)
    {
        string chara_name = ui.chara.CharacterName(select_chara);
        ui.chara.name_text.Change("tool_text_name_" + chara_name);

        switch (select_situ)
        {
            case SelectSituation.None:
                ui.chara.CharacterShow(select_chara, "None");
                break;
            case SelectSituation.Single_Left:
                ui.chara.CharacterHide("all");
                ui.chara.CharacterShow(select_chara, "Left");
                break;
            case SelectSituation.Single_Right:
                ui.chara.CharacterHide("all");
                ui.chara.CharacterShow(select_chara, "Right");
                break;
            case SelectSituation.Single_Center:
                ui.chara.CharacterHide("all");
                ui.chara.CharacterShow(select_chara, "Center");
                break;
            case SelectSituation.Multi_Left:
                ui.chara.CharacterHide("left");
                ui.chara.CharacterShow(select_chara, "Left");
                break;
            case SelectSituation.Multi_Right:
                ui.chara.CharacterHide("right");
                ui.chara.CharacterShow(select_chara, "Right");
                break;
            case SelectSituation.Multi_Center:
                ui.chara.CharacterHide("center");
                ui.chara.CharacterShow(select_chara, "Center");
                break;
            case SelectSituation.TextOnly:
                ui.chara.CharacterHide("all");
                ui.chara.CharacterShow(select_chara, "TextOnly");
                break;
        }
    }

    /// <summary>
    /// With use false, no sound is played; the flag is also passed on to ItemEnable.
    /// </summary>
    public void ItemGet(string item_name, bool use = true)
    {
        if (use)
        {
            AudioController.Play("item_get");
        }
        item.ItemEnable(item_name, use);
    }

    /// <summary>
    /// Selecting an item changes its state. When the new state contains "_up", the item's sprite
    /// opens as a silent upscreen and its description is shown in the text frame.
    /// </summary>
    public void ItemSelect(int item_num)
    {
        item.ChangeItemState(item_num);
        AudioController.Play("btn_item");
        if (item.item_state.Contains("_up"))
        {
            string upsprite_name = item.item_sprite[item_num].GetAtlasSprite().name;

            // When an item view is already open, UpscreenBack runs first; otherwise the whole
            // upscreen closes. In both cases the new one then opens.
            if (up_screen.now_up.Contains("item"))
            {
                UpscreenBack();
                UpscreenShow(upsprite_name, "soundoff");
            }
            else
            {
                UpscreenClose();
                UpscreenShow(upsprite_name, "soundoff");
            }

            UILabel label = ui.text.text_labels;
            ItemDataList data = item.item_setting.data;
            string text = string.Empty;
            // The description is the text of the first entry whose sprite_name equals the slot's
            // box_state; with no match the label is left empty.
            for (int i = 0; i < data.Count; i++)
            {
                if (data[i].sprite_name == item.box_state[item_num])
                {
                    text = data[i].text;
                    break;
                }
            }

            // The running scroll is stopped so that it does not write over the item text set
            // below.
            ui.text.StopScroll();
            up_screen.blocker.SetActive(false);
            label.color = Color.white;
            label.text = string.Empty;
            label.text = text;
            label.GetComponent<UIWidget>().pivot = UIWidget.Pivot.Left;
            ui.tool.bottom.text_frame.SetActive(true);
            ui.tool.bottom.chara_frame.SetActive(true);
            ui.tool.ChangeBtnAction("back");
        }
    }

    public void ItemUse(string item_name)
    {
        item.ItemDisable(item_name);
    }

    #region Scene
    /// <summary>
    /// Locks every button and hides both rectangle ads, optionally waits for the given fade, then
    /// loads a scene. "Next" from stage 8 goes to Result, and "Start" loads "Opening". A name that
    /// matches none of the cases loads no scene.
    /// </summary>
    public IEnumerator SceneMove(string scene_name, IEnumerator fade = null)
    {
        btn.AllBtnLimiter(true);
        if (AdManager.Instance != null)
        {
            AdManager.Instance.RectangleHide("レクタングル");
            AdManager.Instance.RectangleHide("上段レクタングル");
        }
        if (fade != null)
        {
            yield return StartCoroutine(fade);
        }
        if (scene_name.Contains("Stage"))
        {
            SceneManager.LoadScene(scene_name);
        }
        else
        {
            switch (scene_name)
            {
                case "Title":
                    SceneManager.LoadScene("Title");
                    break;
                case "Select":
                    SceneManager.LoadScene("Select");
                    break;
                case "Next":
                    if (stage_num == 8)
                    {
                        SceneManager.LoadScene("Result");
                    }
                    else
                    {
                        Next_Retry("next");
                    }
                    break;
                case "Retry":
                    Next_Retry("retry");
                    break;
                case "Result":
                    SceneManager.LoadScene("Result");
                    break;
                case "Ending":
                    SceneManager.LoadScene("Ending");
                    break;
                case "Start":
                    SceneManager.LoadScene("Opening");
                    break;
            }
        }
    }

    /// <summary>
    /// Builds a two-digit stage scene name. For example, "next" from stage 7 gives tens 0 and ones
    /// 8, so "Stage08" loads; "retry" on stage 12 gives tens 1 and ones 2, so "Stage12" reloads.
    /// </summary>
    void Next_Retry(string mode)
    {
        int stage_tens = 0;
        int stage_ones = 0;

        if (mode == "next")
        {
            stage_tens = ((stage_num + 1) / 10) % 10;
            stage_ones = (stage_num + 1) % 10;
        }
        else if (mode == "retry")
        {
            stage_tens = (stage_num / 10) % 10;
            stage_ones = stage_num % 10;
        }
        SceneManager.LoadScene("Stage" + stage_tens + stage_ones);
    }
    #endregion

    /// <summary>
    /// Acts only when AdUtility.IsAd is true. Pausing the app pauses all audio. Resuming inside a
    /// stage (stage_num above 0) unpauses the audio and shows an interstitial unless ads_limiter is
    /// set.
    /// </summary>
    private void OnApplicationPause(bool Pause)
    {
        if (AdUtility.IsAd)
        {
            if (!Pause)
            {
                if (stage_num > 0)
                {
                    if (AudioController.Instance != null)
                    {
                        AudioController.UnpauseAll(0f);
                    }
                    if (!ads_limiter)
                    {
                        AdInterstitial.Instance.InterstitialShow();
                    }
                }
            }
            else
            {
                if (AudioController.Instance != null)
                {
                    AudioController.PauseAll(0f);
                }
            }
        }
    }

    #region MenuFunction
    //Menu
    public void MenuShow()
    {
        if (!ads_limiter)
        {
            AdsBanner(false);
            AdsRectangle(true);
        }
        screen.blocker.SetActive(true);
        up_screen.blocker.SetActive(true);
        ui.menu.MenuChange(true);
    }

    /// <summary>
    /// Keeps the screen blocker on if an upscreen is still open, so closing the menu does not free
    /// input under the close-up view.
    /// </summary>
    public void MenuClose()
    {
        if (!ads_limiter)
        {
            AdsBanner(true);
            AdsRectangle(false);
        }
        up_screen.blocker.SetActive(false);
        if (up_screen.now_up == string.Empty)
        {
            screen.blocker.SetActive(false);
        }
        ui.menu.MenuChange(false);
    }

    //Joint
    public IEnumerator ShowJoint()
    {
        if (PlayerPrefs.GetInt("clear_mode", 0) == 0)
        {
            yield return StartCoroutine(ui.clear.ClearHide_A());
        }
        btn.system_limiter = false;
        ui.joint.obj.SetActive(true);
        if (!ads_limiter)
        {
            AdsBanner(false);
            AdsRectangle(true);
        }
    }

    //Hint
    public void HintMenuShow()
    {
        // The banners are swapped for the hint rectangle. The OnceMolding[0] flag makes
        // HintLabelMolding start only the first time the panel opens.
        if (!ads_limiter)
        {
            AdsBanner(false);
            AdsHint(true);
        }
        screen.blocker.SetActive(true);
        up_screen.blocker.SetActive(true);
        ui.hint.obj.SetActive(true);
        if (!ui.hint.OnceMolding[0])
        {
            ui.hint.OnceMolding[0] = true;
            StartCoroutine(ui.hint.HintLabelMolding());
        }
        ScreenActive(false);
    }

    /// <summary>
    /// Like MenuClose, this keeps the screen blocker on while an upscreen is open.
    /// </summary>
    public void HintMenuClose()
    {
        if (!ads_limiter)
        {
            AdsBanner(true);
            AdsHint(false);
        }
        up_screen.blocker.SetActive(false);
        if (up_screen.now_up == string.Empty)
        {
            screen.blocker.SetActive(false);
        }
        ui.hint.obj.SetActive(false);
    }

    public void HintTabChange(int tab_num)
    {
        ui.hint.TabChange(tab_num);
    }

    //Ad
    public void ScreenActive(bool enable)
    {
        screen.blocker.SetActive(!enable);
        up_screen.blocker.SetActive(!enable);
    }

    /// <summary>
    /// When enabled, hides the banners and both toolbars and blocks input for a scripted event;
    /// when disabled, shows the banners (not the UP variant) and turns all of these back on. The
    /// banner part is skipped when ads_limiter is set.
    /// </summary>
    public void EventMode(bool enabled)
    {
        if (!ads_limiter)
        {
            if (enabled)
            {
                if (PlayerPrefs.GetString("use_terminal", string.Empty) != "ios_tablet")
                {
                    AdManager.Instance.BannerHide("上段バナー");
                }
                AdManager.Instance.BannerHide("下段バナー");
                AdManager.Instance.BannerHide("下段バナーUP");
            }
            else
            {
                if (PlayerPrefs.GetString("use_terminal", string.Empty) != "ios_tablet")
                {
                    AdManager.Instance.BannerShow("上段バナー");
                }
                AdManager.Instance.BannerShow("下段バナー");
            }
        }
        ui.tool.top.obj.SetActive(!enabled);
        ui.tool.bottom.obj.SetActive(!enabled);
        ScreenActive(!enabled);
    }

    /// <summary>
    /// Hiding also removes the UP variant of the bottom banner, while showing brings back only the
    /// plain bottom banner.
    /// </summary>
    public void AdsBanner(bool show)
    {
        if (show)
        {
            if (PlayerPrefs.GetString("use_terminal", string.Empty) != "ios_tablet")
            {
                AdManager.Instance.BannerShow("上段バナー");
            }
            AdManager.Instance.BannerShow("下段バナー");
        }
        else
        {
            if (PlayerPrefs.GetString("use_terminal", string.Empty) != "ios_tablet")
            {
                AdManager.Instance.BannerHide("上段バナー");
            }
            AdManager.Instance.BannerHide("下段バナー");
            AdManager.Instance.BannerHide("下段バナーUP");
        }
    }

    /// <summary>
    /// Swaps the two bottom banners so that only one of them is shown at a time: the UP variant
    /// while an upscreen is open, and the plain one otherwise.
    /// </summary>
    public void AdsUpBanner(bool show)
    {
        if (show)
        {
            AdManager.Instance.BannerHide("下段バナー");
            AdManager.Instance.BannerShow("下段バナーUP");
        }
        else
        {
            AdManager.Instance.BannerHide("下段バナーUP");
            AdManager.Instance.BannerShow("下段バナー");
        }
    }

    public void AdsRectangle(bool show)
    {
        if (show)
        {
            AdManager.Instance.RectanShow("レクタングル");
        }
        else
        {
            AdManager.Instance.RectangleHide("レクタングル");
        }
    }

    public void AdsHint(bool show)
    {
        if (show)
        {
            AdManager.Instance.RectanShow("上段レクタングル");
        }
        else
        {
            AdManager.Instance.RectangleHide("上段レクタングル");
        }
    }
    #endregion

    //Action
    public void Sc03_Box_Open(bool open, bool sound = true)
    {
        if (sound)
        {
            AudioController.Play("open_01");
        }
        up_screen.sc03_box_open[0].SetActive(open);
        up_screen.sc03_box_open[1].SetActive(!open);
    }
    public void Sc04_Box_Open(bool open, bool sound = true)
    {
        if (sound)
        {
            AudioController.Play("open_02");
        }

        up_screen.sc04_box_open[0].SetActive(open);
        up_screen.sc04_box_open[1].SetActive(!open);
    }
    public void Sc04_Book_Open(bool open, bool sound = true)
    {
        if (sound)
        {
            AudioController.Play("open_04");
        }

        up_screen.sc04_book_open[0].SetActive(open);
        up_screen.sc04_book_open[1].SetActive(!open);
    }

    /// <summary>
    /// Counts taps on the first dog. The first three taps raise dog_count_01 from 0 to 3. The
    /// fourth tap finds 3, resets the count, and plays the alpha tween on the second object. The
    /// collider is turned off during each wait (0.8 s or 0.5 s) so that taps during the sound are
    /// ignored.
    /// </summary>
    public virtual IEnumerator Sc01_DogContact_01()
    {
        if (up_screen.dog_count_01 == 3)
        {
            up_screen.dog_count_01 = 0;
            up_screen.sc01_dog_01[0].GetComponent<Collider>().enabled = false;
            up_screen.sc01_dog_01[1].GetComponent<TweenAlpha>().ResetToBeginning();
            up_screen.sc01_dog_01[1].GetComponent<TweenAlpha>().PlayForward();
            AudioController.Play("st02_dog_01");
            yield return new WaitForSeconds(.8f);
            up_screen.sc01_dog_01[0].GetComponent<Collider>().enabled = true;
        }
        else
        {
            up_screen.dog_count_01++;
            up_screen.sc01_dog_01[0].GetComponent<Collider>().enabled = false;
            AudioController.Play("st02_dog_01");
            yield return new WaitForSeconds(.5f);
            up_screen.sc01_dog_01[0].GetComponent<Collider>().enabled = true;
        }
    }
    /// <summary>
    /// Same tap counting as Sc01_DogContact_01, but it uses dog_count_02 and the sc01_dog_02
    /// objects.
    /// </summary>
    public IEnumerator Sc01_DogContact_02()
    {
        if (up_screen.dog_count_02 == 3)
        {
            up_screen.dog_count_02 = 0;
            up_screen.sc01_dog_02[0].GetComponent<Collider>().enabled = false;
            up_screen.sc01_dog_02[1].GetComponent<TweenAlpha>().ResetToBeginning();
            up_screen.sc01_dog_02[1].GetComponent<TweenAlpha>().PlayForward();
            AudioController.Play("st02_dog_01");
            yield return new WaitForSeconds(.8f);
            up_screen.sc01_dog_02[0].GetComponent<Collider>().enabled = true;
        }
        else
        {
            up_screen.dog_count_02++;
            up_screen.sc01_dog_02[0].GetComponent<Collider>().enabled = false;
            AudioController.Play("st02_dog_01");
            yield return new WaitForSeconds(.5f);
            up_screen.sc01_dog_02[0].GetComponent<Collider>().enabled = true;
        }
    }
}
