/*
 * Plays the parts every stage shares on the Stage00 test scene. Taps, waits and looks go through
 * the Host of PlayTest, and the tests assert on what it prints and on the GameManager's fields.
 * Each test loads the scene itself, most through Stage00Room3, and follows one feature: room
 * moves, close-ups, items, the Opening dialogue, the menu and its ads, hints, the clear, and
 * pause. Where no Stage00 tap reaches a game call, the test calls the GameManager directly and
 * reads its printout with Printed.
 */
using System.Linq;
using System.Threading;
using Play;
using UnityEngine;
using Xunit;

// A stage's common parts, played on the Stage00 test scene through Play's Host; its item get and
// use in ItemsGetSelectDescribeUseAndBoxFull, its clear in StageClearSavesLogsShowsClearAndJointNextRetry.
public class Stage00Tests : PlayTest
{
    [Fact]
    public void RoomMovesByMoveObjectsAndArrowsWithFadesSoundAndLocation()
    {
        host.Load("Stage00");
        Do("wait 5");
        Assert.Contains("Sc01_Move is not shown", Do("tap Sc01_Move"));   // from stage 3 on
        string moved = Do("tap Sc02_Move", "wait 0.3");
        Assert.Contains("sound: btn_move", moved);
        // Read 0.3 s into the move, a fade value above 0.3 shows the top fade is still running
        // while the room changes.
        Assert.True(Game.ui.top_fade.tween.value > 0.3f);
        string look = Do("wait 2", "look");
        Assert.Contains("room 3 Sc03, location tool_text_location_03", look);
        Assert.Contains("buttons: BtnMenu BtnHint BtnCenter\n", look);   // left from stage 4 on
        Assert.Contains("music bgs_02", look);

        Do("tap Sc03_Move", "wait 2");
        Assert.Contains("room 4 Sc04", Look());
        // In room 4 the BGM category volume is expected at 0.6.
        Assert.Equal(0.6f, AudioController.CategoryVolumes["BGM"]);
        // Two BtnCenter moves, each with its fade wait, take the player from room 4 back to room
        // 2.
        Do("tap BtnCenter", "wait 2", "tap BtnCenter", "wait 2");
        look = Look();
        Assert.Contains("room 2 Sc02, location tool_text_location_02", look);
        Assert.Contains("buttons: BtnMenu BtnHint\n", look);   // arrows from stage 2 on
    }

    [Fact]
    public void CloseUpsOpenChangeBackCloseBoxesBookAndDog()
    {
        Stage00Room3();
        UpscreenManager up = Game.up_screen;
        Do("tap Sc03_Box");
        Assert.Equal("Sc03_Box", up.now_up);
        Assert.Equal(new Vector3(540, 1060, -2), up.transform.Find("Common/Sc03_Box").position);
        Assert.Contains("buttons: BtnMenu BtnHint BtnBack\nobjects: Sc03_Box_Close\n", Look());
        Assert.Contains("sound: open_01", Do("tap Sc03_Box_Close"));
        // Tapping the closed box shows its first open object, and tapping that open object hides
        // it again.
        Assert.True(up.sc03_box_open[0].activeSelf);
        Do("tap Sc03_Box_Open");
        Assert.False(up.sc03_box_open[0].activeSelf);

        Game.UpscreenChange("Sc04_Box");   // what stage code does; no Stage00 tap reaches it
        Assert.Equal("Sc04_Box", up.now_up);
        // Opening another close-up moves the previous one below the screen, so its y turns
        // negative.
        Assert.True(up.transform.Find("Common/Sc03_Box").position.y < 0);
        Do("tap BtnBack");
        Assert.Equal(string.Empty, up.now_up);
        Assert.False(Game.screen.blocker.activeSelf);

        Do("tap Sc03_Move", "wait 2", "tap Sc04_Book", "tap Sc04_Book_Close");
        Assert.True(up.sc04_book_open[0].activeSelf);
        Do("tap BtnBack");
        Assert.Contains("objects: Sc02_Move Sc03_Move Sc04_Box Sc04_Book", Look());

        Game.LocationMove("1");   // room 1 has no way in before stage 2
        Do("tap Sc01_Dog_01");
        Assert.Equal("Sc01_Dog_01", up.now_up);
        // Three pats, each followed by a one-second wait, count dog_count_01 up to 3; the fourth
        // plays the dog sound and sets the count back to 0.
        for (int i = 0; i < 3; i++) Do("tap Sc01_DogHead_01", "wait 1");
        Assert.Equal(3, up.dog_count_01);
        Assert.Contains("sound: st02_dog_01", Do("tap Sc01_DogHead_01"));
        Assert.Equal(0, up.dog_count_01);
        Assert.True(up.sc01_dog_01[1].GetComponent<TweenAlpha>().value > 0.5f);   // the fourth tap plays it
        Assert.Contains("hit ScreenBlocker", Do("tap Sc01_DogHead_01"));   // its collider rests meanwhile
    }

    [Fact]
    public void ItemsGetSelectDescribeUseAndBoxFull()
    {
        Stage00Room3();
        // Getting an item plays item_get, opens its close-up, fills the first of six boxes and
        // selects the item in its use form.
        string got = Do("tap Dummy", "wait 1", "look");
        Assert.Contains("sound: item_get", got);
        Assert.Contains("close-up item_dummy_01\ntext \"Common 4\"", got);
        Assert.Contains("items: item_dummy_01 | - | - | - | - | -, selected item_dummy_01_use", got);
        // With the item selected, tapping its box again opens the item's own close-up with its
        // description and the _up selection.
        Do("tap BtnBack", "tap ItemBox01");
        string up = Look();
        Assert.Contains("text \"item_dummy_01 description\"", up);
        Assert.Contains("selected item_dummy_01_up", up);
        // From there, two backs and one tap on the box leave nothing selected, and a further tap
        // selects the item again.
        Do("tap BtnBack", "tap BtnBack", "tap ItemBox01");
        Assert.DoesNotContain("selected", Look());
        Assert.Contains("selected item_dummy_01_use", Do("tap ItemBox01", "look"));

        // UseTest with the item selected uses the item up and shows text 6; tapped again without
        // the item, it shows text 0.
        Do("tap UseTest", "wait 1");
        Assert.False(Game.item.ItemHaving("item_dummy_01"));
        Assert.Contains("text \"Common 6\"", Look());
        Do("tap BtnBack", "tap BtnBack", "tap UseTest", "wait 1");
        Assert.Contains("text \"Common 0\"", Look());

        // Rig.BOXES gets, one per item name, come before item_x, whose get prints the message
        // asserted next and leaves box_state without it.
        for (int i = 0; i < Rig.BOXES; i++) Game.ItemGet("item_" + i);   // no Stage00 tap gives more
        Assert.Contains("その番号のアイテムはデータに存在しません", Printed(() => Game.ItemGet("item_x")));
        Assert.DoesNotContain("item_x", Game.item.box_state);
        Game.item.ItemStateReset();   // drops the selection only: the boxes keep their items
        Assert.True(Game.item.ItemHaving("item_0") && Game.item.item_state == string.Empty);
    }

    [Fact]
    public void DialogueIsCoveredOnOpening()
    {
        host.Load("Opening");
        Do("wait 3");
        Assert.Contains("text \"Opening_01 0\"\n", Look());
        // Only 0.2 s after the tap, Look catches the second line mid-scroll, with kenta's portrait
        // already on the left.
        Do("tap BtnTap", "wait 0.2");
        string scrolling = Look();
        Assert.Contains("text kenta: \"Opening_01 1 [ff0000]red[-] s", scrolling);   // colour whole, slow part waits
        Assert.Contains("\" ...", scrolling);
        Assert.Contains("portraits: left chara_kenta", scrolling);
        Do("tap BtnTap");   // skip
        Assert.Contains("text kenta: \"Opening_01 1 [ff0000]red[-] slow\"\n", Look());
        Assert.Contains("buttons: BtnTap", Look());
        Do("tap BtnTap", "wait 1");
        string end = Look();
        Assert.Contains("text makoto: \"Opening_01 2\"", end);
        Assert.Contains("portraits: left chara_kenta, right chara_makoto", end);
        Assert.Contains("BtnBack", end);
        // After the talk closes, the next BtnTap leaves kenta_show as the text gimmick and shows
        // kenta's first face object.
        Do("tap BtnBack", "wait 2", "tap BtnTap");
        Assert.Equal("kenta_show", Game.ui.text.text_gimmic);
        Assert.True(((OpeningManager)Game).opening_kenta_face[0].activeSelf);

        // A "[" with no "]" after it is a character, not a tag: the scroll must not spin on it.
        Game.stage_text.First(e => e.event_name == "Opening_01").parameters[0].text = "[b";
        // TextShow runs on its own thread so that Join's five-second limit turns a spinning scroll
        // into a failed assert instead of a hung run; as a background thread it cannot keep the
        // process alive either.
        Thread show = new Thread(() => Game.TextShow("Opening_01", 0)) { IsBackground = true };
        show.Start();
        Assert.True(show.Join(5000));
        Assert.Contains("text \"[b\"", Do("wait 1", "look"));
    }

    [Fact]
    public void MenuWithItsAdsAndTitleSelectRetry()
    {
        Stage00Room3();
        // Opening the menu shows one rectangle ad and no banners; closing it removes the rectangle
        // and brings back both banners, sorted by length here only to compare them in a fixed
        // order.
        Assert.Contains("menu open", Do("tap BtnMenu", "look"));
        Assert.Equal(new[] { "レクタングル" }, AdManager.Rectangles.ToArray());
        Assert.Empty(AdManager.Banners);
        Do("tap BtnMenuClose");
        Assert.Empty(AdManager.Rectangles);
        Assert.Equal(new[] { "上段バナー", "下段バナー" }, AdManager.Banners.OrderBy(b => b.Length).ToArray());
        Do("tap BtnMenu", "tap BtnMenuRetry", "wait 2");
        // Host.Loads records every load, so the retry shows up as a second Stage00.
        Assert.Equal(new[] { "Stage00", "Stage00" }, host.Loads);
        // Title and Select each leave the stage, so room 3 is reached again from a fresh load
        // before each button.
        foreach (string to in new[] { "Title", "Select" })
        {
            Stage00Room3();
            Do("tap BtnMenu", "tap BtnMenu" + to, "wait 2");
            Assert.Equal(to, Scene);
        }
    }

    [Fact]
    public void HintsTabsLockMovieUnlockAndTexts()
    {
        Stage00Room3();
        Assert.Contains("hint open, tab 0: \"Stage 0 hint01\"", Do("tap BtnHint", "look"));
        Assert.Contains("上段レクタングル", AdManager.Rectangles);
        // The second tab is locked, so it offers the movie window; BtnMovieNo goes back to tab 0
        // and Hint0 stays at lock.
        Assert.Contains("hint open, tab 1: movie window", Do("tap BtnHintTab1", "look"));
        Assert.Contains("hint open, tab 0: \"Stage 0 hint01\"", Do("tap BtnMovieNo", "look"));
        Assert.Equal("lock", PlayerPrefs.GetString("Hint0"));
        // Watching the movie to its end unlocks Hint0 and shows the second hint.
        Assert.Contains("ad: movie finish", Do("tap BtnHintTab1", "tap BtnMovieYes"));
        Assert.Equal("unlock", PlayerPrefs.GetString("Hint0"));
        Assert.Contains("hint open, tab 1: \"Stage 0 hint02\"", Look());
        Assert.Contains("hint open, tab 2: \"Stage 0 answer\"", Do("tap BtnHintTab2", "look"));
        Do("tap BtnHintClose");
        Assert.Empty(AdManager.Rectangles);
        // Loading the stage again sets Hint0 back to lock, so the movie is offered once more
        // below.
        host.Load("Stage00");
        Assert.Equal("lock", PlayerPrefs.GetString("Hint0"));
        // Only this scene's hint panel hears the movie: the destroyed one has let go of the event.
        string again = Do("wait 5", "tap Sc02_Move", "wait 2", "tap BtnHint", "tap BtnHintTab1", "tap BtnMovieYes");
        Assert.DoesNotContain("couldn't be started", again);
        Assert.Contains("hint open, tab 1: \"Stage 0 hint02\"", Look());
    }

    [Fact]
    public void StageClearSavesLogsShowsClearAndJointNextRetry()
    {
        Stage00Room3();
        Do("tap ClearTest");
        // The clear tap stores ClearStage0 and LastStage 0 and sends clearstage 0 at once, before
        // any screen shows.
        Assert.Equal("Clear", PlayerPrefs.GetString("ClearStage0"));
        Assert.Equal(0, PlayerPrefs.GetInt("LastStage", -1));
        Assert.Contains("clearstage 0", ActTransmission.DataTransmission.Sent);
        Assert.Contains("clear screen\nbuttons: BtnClear\n", Do("wait 3", "look"));
        Assert.Contains("joint screen\nbuttons: BtnJointNext BtnJointRetry BtnJointSelect BtnJointTitle\n", Do("tap BtnClear", "wait 3", "look"));
        Assert.Contains("レクタングル", AdManager.Rectangles);
        // The retry starts Stage00 over, so the stage is played to its clear again before
        // BtnJointNext loads Stage01.
        Do("tap BtnJointRetry", "wait 2");
        Assert.Equal(new[] { "Stage00", "Stage00" }, host.Loads);
        Do("wait 5", "tap Sc02_Move", "wait 2", "tap ClearTest", "wait 3", "tap BtnClear", "wait 3", "tap BtnJointNext", "wait 2");
        Assert.Equal("Stage01", host.Loads.Last());
    }

    [Fact]
    public void PauseAndResume()
    {
        // Stage01 runs when Scenes.Table has it, else Stage00; the assertions below follow
        // whichever stage_num was loaded.
        string scene = Scenes.Table.ContainsKey("Stage01") ? "Stage01" : "Stage00";
        host.Load(scene);
        Do("wait 5", "pause");
        Assert.True(AudioController.IsPaused);
        Assert.Contains("(paused)", Look());
        Do("resume");
        // On resume only a stage above 0 unpauses and shows an interstitial.
        bool stage = Game.stage_num > 0;
        Assert.Equal(!stage, AudioController.IsPaused);
        Assert.Equal(stage ? 1 : 0, AdInterstitial.InterstitialsShown);
    }
}
