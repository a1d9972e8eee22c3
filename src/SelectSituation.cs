/// <summary>
/// 立ち絵の出し方。
/// </summary>
public enum SelectSituation
{
    /// <summary>
    /// None is the zero value, held by any unassigned SelectSituation.
    /// </summary>
    None,
    Single_Left,
    Single_Right,
    Single_Center,
    Multi_Left,
    Multi_Right,
    Multi_Center,
    TextOnly
}
