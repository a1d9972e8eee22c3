using System.Linq;
using Play;
using UnityEngine;
using Xunit;

// Stage05 played through Play's Host, and St05_Puzzle's rules.
public class Stage05Tests : PlayTest
{
    static string[] Keys(string code) { return code.SelectMany(c => new[] { "tap St05_Key_" + c, "wait 0.1" }).ToArray(); }

    string[] Items { get { return Game.item.box_state.Where(s => s != "none").ToArray(); } }

    [Fact]
    public void Stage05_CageKeypadRodsAndPuzzleToClear()
    {
        host.Load("Stage05");
        Assert.Contains("text \"Intro 0\"", Do("wait 5", "look"));
        // The cage (room 2) to boy 03 (room 0): he gives the case and holds the cage from then on.
        Do("tap BtnBack", "tap BtnRight", "wait 2", "tap BtnRight", "wait 2", "tap St05_Cage", "wait 1");
        Assert.Equal(new[] { "item_cage_01" }, Items);
        Do("tap BtnBack", "tap BtnBack", "tap Sc01_Move", "wait 2", "tap St05_Boy_03", "wait 1", "tap BtnTap", "wait 1");
        Assert.Contains("close-up item_case_01\ntext \"Event_01 1\"", Look());
        Assert.Equal(new[] { "item_case_01" }, Items);
        Manager05 m = (Manager05)Game;
        Assert.False(m.st05_cage_dummy.activeSelf);
        Do("tap BtnBack", "tap BtnBack");
        Assert.True(m.st05_cage_dummy.activeSelf);

        // The puzzle (room 3): the tile next to the gap moves, the others are blocked; solved, it says so.
        Do("tap Sc02_Move", "wait 2", "tap St05_Puzzle");
        Assert.Contains("hit ScreenBlocker", Do("tap St05_Tile_0"));
        Do("tap St05_Tile_3", "tap St05_Tile_2", "tap St05_Tile_5", "tap St05_Tile_6", "tap St05_Tile_3", "tap St05_Tile_0", "wait 1");
        Assert.Contains("text \"Stage 6\"", Look());
        Do("tap BtnBack", "tap BtnBack");

        // The fishing case (room 4) and its lock: a wrong code fails and resets, the right one gives rod 01.
        Do("tap Sc03_Move", "wait 2", "tap BtnBack", "tap Sc04_Fishing", "wait 1", "tap St05_Input_02");
        Assert.Equal("St05_Input_02", Game.up_screen.now_up);
        Assert.DoesNotContain(m.sc04_fishing, f => f.activeSelf);
        Do(Keys(Stage05.CODE.Substring(1) + "9"));
        Assert.Contains("text \"Common 4\"", Do("wait 2", "look"));
        Assert.Equal(string.Empty, m.st05_input_02.input_text);
        Do("tap BtnBack");
        string opened = Do(Keys(Stage05.CODE).Append("wait 2").ToArray());
        Assert.Contains("sound: unlock_01", opened);
        Assert.Equal(new[] { "item_case_01", "item_fishing_01" }, Items);
        Assert.Contains("close-up item_fishing_01\ntext \"Item 4\"", Look());

        // The case on rod 01 makes rod 02; rod 02 to boy 01 (room 6) ends the stage.
        Do("tap ItemBox01", "tap Up_Fishing_01", "wait 1");
        Assert.Equal(new[] { "item_fishing_02" }, Items);
        Do("tap BtnBack", "tap BtnBack", "tap Sc05_Move", "wait 2", "tap St05_Boy_01", "wait 3");
        Assert.Contains("text \"Clear 0\"", Look());
        Assert.Empty(Items);
        Assert.Contains("clear screen\nbuttons: BtnClear\n", Do("tap BtnBack", "wait 3", "look"));
        Assert.Equal("Clear", PlayerPrefs.GetString("ClearStage5"));
    }

    // Slot 0 sits above slot 3; slots 1 2 3 over 4 5 6. The neighbours of each slot:
    static readonly string[] next = { "3", "24", "135", "026", "15", "246", "35" };

    int clears;

    /// <summary>The scene's puzzle, its Clear counted.</summary>
    St05_Puzzle Puzzle()
    {
        host.Load("Stage05");
        St05_Puzzle puzzle = Object.FindObjectOfType<St05_Puzzle>();
        Rig.Event(puzzle, "Clear").AddListener(() => clears++);
        return puzzle;
    }

    static string Shown(St05_Puzzle p) { return string.Concat(p.puzzle_sprite.Select(s => s.GetNowSpriteNum())); }

    static string Open(St05_Puzzle p) { return string.Concat(Enumerable.Range(0, 7).Where(i => p.puzzle_sprite[i].GetComponent<Collider>().enabled)); }

    [Fact]
    public void Puzzle_TileNextToTheGapMovesAndOnlyTheGapsNeighboursTakeTaps()
    {
        St05_Puzzle p = Puzzle();
        Assert.Equal("0341625", Shown(p));
        Assert.Equal("3", Open(p));
        p.PuzzleMove(3);
        Assert.Equal("1340625", Shown(p));
        // Round the ring, the gap visits every slot; only its neighbours are open each time.
        foreach (int tap in new[] { 2, 1, 4, 5, 6, 3, 0 })
        {
            Assert.Contains(tap.ToString(), Open(p));
            p.PuzzleMove(tap);
            Assert.Equal('0', Shown(p)[tap]);
            Assert.Equal(next[tap], Open(p));
        }
        Assert.Equal("0631254", Shown(p));
        Assert.Equal(0, clears);
    }

    [Fact]
    public void Puzzle_SolvedOrderClearsOnceAndLocksEveryTile()
    {
        St05_Puzzle p = Puzzle();
        foreach (int tap in new[] { 3, 2, 5, 6, 3 }) p.PuzzleMove(tap);
        Assert.Equal(0, clears);
        p.PuzzleMove(0);
        Assert.Equal("0321654", Shown(p));
        Assert.Equal(1, clears);
        Assert.Equal(string.Empty, Open(p));
        Assert.Equal("Stage", Game.ui.text.now_event.event_name);   // PuzzleClear's text
    }
}
