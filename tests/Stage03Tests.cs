/*
 * Plays Stage03 from its intro to the clear through the Host, then checks St03_Input and
 * St03_Keyboard on objects built by hand. St03RulesTests has no Host, so each builder resets the
 * engine itself. It wires the toggles, their two extra sprite views, colours and transforms by
 * Rig.Set and counts clear and faild. ToggleInput steps one toggle's state, 100 checks and 101
 * resets; the keyboard compares its field with the answers on TextCheck.
 */
using System.Linq;
using Play;
using UnityEngine;
using Xunit;

// Stage03 played to the clear; then St03_Input's and St03_Keyboard's rules.
public class Stage03Tests : PlayTest
{
    [Fact]
    public void Stage03PrintTogglesKeyboardAndWaterToClear()
    {
        host.Load("Stage03");
        Assert.Contains("text \"Intro 0\"", Do("wait 6", "look"));
        // Closing the intro moves the player to room 1 and puts the board in the first box.
        Assert.Contains("room 1 Sc01", Do("tap BtnBack", "wait 4", "look"));
        Assert.Equal("item_board_01", Game.item.box_state[0]);
        Assert.Contains("text \"Stage 0\"", Do("tap BtnBack", "tap BtnRight", "wait 2", "look"));   // first visit to room 2
        Assert.Contains("close-up item_print_01", Do("tap BtnBack", "tap St03_Print", "wait 1", "look"));

        // The hakase boy: a talk, then the first print for the second (a text gimmick).
        Do("tap BtnBack", "tap BtnBack", "tap Sc02_Move", "wait 2", "tap St03_Boy_02", "wait 1", "tap BtnBack", "tap St03_Boy_02", "wait 1");
        // Giving the first print to the second boy removes it from the items; a BtnTap then hands
        // over the second print into box 2.
        Assert.DoesNotContain("item_print_01", Game.item.box_state);
        Assert.Contains("close-up item_print_02", Do("tap BtnTap", "wait 1", "look"));
        Assert.Equal("item_print_02", Game.item.box_state[1]);
        Assert.Contains("text \"Stage 4\"", Do("tap BtnBack", "tap BtnBack", "tap St03_Boy_02", "wait 1", "look"));   // not solved yet

        // The keyboard on the print (opened from its item view): wrong, then right.
        Do("tap BtnBack", "tap ItemBox02", "tap BtnBack", "tap ShowKeyboard", "type St03_KeyboardInput wrong", "tap BtnCheck", "wait 1");
        Assert.Contains("text \"Common 4\"", Look());
        Do("tap BtnBack", "tap ShowKeyboard", "type St03_KeyboardInput water", "tap BtnCheck", "wait 3");
        Assert.True(((Manager03)Game).st03_print_answer.activeSelf);
        Assert.Contains("text \"Common 6\"", Look());

        // The toggles: 1, 3, 0 (the check runs 0.5 s after the last press).
        Do("tap BtnBack", "tap St03_Input_01", "tap St03_Toggle_01", "tap St03_Toggle_02", "tap St03_Toggle_02", "tap St03_Toggle_02", "wait 2");
        // Toggle 01 tapped once and 02 three times, with the third left at 0, give 1 3 0, which
        // opens text 14.
        Assert.Contains("text \"Stage 14\"", Look());
        Assert.Contains("text \"Event_03 0\"", Do("tap BtnBack", "tap BtnBack", "tap St03_Boy_02", "wait 1", "look"));
        // By now both prints are gone and only the board is left.
        Assert.Equal(new[] { "item_board_01" }, Game.item.box_state.Where(s => s != "none"));

        // The water, then the boy: the clear.
        Do("tap BtnBack", "tap Sc01_Move", "wait 2", "tap BtnRight", "wait 2");
        Assert.Contains("text \"Stage 10\"", Do("tap Sc01_Water", "wait 1", "look"));
        Assert.Contains("text \"Clear 0\"", Do("tap BtnBack", "tap BtnBack", "tap St03_Boy_01", "wait 1", "look"));
        Assert.Contains("text \"Clear 6\"", Do("tap BtnBack", "wait 5", "look"));
        // The last BtnBack sends clearstage 3 to the server and saves ClearStage3, and the clear
        // screen then shows.
        Assert.Contains("server: clearstage 3", Do("tap BtnBack", "wait 3"));
        Assert.True(PlayerPrefs.HasKey("ClearStage3"));
        Assert.Contains("clear screen", Look());
    }
}

/// <summary>
/// Builds its inputs without a Host or scene, so nothing here loads a stage.
/// </summary>
public class St03RulesTests
{
    int clears, faileds;
    GameObject[] objs;
    SpriteController[,] sprt;   // [view, toggle]: the tapped one, change_sprt_02, change_sprt_03

    St03_Input Toggles(St03_Input.Mode mode, string answer, bool autocheck = false)
    {
        Engine.Reset();
        St03_Input input = new GameObject("Input").AddComponent<St03_Input>();
        objs = new GameObject[2];
        sprt = new SpriteController[3, 2];
        for (int i = 0; i < 2; i++)
        {
            objs[i] = new GameObject("Toggle" + i);
            objs[i].AddComponent<BoxCollider>();
            for (int k = 0; k < 3; k++)
            {
                // The tapped toggle's own controller is view 0; views 1 and 2 sit on separate
                // objects and only follow it.
                GameObject go = k == 0 ? objs[i] : new GameObject("View" + k + i);
                SpriteController s = sprt[k, i] = go.AddComponent<SpriteController>();
                s.sprites = Enumerable.Range(0, 3).Select(n => Rig.Sprite("s" + n)).ToList();
                Rig.Set(s, "unity_sprite", go.GetComponent<SpriteRenderer>());
            }
        }
        Rig.Set(input, "mode", mode);
        Rig.Set(input, "input_objs", objs);
        // Views 1 and 2 of both toggles are wired as change_sprt_02 and change_sprt_03, one entry
        // per toggle.
        Rig.Set(input, "change_sprt_02", new[] { sprt[1, 0], sprt[1, 1] });
        Rig.Set(input, "change_sprt_03", new[] { sprt[2, 0], sprt[2, 1] });
        // State i shows colour entry i, or transform entry i as position or Euler angles,
        // depending on the mode.
        Rig.Set(input, "change_color", new[] { Color.white, new Color(1, 0, 0, 1), new Color(0, 1, 0, 1) });
        Rig.Set(input, "change_transform", new[] { Vector3.zero, new Vector3(1, 2, 3), new Vector3(4, 5, 6) });
        input.answer_text = answer;
        input.input_max = 3;
        input.autocheck = autocheck;
        Rig.Event(input, "clear").AddListener(() => clears++);
        Rig.Event(input, "faild").AddListener(() => faileds++);
        Engine.Frame();   // Start: one counter per toggle
        return input;
    }

    [Fact]
    public void ToggleWrapsAtInputMaxTurnsAllThreeSpritesAndCommandsCheckOrReset()
    {
        St03_Input input = Toggles(St03_Input.Mode.Sprite, "21");
        // With input_max 3, five toggles of toggle 0 run 1, 2, 0, 1, 2.
        foreach (int expect in new[] { 1, 2, 0, 1, 2 })
        {
            input.ToggleInput(0);
            Assert.Equal(expect, input.input_num[0]);
        }
        // All three views of toggle 0 show s2 together, as state 2.
        Assert.Equal(new[] { "s2", "s2", "s2" }, Enumerable.Range(0, 3).Select(k => sprt[k, 0].GetNowSprite()));
        Assert.Equal(0, clears + faileds);   // no autocheck: only 100 checks

        input.ToggleInput(100);
        Assert.Equal((0, 1), (clears, faileds));
        input.ToggleInput(101);   // reset: states and all three sprites back to 0, no event
        Assert.Equal(new[] { 0, 0 }, input.input_num);
        Assert.Equal(new[] { "s0", "s0", "s0" }, Enumerable.Range(0, 3).Select(k => sprt[k, 0].GetNowSprite()));
        Assert.Equal((0, 1), (clears, faileds));
    }

    [Fact]
    public void AutocheckFailsOnEachWrongStateThenClearsOnceAndLocksTheToggles()
    {
        // With answer "12" and autocheck, each toggle checks at once: toggle 0 to 1 and toggle 1
        // to 1 both fail, and the second tap on toggle 1 gives "12" and the clear.
        St03_Input input = Toggles(St03_Input.Mode.Sprite, "12", true);
        input.ToggleInput(0);
        input.ToggleInput(1);
        Assert.Equal((0, 2), (clears, faileds));   // "10", "11"
        input.ToggleInput(1);
        Assert.Equal((1, 2), (clears, faileds));
        // After the clear, the toggles' colliders are turned off.
        Assert.False(objs[0].GetComponent<Collider>().enabled);
        input.ToggleInput(1);
        input.ToggleInput(100);
        Assert.Equal((1, 2), (clears, faileds));   // solved: later checks fire nothing
    }

    [Fact]
    public void ColorPositionAndRotationModesShowTheStateEntryAndResetToTheFirst()
    {
        // Each Toggles call resets the engine and builds a fresh input, so the three modes below
        // each start from state 0.
        St03_Input color = Toggles(St03_Input.Mode.Color, "20");
        color.ToggleInput(0);
        color.ToggleInput(0);
        // Two toggles give state 2, the green entry; TenkeyReset brings back the white first
        // entry.
        Assert.Equal(new Color(0, 1, 0, 1), objs[0].GetComponent<SpriteRenderer>().color);
        color.TenkeyReset();
        Assert.Equal(Color.white, objs[0].GetComponent<SpriteRenderer>().color);

        St03_Input pos = Toggles(St03_Input.Mode.Position, "10");
        pos.ToggleInput(0);
        Assert.Equal(new Vector3(1, 2, 3), objs[0].transform.localPosition);

        St03_Input rot = Toggles(St03_Input.Mode.Rotation, "20");
        rot.ToggleInput(0);
        rot.ToggleInput(0);
        // Rotation mode writes the entry as local Euler angles, so (4, 5, 6) reads back after two
        // toggles and zero after the reset.
        Assert.Equal(new Vector3(4, 5, 6), objs[0].transform.localEulerAngles);
        rot.TenkeyReset();
        Assert.Equal(Vector3.zero, objs[0].transform.localEulerAngles);
    }

    [Fact]
    public void KeyboardTrimsTrailingBlanksOnlyAndAWrongEntryResetsTheField()
    {
        Engine.Reset();
        St03_Keyboard kb = new GameObject("Keyboard").AddComponent<St03_Keyboard>();
        kb.input_label = new GameObject("Field").AddComponent<UILabel>();
        kb.input_label.text = kb.init_text = "Type";
        UIInput field = kb.input_label.gameObject.AddComponent<UIInput>();
        // Two answers are set; this test types only the second.
        kb.answer_text = new[] { "みず", "water" };
        Rig.Event(kb, "clear").AddListener(() => clears++);
        Rig.Event(kb, "faild").AddListener(() => faileds++);
        Engine.Frame();

        // The trailing space, newline and ideographic space are trimmed, so this entry matches
        // "water" and clear fires once.
        field.value = "water \n　";
        kb.TextCheck();
        Assert.Equal((1, 0), (clears, faileds));
        // A leading space is not trimmed and case counts, so both entries fail; each failure puts
        // init_text back on the label and empties the field.
        foreach (string wrong in new[] { " water", "Water" })
        {
            field.value = wrong;
            kb.TextCheck();
            Assert.Equal("Type", kb.input_label.text);
            Assert.Equal(string.Empty, field.value);
        }
        Assert.Equal((1, 2), (clears, faileds));
    }
}
