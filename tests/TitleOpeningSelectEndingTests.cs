/*
 * Drives the Title, Opening, Select and Ending scenes and the text export through the Play host:
 * each test loads a scene, sends scripted taps and waits through Do, and checks the report text
 * from Look or Do (buttons, music, opened links), the loaded scene, saved PlayerPrefs and the
 * scene manager's fields. PlayerPrefs set before a load change what that scene does on start.
 */
using System.IO;
using System.Linq;
using Act;
using UnityEngine;
using Xunit;

// Title, Opening, Select, Ending and the TextEvent export, played through Play's Host.
public class TitleOpeningSelectEndingTests : PlayTest
{
    [Fact]
    public void TitleBootsShowsPromotedFrameButtonsPolicyStartAndSelect()
    {
        host.Load("Title");
        // Single throws unless exactly one scene object carries a WebViewObject, so the title must
        // build one frame.
        WebViewObject web = Engine.Objects.Select(o => o.GetComponent<WebViewObject>()).Single(w => w != null);
        Assert.True(web.Visible);
        Assert.StartsWith("http://localhost/api/escape/actpackage.php?fid=10234&os=android", web.Url);
        Assert.Equal("smartphone", PlayerPrefs.GetString("use_terminal"));
        Assert.Contains("buttons: BtnActClose\n", Look());

        // Closing the frame hides the web view; the wait lets the title's buttons and music come
        // up.
        Do("tap BtnActClose", "wait 3");
        Assert.False(web.Visible);
        string look = Look();
        Assert.Contains("buttons: BtnStart BtnSelect BtnReport BtnPolicy", look);
        Assert.Contains("music title", look);
        Assert.Contains("open: https://escape-app.example/api/template/escape/privacypolicy.html", Do("tap BtnPolicy"));
        Assert.Contains("open: mailto:support@mail.example?subject=", Do("tap BtnReport"));

        Do("tap BtnStart", "wait 2");
        Assert.Equal("Opening", Scene);
        // Start has already left the title, so Select needs a fresh title load and frame close.
        host.Load("Title");
        Do("tap BtnActClose", "wait 3", "tap BtnSelect", "wait 2");
        Assert.Equal("Select", Scene);

        PlayerPrefs.SetInt("actadrate", 0);   // ads on, but the roll keeps the frame away: the title comes at once
        host.Load("Title");
        Assert.Contains("buttons: BtnStart BtnSelect BtnReport BtnPolicy", Do("wait 3", "look"));
    }

    [Fact]
    public void OpeningStepsThroughItsStoryToStage01()
    {
        host.Load("Opening");
        var m = (OpeningManager)Game;
        Do("wait 3", "tap BtnTap", "wait 1", "tap BtnTap", "wait 1");
        Assert.Contains("text makoto: \"Opening_01 2\"", Look());
        Do("tap BtnBack", "wait 2");
        // The back press after the talk sets intro_flg to 1 and starts bgs_01.
        Assert.Equal(1, m.intro_flg);
        Assert.Equal("bgs_01", AudioController.CurrentMusic);
        Do("tap BtnTap", "wait 1");
        Assert.True(m.opening_kenta.activeSelf);
        Do("tap BtnBack", "wait 2");
        Assert.False(m.opening_kenta.activeSelf);
        Assert.Contains("room 2 Sc02", Look());
        Assert.Contains("text \"Opening_03 0\"", Look());
        Do("tap BtnBack", "wait 2");
        Assert.Equal(0f, m.opening_boy_03.value);
        Assert.Contains("text \"Opening_03 4\"", Look());
        Do("tap BtnBack", "wait 2");
        Assert.Contains("room 3 Sc03", Look());
        Assert.Contains("text \"Opening_03 6\"", Look());
        // clear_flg 1 marks the story as finished; host.Loads keeps loads in order, so Last is the
        // scene loaded by the next back press.
        Assert.Equal(1, m.clear_flg);
        Do("tap BtnBack", "wait 3");
        Assert.Equal("Stage01", host.Loads.Last());
    }

    [Fact]
    public void SelectOpensStagesBySavedClearsPicksOneAndRollsTheInterstitial()
    {
        // With stages 1 and 2 saved as clear, stage buttons 1 to 3 take taps, only the first two
        // clear marks show, and btn_off hides stage 3's button only.
        PlayerPrefs.SetString("ClearStage1", "Clear");
        PlayerPrefs.SetString("ClearStage2", "Clear");
        host.Load("Select");
        var m = (SelectManager)Game;
        Assert.Equal(1, AdInterstitial.InterstitialsShown);
        Assert.Contains("buttons: BtnStage01 BtnStage02 BtnStage03 BtnHome", Do("wait 2", "look"));
        Assert.Equal(new[] { true, true, false }, m.clear_marks.Take(3).Select(c => c.activeSelf));
        Assert.False(m.btn_off[2].activeSelf);
        Assert.True(m.btn_off[3].activeSelf);

        // The tap hits, then no button takes taps until Stage03 loads three seconds later.
        Assert.Contains("hit BtnStage03", Do("tap BtnStage03"));
        Assert.Contains("buttons: -", Look());
        Do("wait 3");
        Assert.Equal("Stage03", host.Loads.Last());

        // Loading again with stselect_showrate at 1 leaves the count at 1, so no further
        // interstitial is shown.
        PlayerPrefs.SetInt("stselect_showrate", 1);
        host.Load("Select");
        Assert.Equal(1, AdInterstitial.InterstitialsShown);
    }

    [Fact]
    public void EndingShowsResultReviewPromptAndOpensItsLinks()
    {
        host.Load("Ending");
        Assert.Equal("title", AudioController.CurrentMusic);
        // After 2.5 seconds the review prompt is up but takes no taps for three more seconds.
        Do("wait 2.5");
        var m = (EndingManager)Game;
        Assert.True(m.result_review.activeSelf);
        Assert.Contains("buttons: -", Look());
        Do("wait 3");
        Assert.Contains("buttons: BtnHome BtnReview BtnReviewClose", Look());

        Assert.Contains("open: http://localhost/review", Do("tap BtnReview"));
        // The review tap saves ReviewFin and sets the interstitial exclusion.
        Assert.Equal(1, PlayerPrefs.GetInt("ReviewFin"));
        Assert.True(AdInterstitial.IsExclusion);
        Do("tap BtnReviewClose");
        Assert.False(m.result_review.activeSelf);
        Assert.Contains("open: http://link.example/asobi", Do("tap BtnAsobi"));
        Assert.Contains("open: mailto:support@mail.example?subject=%E3%81%B2", Do("tap BtnReport"));
        Do("tap BtnHome", "wait 2");
        Assert.Equal("Title", Scene);
    }

    [Fact]
    public void ExportWritesTheTextEventToDataPath()
    {
        host.Load("Opening");
        Assert.Contains("export: " + dir + "/Opening_01.txt", Do("export Opening_01"));
        // Each speaker's name heads its lines with a blank line after each block; words after a
        // line, such as the colour and speed, are kept, and End closes the file.
        Assert.Equal("System:\nOpening_01 0\n\nkenta:\nOpening_01 1 red slow\n\nmakoto:\nOpening_01 2\n\nEnd:\n\n\n\n",
            File.ReadAllText(Path.Combine(dir, "Opening_01.txt")));
        // An unknown event name is reported in the output rather than thrown.
        Assert.Contains("no text event Nothing", Do("export Nothing"));
    }
}
