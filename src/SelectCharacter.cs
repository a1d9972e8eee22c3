/// <summary>
/// 話し手。Endはテキストイベントの終わりの印。
/// </summary>
public enum SelectCharacter
{
    /// <summary>
    /// None is 0, so an unassigned field of this type reads None.
    /// </summary>
    None,
    System,
    End,
    kenta,
    mitsuhiro,
    keisuke,
    makoto,
    hakase
}
