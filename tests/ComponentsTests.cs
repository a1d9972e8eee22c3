/*
 * Builds Fishing, UI_Color and UI_Toolbar by hand from bare GameObjects, wires their fields with
 * the Rig helpers, and drives them with Engine.Frame and Engine.Run. Each test both starts and
 * ends with Engine.Reset, so objects left by one test are gone before the next. The fishing tests
 * count the Clear and Faild events through listeners that MakeFishing adds, and they find timing
 * windows by counting frames. The colour test checks the tweened colour and when the 2D collider
 * is on. The toolbar test checks the anchor offsets that RePosition writes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Play;
using UnityEngine;
using Xunit;

// Components no scene of this code starts (their callers are outside
// it), run through their own public calls on the stand-in engine.
public class ComponentsTests : IDisposable
{
    /// <summary>
    /// The engine is static, so resetting here and in Dispose keeps objects and coroutines from
    /// leaking between tests.
    /// </summary>
    public ComponentsTests() { Engine.Reset(); }

    public void Dispose() { Engine.Reset(); }

    /// <summary>
    /// Raised counts of the Fishing Clear and Faild events, read as pairs such as (1, 0).
    /// </summary>
    int clears, faileds;

    /// <summary>
    /// A child at local position 0,0,0; pass active false for parts that start hidden.
    /// </summary>
    static GameObject Child(string name, GameObject parent, bool active = true) { return Rig.Make(name, parent.transform, 0, 0, 0, active); }

    /// <summary>A Fishing with its fish sprites, line, shadow, ripples, button and splashes; Clear and Faild counted.</summary>
    Fishing MakeFishing()
    {
        GameObject go = new GameObject("Fishing");
        Fishing f = go.AddComponent<Fishing>();
        GameObject fish = Child("GetFish", go, false);
        f.get_fish = fish.AddComponent<SpriteController>();
        f.get_fish.sprites = new List<Sprite> { Rig.Sprite("fish_01"), Rig.Sprite("fish_02"), Rig.Sprite("fish_03") };
        Rig.Set(f.get_fish, "unity_sprite", fish.GetComponent<SpriteRenderer>());
        f.fish_string = Child("FishString", go, false);
        f.fish_shadow = Child("FishShadow", go);
        Rig.Alpha(f.fish_shadow, 0, 1);
        Rig.Tween<TweenPosition>(f.fish_shadow);
        f.ripple = new[] { Rig.Alpha(Child("Ripple0", go), 0, 1), Rig.Alpha(Child("Ripple1", go), 0, 1) };
        f.btn_fish = Child("BtnFish", go, false);
        f.line = Child("Line", go, false);
        f.splash = Enumerable.Range(0, 3).Select(i => Rig.Alpha(Child("Splash" + i, go), 0, 1)).ToArray();
        Rig.Event(f, "Clear").AddListener(() => clears++);
        Rig.Event(f, "Faild").AddListener(() => faileds++);
        Engine.Frame();
        f.StartCoroutine(f.StartFishing());
        return f;
    }

    [Fact]
    public void Fishing_PressInTheBiteWindowCatchesAFishAndClears()
    {
        Fishing f = MakeFishing();
        // The bite comes 6.25 to 7.25 s after the cast; the button shows for the window.
        int frames = 0;
        while (!f.btn_fish.activeSelf && frames++ < 60 * 8) Engine.Frame();
        Assert.InRange(frames / 60f, 6.2f, 7.3f);
        Assert.True(f.line.activeSelf);
        f.BtnFish();
        Assert.False(f.btn_fish.activeSelf);
        // Waits for the catch to show a fish sprite, then another 3 s for Clear, after which the
        // fish and string are hidden again.
        Engine.Run(6f);
        Assert.True(f.get_fish.gameObject.activeSelf);
        Assert.Contains(f.get_fish.GetNowSprite(), new[] { "fish_01", "fish_02", "fish_03" });
        Assert.Equal((0, 0), (clears, faileds));
        Engine.Run(3f);
        Assert.Equal((1, 0), (clears, faileds));
        Assert.False(f.get_fish.gameObject.activeSelf);
        Assert.False(f.fish_string.activeSelf);
    }

    [Fact]
    public void Fishing_NoPressFailsWhenTheWindowCloses()
    {
        Fishing f = MakeFishing();
        // 10 s is past the latest bite at 7.25 s plus its window, so the unpressed button closes
        // and Faild fires once.
        Engine.Run(10f);
        Assert.Equal((0, 1), (clears, faileds));
        Assert.False(f.btn_fish.activeSelf);
        Assert.False(f.line.activeSelf);
    }

    [Fact]
    public void UI_Color_ChangesAndReturnsTheColourTakingPressesMeanwhile()
    {
        GameObject go = new GameObject("Colour");
        UI2DSprite sprite = go.AddComponent<UI2DSprite>();
        sprite.color = new Color(1, 0, 0, 1);
        Rig.Tween<TweenColor>(go);
        // The collider starts disabled, so the assert just after StartCoroutine shows that
        // ColorChange turned it on before its first yield.
        go.AddComponent<BoxCollider2D>().enabled = false;
        UI_Color c = go.AddComponent<UI_Color>();
        c.obj = go;
        c.change_color = new Color(0, 0, 1, 1);
        c.Init();

        c.StartCoroutine(c.ColorChange(0.5f));
        Assert.True(c.col2d.enabled);
        Engine.Run(0.3f);
        // At 0.3 s of a 0.5 s change, an even blend would give blue 0.6; the range asks only that
        // the colour is partway.
        Assert.InRange(sprite.color.b, 0.3f, 0.9f);
        Engine.Run(0.3f);
        // After 0.6 s the 0.5 s change is over, so the colour is exactly the target and the
        // collider is off again.
        Assert.Equal(new Color(0, 0, 1, 1), sprite.color);
        Assert.False(c.col2d.enabled);

        // ColorReturn goes back from blue to the red set at the start, with the collider on only
        // while it runs.
        c.StartCoroutine(c.ColorReturn(0.5f));
        Assert.True(c.col2d.enabled);
        Engine.Run(0.6f);
        Assert.Equal(new Color(1, 0, 0, 1), sprite.color);
        Assert.False(c.col2d.enabled);
    }

    [Fact]
    public void UI_Toolbar_RePositionPinsTopAndBottomBarsTo256Pixels()
    {
        GameObject go = new GameObject("Toolbar");
        UI_Toolbar t = go.AddComponent<UI_Toolbar>();
        // Every bar starts with anchors 40 and 30, so the asserts can tell which bars RePosition
        // changed: top gets 0 and -256, bottom 256 and 0, while move and action keep 40 and 30.
        UI2DSprite Bar(string name) { UI2DSprite s = Child(name, go).AddComponent<UI2DSprite>(); s.topAnchor.absolute = 40; s.bottomAnchor.absolute = 30; return s; }
        UI2DSprite top = Bar("Top"), bottom = Bar("Bottom"), move = Bar("Move"), action = Bar("Action");
        t.top.obj = top.gameObject;
        t.bottom.obj = bottom.gameObject;
        t.move.obj = move.gameObject;
        t.action.obj = action.gameObject;

        t.RePosition();
        Assert.Equal((0, -256), (top.topAnchor.absolute, top.bottomAnchor.absolute));
        Assert.Equal((256, 0), (bottom.topAnchor.absolute, bottom.bottomAnchor.absolute));
        Assert.Equal((40, 30), (move.topAnchor.absolute, move.bottomAnchor.absolute));
        Assert.Equal((40, 30), (action.topAnchor.absolute, action.bottomAnchor.absolute));
    }
}
