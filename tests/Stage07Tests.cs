using System.Linq;
using UnityEngine;
using Xunit;

// Stage07 (Manager07): the five marbles, the first box, the second box wrong then right, the Ending.
public class Stage07Tests : PlayTest
{
    Manager07 M { get { return (Manager07)Game; } }

    string Items { get { return string.Join(" ", Game.item.box_state); } }

    /// <summary>Selects each box in turn and puts its marble in the slot of the same position.</summary>
    string Fill(string slot, params int[] boxes)
    {
        return Do(boxes.SelectMany((b, i) => new[] { "tap ItemBox0" + b, "tap " + slot + i }).ToArray());
    }

    [Fact]
    public void Stage07_MarblesFirstBoxSecondBoxWrongThenRight_ToTheEnding()
    {
        host.Load("Stage07");
        Assert.Contains("text \"Intro 0\"", Do("wait 5", "look"));
        Do("tap BtnBack", "tap Sc00_Boy_02", "wait 2", "tap BtnBack", "tap BtnBack",
            "tap BtnRight", "wait 2", "tap St07_Ball_02", "wait 2", "tap BtnBack", "tap BtnBack",
            "tap BtnRight", "wait 2", "tap St07_Ball_04", "wait 2", "tap BtnBack", "tap BtnBack",
            "tap Sc02_Move", "wait 2", "tap BtnLeft", "wait 2", "tap Sc05_Boy_01", "wait 2", "tap BtnBack", "tap BtnBack");
        Assert.Equal("item_ball_03 item_ball_02 item_ball_04 item_ball_01 none none", Items);
        // Room 6: the boy hides marble 05 until the memo in room 7 is read.
        Assert.Contains("hit St07_Boy_01", Do("tap Sc05_Move", "wait 2", "tap St07_Ball_05"));
        Assert.Contains("text \"Stage 0\"", Do("wait 2", "look"));
        Do("tap BtnBack", "tap BtnRight", "wait 2", "tap Sc07_Memo", "tap BtnBack", "tap BtnCenter", "wait 2");
        Assert.Contains("text \"Stage 2\"", Look());
        Do("tap BtnBack", "tap St07_Ball_05", "wait 2", "tap BtnBack", "wait 2");
        Assert.Contains("text \"Stage 12\"", Look());   // all five held: the box shows
        Do("tap BtnBack", "tap Sc02_Move", "wait 2");
        Assert.Contains("text \"Event_01 0\"", Look());
        Do("tap BtnBack");

        // First box: marbles 1 to 5 from left to right.
        Fill("St07_Ball_Input_", 4, 2, 1, 3, 5);
        Do("wait 2", "tap BtnTap", "wait 1");   // re_get hands the five marbles back
        Assert.True(M.st07_input_obj_02.activeSelf);
        Assert.False(M.st07_input_obj.activeSelf);
        Assert.Equal("item_ball_01 item_ball_02 item_ball_03 item_ball_04 item_ball_05 none", Items);
        Do("tap BtnBack");

        // Second box, wrong (1 to 5): after a second the arms open and the marbles come back.
        Fill("St07_Ball_Input_02_", 1, 2, 3, 4, 5);
        Assert.True(M.st07_arm_02.All(a => a.activeSelf));
        Assert.Contains("text \"Stage 10\"", Do("wait 2", "look"));
        Assert.True(M.st07_arm_01.All(a => a.activeSelf) && M.st07_arm_02.All(a => !a.activeSelf));
        Assert.True(M.st07_ball_input_02.All(s => s.GetComponent<Collider>().enabled));
        Assert.Equal("item_ball_01 item_ball_02 item_ball_03 item_ball_04 item_ball_05 none", Items);

        // Right: marbles 3, 2, 1, 4, 5 start the ending talk.
        Fill("St07_Ball_Input_02_", 3, 2, 1, 4, 5);
        Assert.Contains("music ed", Do("wait 3", "look"));
        Assert.True(M.ending_kenta.activeSelf && M.ending_kenta_face[0].activeSelf);
        Do("tap BtnTap", "wait 1");
        Assert.True(M.ending_kenta_face[1].activeSelf && !M.ending_kenta_face[0].activeSelf);
        Assert.Contains("close-up St07_Batch", Do("tap BtnTap", "wait 1", "look"));
        Assert.Contains("close-up TextUp", Do("tap BtnTap", "wait 1", "tap BtnTap", "wait 1", "tap BtnTap", "wait 1", "look"));
        Assert.False(M.ending_kenta.activeSelf);
        Assert.False(PlayerPrefs.HasKey("ClearStage7"));
        Assert.Contains("server: clearstage 7", Do("tap BtnBack"));
        Assert.Equal("Clear", PlayerPrefs.GetString("ClearStage7"));
        Assert.Contains("buttons: BtnHome BtnReview BtnReviewClose", Do("wait 8", "look"));
        Assert.Equal("Ending", Scene);
    }

    [Fact]
    public void BoxOrders_FirstBoxWrongOrderStaysShutAndGivesMarblesBack_SecondBoxHintsAndLocksSlots()
    {
        host.Load("Stage07");
        Do("wait 5");
        for (int i = 1; i <= 5; i++) M.ItemGet("item_ball_0" + i, false);
        M.st07_input_obj.SetActive(true);   // as the back press after the fifth marble does
        SpriteRenderer[] slots = M.st07_ball_input.Select(s => s.GetComponent<SpriteRenderer>()).ToArray();
        // First box, 2 1 3 4 5: all in, still shut.
        int[] boxes = { 1, 0, 2, 3, 4 };
        for (int s = 0; s < 5; s++) { M.ItemSelect(boxes[s]); M.InputAction01(s); }
        Assert.True(slots.All(s => s.enabled));
        Assert.Equal("none none none none none none", Items);
        Assert.False(M.st07_input_obj_02.activeSelf);
        // An empty-handed tap on a filled slot takes its marble back.
        M.InputAction01(0);
        Assert.False(slots[0].enabled);
        Assert.Equal("item_ball_02 none none none none none", Items);

        M.st07_input_obj_02.SetActive(true);   // as the first box's clear does
        // Second box: an empty hand shows the slot's hint (slot n, Hint 2n); a filled slot takes no tap.
        M.InputAction02(3);
        Assert.Contains("text \"Hint 6\"", Do("wait 1", "look"));
        M.ItemSelect(0);
        M.InputAction02(1);
        Assert.False(M.st07_ball_input_02[1].GetComponent<Collider>().enabled);
        Assert.Equal(1, M.st07_ball_obj[1].GetNowSpriteNum());
        Assert.True(M.st07_arm_02[1].activeSelf && !M.st07_arm_01[1].activeSelf);
        Assert.Equal(0, M.clear_flg);
    }
}
