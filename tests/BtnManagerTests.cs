/*
 * Starts the game in room 3 of Stage00 and sets bottom_limiter, top_limiter and system_limiter in
 * turn. Each pair of asserts shows a tap that changed nothing while the limiter was set, then the
 * same tap taking effect once it is cleared. The effects checked are the screen number, the menu
 * object and the scene name.
 */
using Xunit;

// BtnManager: each bar's handlers do nothing while its limiter is set, and reach GameManager when not.
public class BtnManagerTests : PlayTest
{
    [Fact]
    public void HandlersWaitForTheirLimiter()
    {
        Stage00Room3();
        BtnManager btn = Game.btn;
        btn.bottom_limiter = true;
        Do("tap BtnCenter", "wait 2");
        Assert.Equal(3, Game.screen.now_screen);
        btn.bottom_limiter = false;
        Do("tap BtnCenter", "wait 2");
        Assert.Equal(2, Game.screen.now_screen);

        btn.top_limiter = true;
        Do("tap BtnMenu", "tap BtnHint");
        Assert.False(Game.ui.menu.obj.activeSelf);
        Assert.False(Game.ui.hint.obj.activeSelf);
        btn.top_limiter = false;
        Do("tap BtnMenu");
        Assert.True(Game.ui.menu.obj.activeSelf);

        btn.system_limiter = true;
        Do("tap BtnMenuTitle", "wait 2");
        Assert.Equal("Stage00", Scene);
        btn.system_limiter = false;
        Do("tap BtnMenuTitle", "wait 2");
        Assert.Equal("Title", Scene);
    }
}
