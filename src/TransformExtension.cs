/*
 * Extension method that gathers T from a transform's direct children in index order, skipping any
 * child without T.
 */
using System.Collections.Generic;
using UnityEngine;

public static class TransformExtension
{
    /// <summary>
    /// 直下の子だけのTを順に返す。孫は含めない。
    /// </summary>
    public static List<T> GetChildrenWithoutGrandchildren<T>(this Transform self) where T : Component
    {
        List<T> children = new List<T>();
        for (int i = 0; i < self.childCount; i++)
        {
            T child = self.GetChild(i).GetComponent<T>();
            // A child without T gives null and is skipped, so the list can be shorter than
            // childCount.
            if (child != null)
            {
                children.Add(child);
            }
        }
        return children;
    }
}
