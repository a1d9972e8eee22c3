/*
 * Plays Stage01 through the Host, once from its intro to the clear and once from the Opening into
 * it. It then checks St01_Input with no scene at all. Input builds a two-element input with answer
 * "21", three states per element and counting clear and faild events, and State reads back which
 * state an element shows. The toggle tests drive ToggleInput, where 100 runs a check and 101
 * resets, both with and without autocheck.
 */
using System.Linq;
using Play;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

// Stage01 played from start to clear; and St01_Input's rules.
public class Stage01Tests : PlayTest
{
    [Fact]
    public void Stage01GlovesGrassMarkLockPassBoyToClear()
    {
        host.Load("Stage01");
        Assert.Contains("close-up TextUp\ntext \"Intro 0\"", Do("wait 5", "look"));
        var m = (Manager01)Game;
        Do("tap BtnBack", "tap Sc02_Move", "wait 2", "tap St01_Boy", "wait 1");
        // Without the pass, the boy only gives his first target line.
        Assert.Contains("text \"Target 0\"", Look());   // no pass yet
        Do("tap BtnBack", "tap Sc03_Move", "wait 2", "tap St01_Glove", "wait 1");
        Assert.Contains("close-up item_glove_01\ntext \"Item 0\"", Look());
        // Picking the glove up hides both glove objects.
        Assert.False(m.st01_glove[0].activeSelf || m.st01_glove[1].activeSelf);
        Do("tap BtnBack", "tap BtnBack", "tap BtnCenter", "wait 2", "tap BtnCenter", "wait 2", "tap Sc02_Rock", "wait 1");
        Assert.Contains("room 2 Sc02", Look());
        Assert.Contains("text \"Stage 0\"", Look());   // the grass still stands
        // Tapping the grass with the glove plays its sound, uses the glove up, fades the grass to
        // 0 and shows the mark.
        Assert.Contains("sound: st01_grass", Do("tap St01_Grass", "wait 3"));
        Assert.False(Game.item.ItemHaving("item_glove_01"));
        Assert.Equal(0f, m.st01_grass.value);
        Assert.Contains("text \"Stage 2\"", Look());
        Assert.True(m.st01_mark.activeSelf);
        Do("tap Sc02_Mark", "tap Sc02_Rock");
        Assert.DoesNotContain("\ntext ", Look());   // the mark closed the text; the rock is quiet now

        // The tree's lock: the box inside stays shut; a wrong code, then the mark's (3 1 2).
        Do("tap Sc02_Move", "wait 2", "tap Sc03_Tree", "tap Sc03_Box", "tap Sc03_Box_Close");
        // While the lock is unsolved, tapping the box's close object leaves the box shut.
        Assert.False(Game.up_screen.sc03_box_open[0].activeSelf);
        Do("tap BtnBack", "tap St01_Input_01", "tap St01_Input_01", "wait 1");
        Assert.False(Game.btn.bottom_limiter);   // faild freed the buttons
        // The states carry over from the wrong entry: element 01 was tapped twice before and once
        // here, 02 once and 03 twice, so input_num reads 3 1 2.
        Do("tap St01_Input_01", "tap St01_Input_02", "tap St01_Input_03", "tap St01_Input_03");
        // The right code sets bottom_limiter, and the unlock sound follows two seconds later.
        Assert.True(Game.btn.bottom_limiter);
        Assert.Contains("sound: unlock_01", Do("wait 2"));
        Assert.Equal(new[] { 3, 1, 2 }, m.st01_input.input_num);
        Assert.Contains("close-up Sc03_Tree\ntext \"Common 2\"", Look());
        // Once the lock is solved, its input object is hidden and the tree's close-up shows its
        // text.
        Assert.False(m.st01_input_obj.activeSelf);
        Do("tap BtnBack", "tap Sc03_Box", "tap Sc03_Box_Close", "tap St01_Pass", "wait 1");
        Assert.Contains("text \"Item 2\"\nitems: item_pass_01 |", Look());

        Do("tap BtnBack", "tap BtnBack", "tap St01_Boy", "wait 3");
        Assert.False(Game.item.ItemHaving("item_pass_01"));
        // Handing the pass to the boy uses it up and sets clear_flg to 1, but ClearStage1 is only
        // saved after the clear text is closed.
        Assert.Equal(1, m.clear_flg);
        Assert.Contains("close-up TextUp\ntext \"Clear 0\"", Look());
        Assert.False(PlayerPrefs.HasKey("ClearStage1"));
        Do("tap BtnBack", "wait 4");
        Assert.Equal("Clear", PlayerPrefs.GetString("ClearStage1"));
        Assert.Contains("clear screen\nbuttons: BtnClear\n", Look());
        Do("tap BtnClear", "wait 3", "tap BtnJointNext", "wait 2");
        Assert.Equal("Stage02", host.Loads.Last());
    }

    [Fact]
    public void OpeningLeadsToAPlayableStage01()
    {
        host.Load("Opening");
        Do("wait 3", "tap BtnTap", "wait 1", "tap BtnTap", "wait 1", "tap BtnBack", "wait 2", "tap BtnTap", "wait 1");
        // Four BtnBack taps with two-second waits, then six seconds more, bring the Opening to
        // Stage01.
        for (int i = 0; i < 4; i++) Do("tap BtnBack", "wait 2");
        Do("wait 6");
        Assert.Equal("Stage01", Scene);
        Assert.Contains("text \"Intro 0\"", Look());
        Assert.Contains("room 3 Sc03", Do("tap BtnBack", "tap Sc02_Move", "wait 2", "look"));
    }

    #region [St01_Input]
    /// <summary>
    /// Counters for the clear and faild events of the input that Input builds.
    /// </summary>
    int clears, faileds;
    GameObject[] elements;

    /// <summary>
    /// Entry i of colors and places is the look of state i; places serves as local position in
    /// Position mode and as Euler angles in Rotation mode.
    /// </summary>
    static readonly Color[] colors = { Color.white, new Color(1, 0, 0, 1), new Color(0, 0, 1, 1) };
    static readonly Vector3[] places = { Vector3.zero, new Vector3(10, 0, 0), new Vector3(20, 0, 90) };

    /// <summary>A two-element input with three states per element, answer "21".</summary>
    St01_Input Input(St01_Input.Mode mode, bool autocheck = false)
    {
        GameObject go = new GameObject("St01_Input");
        St01_Input input = go.AddComponent<St01_Input>();
        elements = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            elements[i] = new GameObject("Element" + i);
            elements[i].AddComponent<BoxCollider>();
            SpriteController s = elements[i].AddComponent<SpriteController>();
            Rig.Set(s, "unity_sprite", elements[i].GetComponent<SpriteRenderer>());
            // Three sprites named s0 to s2, one per state, with s0 shown first.
            s.sprites = new[] { "s0", "s1", "s2" }.Select(Rig.Sprite).ToList();
            elements[i].GetComponent<SpriteRenderer>().sprite = s.sprites[0];
            elements[i].GetComponent<SpriteRenderer>().color = colors[0];
        }
        Rig.Set(input, "mode", mode);
        Rig.Set(input, "input_objs", elements);
        Rig.Set(input, "change_color", colors);
        Rig.Set(input, "change_transform", places);
        input.answer_text = "21";
        // With input_max 3, each element's state runs 0, 1, 2 and then wraps to 0.
        input.input_max = 3;
        input.autocheck = autocheck;
        Rig.Event(input, "clear").AddListener(() => clears++);
        Rig.Event(input, "faild").AddListener(() => faileds++);
        Engine.Frame();   // Awake and Start
        return input;
    }

    [Fact]
    public void St01Input_TogglesWrapAtInputMaxAnd100Checks101Resets()
    {
        St01_Input input = Input(St01_Input.Mode.Sprite);
        for (int i = 0; i < 3; i++) input.ToggleInput(0);
        Assert.Equal(new[] { 0, 0 }, input.input_num);   // 1, 2, back to 0
        Assert.Equal("s0", elements[0].GetComponent<SpriteRenderer>().sprite.name);
        input.ToggleInput(0);
        input.ToggleInput(0);
        input.ToggleInput(1);
        Assert.Equal(0, clears + faileds);   // no autocheck: nothing is checked yet
        input.ToggleInput(1);
        // Element 0 at 2 and element 1 at 2 give "22" against "21", so the check at 100 fires
        // faild.
        input.ToggleInput(100);
        Assert.Equal(1, faileds);   // "22"
        // 101 puts every state back to 0 and the first sprite back on.
        input.ToggleInput(101);
        Assert.Equal(new[] { 0, 0 }, input.input_num);
        Assert.Equal("s0", elements[0].GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(1, faileds);   // a reset checks nothing
    }

    [Fact]
    public void St01Input_AutocheckChecksEachToggleAndClearsOnce()
    {
        St01_Input input = Input(St01_Input.Mode.Sprite, true);
        input.ToggleInput(0);
        input.ToggleInput(0);
        Assert.Equal(2, faileds);   // "10", "20"
        // Element 1 going to 1 makes "21": clear fires and every element's collider is turned off.
        input.ToggleInput(1);
        Assert.Equal(1, clears);
        Assert.All(elements, e => Assert.False(e.GetComponent<Collider>().enabled));
        input.ToggleInput(0);
        input.ToggleCheck();
        Assert.Equal((1, 2), (clears, faileds));   // solved: later checks fire neither
    }

    [Theory]
    [InlineData(St01_Input.Mode.Sprite)]
    [InlineData(St01_Input.Mode.Color)]
    [InlineData(St01_Input.Mode.Position)]
    [InlineData(St01_Input.Mode.Rotation)]
    public void St01Input_EachModeShowsTheStateAndResetRestoresIt(St01_Input.Mode mode)
    {
        St01_Input input = Input(mode);
        input.ToggleInput(1);
        input.ToggleInput(1);
        // In every mode, two toggles of element 1 show its state 2 while element 0 still shows 0.
        Assert.Equal(2, State(mode, elements[1]));
        Assert.Equal(0, State(mode, elements[0]));
        input.TenkeyReset();
        Assert.Equal(0, State(mode, elements[1]));
    }

    /// <summary>Which of the three states the element shows in that mode (-1: none).</summary>
    static int State(St01_Input.Mode mode, GameObject e)
    {
        SpriteRenderer r = e.GetComponent<SpriteRenderer>();
        for (int i = 0; i < 3; i++)
        {
            // The element shows state i when the sprite name, colour, local position or Euler
            // angles, chosen by mode, match entry i; states are tried from 0 up.
            bool shown = mode == St01_Input.Mode.Sprite ? r.sprite != null && r.sprite.name == "s" + i
                : mode == St01_Input.Mode.Color ? r.color == colors[i]
                : mode == St01_Input.Mode.Position ? e.transform.localPosition == places[i]
                : e.transform.localEulerAngles == places[i];
            if (shown) return i;
        }
        // No match in any of the three states gives -1, which no assertion expects.
        return -1;
    }
    #endregion
}
