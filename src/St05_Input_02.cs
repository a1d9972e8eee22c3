/// <summary>
/// ステージ5のテンキー。St02_Inputと同じもの。
/// </summary>
public class St05_Input_02 : St02_Input
{
}
