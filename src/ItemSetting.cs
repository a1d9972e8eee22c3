/*
 * A ScriptableObject asset holding item descriptions as a serializable list of sprite-name and
 * text pairs.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// アイテムの説明文。箱のスプライト名で引く。
/// </summary>
public class ItemSetting : ScriptableObject
{
    public ItemDataList data = new ItemDataList();
}

[System.Serializable]
public class ItemDataList : List<ItemData>
{
}

[System.Serializable]
public class ItemData
{
    public string sprite_name;
    [TextArea(3, 3)]
    public string text;
}
