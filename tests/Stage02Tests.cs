using System.Linq;
using System.Reflection;
using Play;
using UnityEngine;
using Xunit;

// Stage02 played from start to clear, and BaseBall's rules.
public class Stage02Tests : PlayTest
{
    /// <summary>One at-bat: power, pitch, swing, the bat meets the ball, which rests in zone (none: an out).</summary>
    string AtBat(string zone, float wait)
    {
        return Do("tap BtnPower", "wait 2.1", "tap BtnSwing", "touch Ball Bat", zone == null ? "" : "touch Ball " + zone, "wait " + wait);
    }

    string Keys(string code) { return Do(code.SelectMany(c => new[] { "tap Key" + c, "wait 0.2" }).ToArray()); }

    [Fact]
    public void Stage02_TalksBaseballLostAndWonKeypadSnacksDogBusStopToClear()
    {
        host.Load("Stage02");
        Assert.Contains("room 3 Sc03", Do("wait 5", "look"));
        Do("tap BtnBack", "tap BtnCenter", "wait 2", "tap BtnLeft", "wait 2");
        Assert.Contains("text \"Intro 6\"", Look());
        Do("tap BtnBack", "tap St02_Boy_02", "wait 1", "tap BtnBack", "tap St02_Boy_03", "wait 1");
        Assert.Contains("text \"Event_03 0\"", Look());

        // Closing Keisuke's talk offers the game; three at-bats that land nowhere are three outs.
        Assert.Contains("BtnYes BtnNo", Do("tap BtnBack", "look"));
        Do("tap BtnYes", "wait 3");
        Assert.Equal("BaseBall", Game.up_screen.now_up);
        Assert.DoesNotContain("BtnBack", Look());
        for (int i = 0; i < 3; i++) AtBat(null, 6);
        Assert.Contains("close-up TextShow\ntext \"Yakiu 14\"", Do("wait 3", "look"));

        // Asked again (show_yakiu): a hit, a hit and a home run bring three runs home.
        Do("tap BtnBack", "tap BtnBack", "tap St02_Boy_03", "wait 1", "tap BtnTap", "tap BtnYes", "wait 3");
        AtBat("Hit", 6);
        AtBat("Hit", 6);
        AtBat("Homerun", 16);
        Assert.Contains("text \"Yakiu 10\"", Look());
        Manager02 m = (Manager02)Game;
        Assert.True(m.sc04_showcase.activeSelf && !m.st02_showcase.activeSelf);

        // The showcase keypad: a wrong code resets it, the right one opens the box.
        Do("tap BtnBack", "tap BtnBack", "tap BtnRight", "wait 2", "tap Sc03_Move", "wait 2", "tap Sc04_ShowCase", "wait 1", "tap St02_Input");
        Keys("1111");
        Assert.Contains("text \"Common 4\"", Do("wait 1.5", "look"));
        Assert.Equal(string.Empty, m.st02_input.input_text);
        Do("tap BtnBack");
        Keys(Stage02.CODE);
        Assert.Contains("close-up Sc04_Box\ntext \"Common 2\"", Do("wait 1.5", "look"));
        Assert.False(m.st02_input_obj.activeSelf);

        // The snacks, moved in order, uncover the dog snack; opened, it becomes the second snack.
        Do("tap BtnBack", "tap Sc04_Box_Close", "tap St02_Snack_01", "tap St02_Snack_02", "tap St02_Snack_03", "tap St02_DogSnack", "wait 1");
        Assert.Equal("item_snack_01", Game.item.box_state[0]);
        Do("tap Up_Snack_01", "wait 1");
        Assert.Equal("item_snack_02", Game.item.box_state[0]);

        // The dog eats it; four pats of its head and the way to room 0 opens.
        Do("tap BtnBack", "tap BtnBack", "tap BtnCenter", "wait 2", "tap BtnCenter", "wait 2", "tap BtnLeft", "wait 2", "tap St02_Dog_02", "wait 2");
        Assert.Contains("text \"Stage 16\"", Look());
        Assert.Equal("none", Game.item.box_state[0]);
        Do("tap BtnBack");
        for (int i = 0; i < 4; i++) Do("tap St02_DogHead_02", "wait 1");
        Assert.Contains("text \"Event_04 0\"", Do("wait 2", "look"));
        Assert.Contains("text \"Event_04 4\"", Do("tap BtnBack", "wait 1", "look"));
        Do("tap BtnBack", "tap Sc01_Move", "wait 2", "tap St02_BusStop", "wait 1");
        Assert.Contains("close-up Sc00_BusStop\ntext \"Stage 24\"", Look());
        Assert.Contains("text \"Clear 0\"", Do("tap BtnBack", "tap BtnBack", "tap St02_Boy", "wait 4", "look"));
        Assert.Contains("clear screen", Do("tap BtnBack", "wait 5", "look"));
        Assert.Equal("Clear", PlayerPrefs.GetString("ClearStage2"));
    }

    BaseBall Field()
    {
        host.Load("Stage02");
        Do("wait 5");
        return ((Manager02)Game).st02_yakiu;
    }

    /// <summary>The bat meets the ball, which then rests in zone (none: an out); then wait.</summary>
    string Swing(string zone, float wait)
    {
        return Do("touch Ball Bat", zone == null ? "" : "touch Ball " + zone, "wait " + wait);
    }

    static int[] Runners(BaseBall bb) { return (int[])((int[])typeof(BaseBall).GetField("runner_now", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(bb)).Clone(); }

    static int Score(BaseBall bb) { return bb.score_mine.GetComponent<SpriteController>().GetNowSpriteNum(); }

    static int Lit(SpriteController[] lamps) { return lamps.Count(l => l.GetNowSpriteNum() == 1); }

    [Fact]
    public void BaseBall_RunnersAdvanceByTheHitScoreFromThirdAndTheGameEndsAtClearPoint()
    {
        BaseBall bb = Field();
        Swing("Hit", 6);
        Assert.Equal(new[] { 0, -1, -1 }, Runners(bb));                 // the batter takes first
        Swing("2Base", 6);
        Assert.Equal(new[] { -1, 1, 0 }, Runners(bb));                  // everyone two bases on
        Assert.Equal(0, Score(bb));
        Swing("3Base", 12);
        Assert.Equal(new[] { -1, -1, 2 }, Runners(bb));                 // two home, the batter on third
        Assert.Equal(2, Score(bb));
        Assert.True(bb.runner[0].gameObject.activeSelf == false && bb.runner[1].gameObject.activeSelf == false);
        Swing("Hit", 7);
        Assert.Equal(3, Score(bb));                                     // clear_point: game set at once
        Assert.Contains("text \"Yakiu 10\"", Do("wait 3", "look"));
        Assert.Equal(new[] { -1, -1, -1 }, Runners(bb));                // then bases and score are cleared
        Assert.Equal(0, Score(bb));
    }

    [Fact]
    public void BaseBall_ThreeStrikesAreAnOutAHitClearsStrikesAndTheThirdOutLoses()
    {
        BaseBall bb = Field();
        Do("touch Ball Strike", "wait 2", "touch Ball Strike", "wait 2");
        Assert.Equal((2, 0), (Lit(bb.count_strike), Lit(bb.count_out)));
        Do("touch Ball Strike", "wait 2");
        Assert.Equal((0, 1), (Lit(bb.count_strike), Lit(bb.count_out)));
        Do("touch Ball Strike", "wait 2");
        Swing("Hit", 6);
        Assert.Equal((0, 1), (Lit(bb.count_strike), Lit(bb.count_out))); // a hit keeps the outs
        Swing(null, 4);                          // a ball resting nowhere is out
        Assert.Equal(2, Lit(bb.count_out));
        Swing(null, 4);
        Assert.Contains("text \"Yakiu 14\"", Do("wait 3", "look"));
        Assert.Equal((0, 0), (Lit(bb.count_strike), Lit(bb.count_out)));
    }
}
