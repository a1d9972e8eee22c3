using UnityEngine;
using Xunit;

// Stage04 (planes, keyboard) played from start to clear through Play.
public class Stage04Tests : PlayTest
{
    // Tear a paper off the note pad in room 0's note close-up.
    static readonly string[] Paper = { "tap St04_Hint", "tap St04_Up_Note", "wait 2", "tap BtnBack", "tap BtnBack" };
    // Fly the selected plane at boy 01 (room 0): the flight starts once the text is closed.
    static readonly string[] Fly = { "tap St04_Boy_01", "wait 1", "tap BtnBack", "wait 9" };

    string Text(string line) { return "text \"" + line + "\""; }

    [Fact]
    public void Stage04PlanesCardKeyboardCandyAndLastFlightToClear()
    {
        host.Load("Stage04");
        Do("wait 5", "tap BtnBack");
        Assert.Contains("Sc02_Move is not shown", Do("tap Sc02_Move"));   // room 0 only until the first flight
        Do(Paper);
        Assert.Equal("item_paper_01", Game.item.box_state[0]);
        Do("tap ItemBox01", "tap Up_Paper_01", "tap BtnYes", "wait 3");
        Assert.Contains(Text("Airplane 6"), Look());
        Assert.Equal("item_airplane_01", Game.item.box_state[0]);
        Do("tap BtnBack", "tap BtnBack");
        Do(Fly);
        string look = Look();
        Assert.Contains(Text("Event_01 0"), look);
        Assert.Contains("items: - | -", look);
        Do("tap BtnBack");
        Assert.Contains("BtnRight", Look());

        // Scissors (room 2), the card cut in its close-up (room 4), plane 03 from the book, flown.
        Do(Paper);
        Do("tap BtnRight", "wait 2", "tap BtnRight", "wait 2", "tap St04_Scissors", "wait 1", "tap BtnBack", "tap BtnBack");
        Do("tap Sc03_Move", "wait 2", "tap BtnBack", "tap St04_Card", "wait 1", "tap ItemBox02", "tap Up_Card_01", "wait 3");
        Assert.Contains("close-up item_card_02\n" + Text("Item 8"), Look());
        Do("tap BtnBack", "tap BtnBack", "tap ItemBox01", "tap Sc04_Book", "tap Sc04_Book_Close", "tap St04_AirPlane_03", "tap BtnYes", "wait 3");
        Assert.Equal("item_airplane_03", Game.item.box_state[0]);
        Do("tap BtnBack", "tap BtnBack", "tap Sc01_Move", "wait 2");
        Do(Fly);
        Assert.Contains(Text("Airplane 10"), Look());

        // Plane 02 from the book; boy 02's keyboard wrong then right gives the candy.
        Do("tap BtnBack");
        Do(Paper);
        Do("tap Sc02_Move", "wait 2", "tap Sc03_Move", "wait 2", "tap Sc04_Book", "tap Sc04_Book_Close", "tap St04_AirPlane_02", "tap BtnYes", "wait 3", "tap BtnBack", "tap BtnBack", "tap Sc01_Move", "wait 2", "tap BtnRight", "wait 2");
        Assert.Equal("item_airplane_02", Game.item.box_state[0]);
        Do("tap St04_Boy_02", "wait 1", "tap BtnBack", "tap St04_Boy_02", "wait 1", "tap BtnBack");
        Assert.Contains("buttons: BtnCheck\n", Look());
        Do("type St04_Input plane", "tap BtnCheck", "wait 1");
        Assert.Contains(Text("Stage 6"), Look());
        Do("tap BtnBack", "tap St04_Boy_02", "wait 1", "tap BtnBack", "type St04_Input sky", "tap BtnCheck", "wait 1", "tap BtnTap", "wait 1");
        Assert.Contains("close-up item_candy_01", Look());
        Assert.Equal("item_candy_01", Game.item.box_state[2]);

        // Plane 02 handed to boy 02 for plane 04; its flight clears the stage.
        Do("tap BtnBack", "tap BtnBack", "tap ItemBox01", "tap St04_Boy_02", "wait 1");
        Assert.Contains(Text("Stage 10"), Look());
        Assert.Equal("item_airplane_04", Game.item.box_state[0]);
        Do("tap BtnBack", "tap BtnBack", "tap Sc01_Move", "wait 2");
        Do(Fly);
        Assert.Contains(Text("Clear 0"), Look());
        Assert.Contains("server: clearstage 4", Do("tap BtnBack", "wait 3"));
        Assert.True(PlayerPrefs.HasKey("ClearStage4"));
        Assert.Contains("clear screen", Look());
    }
}
