// Stand-in for NGUI's UIBasicSprite, the base of its sprite widgets (NGUI is not here).
public abstract class UIBasicSprite : UIWidget
{
}
